/*
 * Drives a button that shows one to three skull icons for the difficulty of the previously loaded
 * level and, when tapped, plays a laugh animation and sound. Animate is throttled: Laughter clears
 * m_canLaugh and restores it after m_minDelay seconds, so taps during that window are ignored.
 */
using System.Collections;
using UnityEngine;

public class HardButton : MonoBehaviour
{
    #region Private fields

    Animation m_animator;
    bool m_canLaugh = true;

    #endregion

    #region Public fields

    public AudioClip m_clip;
    public float m_minDelay;
    public GameObject[] m_skulls;

    #endregion

    #region Monobehaviour methods

    void Start()
    {
        m_animator = GetComponent<Animation>();

        // The saved mode string is compared with enum names; any mode other than Hard, VeryHard or
        // Insane shows no skulls.
        string saveMode = SaveData.GetPreviouslyLoadedLevelData().LevelMode;

        if (saveMode == SaveData.SavedLevelData.Mode.Hard.ToString())
        {
            ShowSkullCount(1);
        }
        else if (saveMode == SaveData.SavedLevelData.Mode.VeryHard.ToString())
        {
            ShowSkullCount(2);
        }
        else if (saveMode == SaveData.SavedLevelData.Mode.Insane.ToString())
        {
            ShowSkullCount(3);
        }
    }

    #endregion

    #region Public methods

    public void Animate()
    {
        if (!m_canLaugh)
            return;

        StartCoroutine(Laughter());
    }

    public void ShowSkullCount(int count)
    {
        // Activates the first count skulls, so count must not exceed m_skulls.Length.
        for (int i = 0; i < count; i++)
        {
            m_skulls[i].gameObject.SetActive(true);
        }
    }

    #endregion

    #region Coroutines

    IEnumerator Laughter()
    {
        m_animator.Play();

        AudioManager.Instance.PlaySFX(m_clip, 1f, 1f);

        m_canLaugh = false;
        yield return new WaitForSeconds(m_minDelay);
        m_canLaugh = true;
    }
    #endregion
}
