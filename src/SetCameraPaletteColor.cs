/*
 * Sets this camera's background to the sky color once, which requires PaletteController to have
 * already chosen a palette.
 */
using UnityEngine;

public class SetCameraPaletteColor : MonoBehaviour
{
	void Start ()
    {
        GetComponent<Camera>().backgroundColor = PaletteController.Instance.m_currentPalette.SkyColor;
    }
}
