/*
 * Sets the particle system's start color to the palette's ground color at start and on each
 * palette change while enabled. The system is looked up on every call, and the update is skipped
 * when none is attached.
 */
using UnityEngine;

public class ParticleColorFromPalette : MonoBehaviour
{
    private ParticleSystem m_ps;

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
        m_ps = GetComponent<ParticleSystem>();

        if (!m_ps) return;
        var main = m_ps.main;
        main.startColor = PaletteController.Instance.m_currentPalette.GroundColor;
    }
}
