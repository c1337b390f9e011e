/*
 * Fades the attached Image in from fully transparent to its own colour when the object starts.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class FadeIn : MonoBehaviour
{
    private Image m_image;

    private IEnumerator Start()
    {
        float timer = 0;

        m_image = GetComponent<Image>();

        Color endColor = m_image.color;
        Color startColor = m_image.color;
        startColor.a = 0;

        while (timer < 1)
        {
            m_image.color = Color.Lerp(startColor, endColor, timer);
            // The step is per frame, not per second, so the fade spans about 100 frames.
            timer += 0.01f;
            yield return null;
        }
    }
}
