/*
 * Tints the sprite with the palette's ground color at start and on every palette change.
 * Subscribing in OnEnable and unsubscribing in OnDisable stops the static event from calling
 * disabled or destroyed components.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteColorFromPalette : MonoBehaviour
{
    private SpriteRenderer m_rend;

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

    private void ChangeColors()
    {
        m_rend = GetComponent<SpriteRenderer>();

        if (!m_rend) return;
        m_rend.color = PaletteController.Instance.m_currentPalette.GroundColor;
    }
}
