/*
 * Plays the level-up sequence inside an endless game-over screen. It shows the new rank title
 * after one second, plays the sound for the current XP level, then reveals the OK button and
 * routes the back button to Close. Close hides the button and title and plays the wizard's
 * disappear clip. Half a second later it returns control to the parent GameOverEndlessScreen and
 * then deactivates itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpScreen : MonoBehaviour
{
    #region Public fields

    public Text m_title;
    public Animation m_wizardAnim;
    public AnimationClip m_wizardAnimDisappear;
    public GameObject m_titleContent;
    public GameObject m_buttonOK;

    #endregion

    #region Private fields

    GameOverEndlessScreen m_gameOverScreen;

    #endregion

    #region Monobehaviour methods

    IEnumerator Start()
    {
        m_gameOverScreen = GetComponentInParent<GameOverEndlessScreen>();

        m_buttonOK.SetActive(false);
        m_titleContent.SetActive(false);

        m_title.text = SaveData.GetRank();

        yield return new WaitForSeconds(1f);
        m_titleContent.SetActive(true);

        yield return new WaitForSeconds(0.25f);

        // GetXPLevel indexes levelClips directly, so the array needs an entry for every reachable
        // level.
        AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.levelClips[SaveData.GetXPLevel()],1f, 0.98f);

        yield return new WaitForSeconds(1.75f);
        m_buttonOK.SetActive(true);

        IngameUIManager.Instance.BackButtonAction = Close;
    }

    #endregion

    #region Public methods

    // Close this screen and return to game
    public void Close()
    {
        StartCoroutine(CloseRoutine());
    }

    IEnumerator CloseRoutine()
    {
        // Disable the button
        m_buttonOK.SetActive(false);

        // Disable the title
        m_titleContent.SetActive(false);

        m_wizardAnim.Play(m_wizardAnimDisappear.name);

        // Wait a bit
        yield return new WaitForSeconds(0.5f);

        m_gameOverScreen.ReturnFromLevelUp();

        // Disable
        this.gameObject.SetActive(false);
    }

    #endregion
}
