/*
 * Keeps the attached Image's color equal to the current palette's ground color, applying it on
 * Start and whenever OnPaletteChanged fires while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageColorFromPalette : MonoBehaviour
{
    Image m_image;

    void Start()
    {
        ChangeColors();
    }

    void OnEnable()
    {
        PaletteController.OnPaletteChanged += ChangeColors;
    }

    void OnDisable()
    {
        PaletteController.OnPaletteChanged -= ChangeColors;
    }

    void ChangeColors()
    {
        m_image = GetComponent<Image>();
        if (m_image == null)
            return;

        m_image.color = PaletteController.Instance.m_currentPalette.GroundColor;
    }
}
