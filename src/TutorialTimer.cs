/*
 * Steps the attached Animation's clip by hand each time the object is enabled. Once the sampled
 * time passes 2, it lets the UserControl found in the scene accept taps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialTimer : MonoBehaviour
{
    private Animation m_anim;
    private UserControl m_userControl;
    private Coroutine m_routine;

    void OnEnable()
    {
        m_userControl = FindObjectOfType<UserControl>();

        m_anim = GetComponent<Animation>();

        if (m_routine != null)
        {
            StopCoroutine(m_routine);
        }

        m_routine = StartCoroutine(Animate());
    }

    IEnumerator Animate()
    {
        float time = 0f;

        // Sampling begins one frame after enabling.
        yield return null;

        m_anim.Rewind();
        m_anim.clip.SampleAnimation(m_anim.gameObject, 0f);

        while (time <= 3f)
        {
            m_anim.clip.SampleAnimation(m_anim.gameObject, time);
            // Time advances by a fixed 0.016 per frame, not by real frame time, so reaching 3
            // takes about 188 frames, or roughly 3.1 seconds at 60 fps.
            time += 0.016f;

            // This first holds on about frame 126, and SetCanTap(true) is then called again on
            // every remaining frame.
            if (time > 2f)
            {
                m_userControl.SetCanTap(true);
            }

            yield return null;
        }
    }
}
