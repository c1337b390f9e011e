/*
 * Picks a palette at start and tints every SpriteRenderer under the ground, parallax and sun
 * parents. It also sets the main camera background and the character color, then raises
 * OnPaletteChanged so listeners recolor themselves from m_currentPalette. Start recolors before
 * asking each LoopingObject to make its side tiles, so the clones are instantiated from already
 * tinted objects. Pressing P picks again at runtime.
 */
using System;
using UnityEngine;

public class PaletteController : SingletonBehaviour<PaletteController>
{
    /// <summary>
    /// The event is static, so subscribers need no reference. They can read m_currentPalette
    /// because it is assigned before the event fires.
    /// </summary>
    public static Action OnPaletteChanged;
    public Transform m_groundParent;
    public Transform m_parallax1Parent;
    public Transform m_parallax2Parent;
    public Transform m_parallax3Parent;
    public Transform m_sunParent;
    [SerializeField]
    public Palette[] m_palettes;

    public bool m_forceUsePalette;
    /// <summary>
    /// Read only when m_forceUsePalette is set, and it must be a valid index into m_palettes.
    /// </summary>
    public int m_forcedPaletteIndex;

    public Palette m_currentPalette { get; set; }
    public LoopingObject[] m_loopingObjects;

    void Start()
    {
        ChangePalette();
        DuplicateParallaxLayers();
    }

    public void ChangePalette()
    {
        SpriteRenderer[] grounds = m_groundParent.GetComponentsInChildren<SpriteRenderer>();
        SpriteRenderer[] parallax1s = m_parallax1Parent.GetComponentsInChildren<SpriteRenderer>();
        SpriteRenderer[] parallax2s = m_parallax2Parent.GetComponentsInChildren<SpriteRenderer>();
        SpriteRenderer[] parallax3s = m_parallax3Parent.GetComponentsInChildren<SpriteRenderer>();
        SpriteRenderer[] sun = m_sunParent.GetComponentsInChildren<SpriteRenderer>();

        // The upper bound is excluded, so any palette can be chosen, including the current one.
        // The random draw still happens when a palette is forced, and is then overwritten.
        int rndm = UnityEngine.Random.Range(0, m_palettes.Length);

        m_currentPalette = m_palettes[rndm];

        if (m_forceUsePalette)
        {
            m_currentPalette = m_palettes[m_forcedPaletteIndex];
        }

        ChangeColorForSpriteArray(grounds, m_currentPalette.GroundColor);
        ChangeColorForSpriteArray(parallax1s, m_currentPalette.Parallax1Color);
        ChangeColorForSpriteArray(parallax2s, m_currentPalette.Parallax2Color);
        ChangeColorForSpriteArray(parallax3s, m_currentPalette.Parallax3Color);
        ChangeColorForSpriteArray(sun, m_currentPalette.SunColor);

        Camera.main.backgroundColor = m_currentPalette.SkyColor;
        // The character is tinted with the ground color, the same color the sprite and particle
        // listeners use.
        Character.Instance.ReColor(m_currentPalette.GroundColor);

        if (OnPaletteChanged != null) OnPaletteChanged();
    }

    private void DuplicateParallaxLayers()
    {
        for (int i = 0; i < m_loopingObjects.Length; i++)
        {
            m_loopingObjects[i].Duplicate();
        }
    }

    void ChangeColorForSpriteArray(SpriteRenderer[] sprites, Color color)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].color = color;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            ChangePalette();
        }
    }
}
