/*
 * Fades the colour of the assigned sprites, images and texts from a start colour to an end colour.
 * The coroutine only writes the shared m_color field, and Update copies that field to every target
 * each frame. With ping-pong on, the fade runs back to the start colour and then restarts, looping
 * until the component is disabled or the sequence is started again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class ColorFadeEffect : MonoBehaviour
{
    [Header("Objects to fade:")]
    public SpriteRenderer[] m_sprites;
    public Image[] m_images;
    public Text[] m_texts;
    Color m_color;

    [Space(20)]
    public bool m_pingPong;
    public bool m_startOnEnable;

    [Header("Colors:")]
    public Color m_startColor = Color.red;
    public Color m_endColor = Color.yellow;

    [Header("Properties:")]
    public float m_fadeTime = 1;

    void OnEnable()
    {
        m_color = m_startColor;
        SetColors();

        if (m_startOnEnable)
        {
            StartSequence();
        }
    }

    public void StartSequence()
    {
        // Stopping first keeps two sequences from writing m_color at the same time.
        StopAllCoroutines();
        StartCoroutine(ColorChangeSequence());
    }

    void Update()
    {
        SetColors();
    }

    private void SetColors()
    {
        for (int i = 0; i < m_sprites.Length; i++) m_sprites[i].color = m_color;
        for (int i = 0; i < m_images.Length; i++) m_images[i].color = m_color;
        for (int i = 0; i < m_texts.Length; i++) m_texts[i].color = m_color;
    }

    IEnumerator ColorChangeSequence()
    {
        var time = 0f;

        while (time < 1)
        {
            m_color = Color.Lerp(m_startColor, m_endColor, time);
            // Progress grows by frame time divided by m_fadeTime, so with m_fadeTime 2 at 60 fps
            // each frame adds about 0.0083 and a fade lasts about 120 frames.
            time += Time.deltaTime / m_fadeTime;
            yield return null;
        }

        m_color = m_endColor;

        if (!m_pingPong) yield break;

        time = 0;

        while (time < 1)
        {
            m_color = Color.Lerp(m_endColor, m_startColor, time);
            time += Time.deltaTime / m_fadeTime;
            yield return null;
        }

        m_color = m_startColor;
        StartSequence();
    }
}
