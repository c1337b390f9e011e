/*
 * Pulses a Text's alpha from its starting color down to 0.25 and back, forever. The loop begins at
 * Start. Each half of the cycle takes about m_fadeTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextFadeInOut : MonoBehaviour
{
    private Text m_text;

    public float m_fadeTime;

	void Start ()
    {
        m_text = GetComponent<Text>();
        m_startColor = m_text.color;

        Color temp = m_startColor;
        // Only alpha changes, so the text keeps its color and fades to a quarter of full opacity.
        temp.a = 0.25f;
        m_endColor = temp;

        StartCoroutine(FadeLoop());
	}

    Color m_startColor;
    Color m_endColor;

    IEnumerator FadeLoop()
    {
        float timer = 0f;
        while (true)
        {
            timer = 0f;

            while (timer < 1f)
            {
                m_text.color = Color.Lerp(m_startColor, m_endColor, timer);

                // With m_fadeTime = 0.5 at 60 fps, each frame adds about 0.033, so each half takes
                // about 30 frames. The last value drawn falls just short of 1 before the direction
                // flips.
                timer += Time.deltaTime / m_fadeTime;
                yield return null;
            }

            timer = 0f;

            while (timer < 1f)
            {
                m_text.color = Color.Lerp(m_endColor, m_startColor, timer);

                timer += Time.deltaTime / m_fadeTime;
                yield return null;
            }
        }
    }
}
