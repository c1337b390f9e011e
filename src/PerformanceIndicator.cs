/*
 * Shows one timing verdict at a time, each with an animation. Every Show method first clears all
 * verdicts and stops the animator, then activates its own content. A perfect hit plays the combo
 * clip, while too soon, too late and failed all reuse the perfect clip.
 */
using UnityEngine;

public class PerformanceIndicator : SingletonBehaviour<PerformanceIndicator>
{
    public Animation m_animator;

    public AnimationClip m_perfectClip;
    public AnimationClip m_perfectComboClip;

    public GameObject m_perfectContent;
    public GameObject m_tooLateContent;
    public GameObject m_tooSoonContent;
    public GameObject m_failContent;

    void Start()
    {
        HideAll();
    }

    /// <summary>
    /// Hides every verdict, the fail content included.
    /// </summary>
    void HideAll()
    {
        // Stopping here means a verdict that arrives mid-animation cuts off the previous clip
        // before the next one starts.
        m_animator.Stop();

        m_perfectContent.SetActive(false);

        m_tooLateContent.SetActive(false);
        m_tooSoonContent.SetActive(false);
        m_failContent.SetActive(false);
    }

    public void ShowPerfect()
    {
        HideAll();

        m_perfectContent.SetActive(true);

        m_animator.Play(m_perfectComboClip.name);
    }

    public void ShowTooSoon()
    {
        HideAll();

        m_tooSoonContent.SetActive(true);

        m_animator.Play(m_perfectClip.name);
    }

    public void ShowTooLate()
    {
        HideAll();

        m_tooLateContent.SetActive(true);

        m_animator.Play(m_perfectClip.name);
    }

    public void ShowFailed()
    {
        HideAll();

        m_failContent.SetActive(true);

        m_animator.Play(m_perfectClip.name);
    }
}
