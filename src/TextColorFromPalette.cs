/*
 * Colors a UI Text from the current palette slot that m_type selects. It applies the color once at
 * Start and again on each palette change while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColorFromPalette : MonoBehaviour
{
    private Text m_text;

    public enum Type
    {
        Text,
        OK,
        Perfect,
        Ground,
    }

    public Type m_type;

	void Start ()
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
        // Fetched on each call because OnEnable subscribes before Start runs, so a palette change
        // can arrive before any Start-time lookup.
        m_text = GetComponent<Text>();

        // Objects without a Text component are left untouched.
        if (m_text == null)
        {
            return;
        }

        if (m_type == Type.Text)
        {
            m_text.color = PaletteController.Instance.m_currentPalette.TextColor;
        }
        else if (m_type == Type.OK)
        {
            m_text.color = PaletteController.Instance.m_currentPalette.CollectibleOKColor;
        }
        else if (m_type == Type.Perfect)
        {
            m_text.color = PaletteController.Instance.m_currentPalette.CollectiblePerfectColor;
        }
        else if (m_type == Type.Ground)
        {
            m_text.color = PaletteController.Instance.m_currentPalette.GroundColor;
        }
    }
}
