/*
 * A serializable set of theme colors. It is edited as entries of PaletteController's palette array
 * and read by the components that apply colors.
 */
using UnityEngine;

[System.Serializable]
public class Palette
{
    public Color ForegroundColor;
    public Color GroundColor;
    public Color Parallax1Color;
    public Color Parallax2Color;
    public Color Parallax3Color;
    public Color SkyColor;
    public Color SunColor;
    public Color TextColor;

    public Color CollectibleOKColor;
    public Color CollectiblePerfectColor;
}
