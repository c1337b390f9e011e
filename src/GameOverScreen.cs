/*
 * Shows one of three game-over panels (endless, normal level or hard level) after a short delay.
 * Each public Show method starts a coroutine on this singleton. The coroutine waits, activates the
 * matching panel's GameObject and then calls that panel's ShowGameOverScreen.
 */
using System.Collections;
using UnityEngine;

public class GameOverScreen : SingletonBehaviour<GameOverScreen>
{
    #region Public fields
    // The three types of GameOvers
    public GameOverEndlessScreen m_endlessGameOver;
    public GameOverLevelScreen m_levelGameOver;
    public GameOverLevelHardScreen m_levelHardGameOver;

    #endregion

    #region Public methods

    // Show endless GameOver
    public void ShowInfinite()
    {
        StartCoroutine(WaitAndShowEndless());
    }

    // Show normal level GameOver
    public void ShowLevel()
    {
        StartCoroutine(WaitAndShowLevel());
    }

    // Show hard level GameOver
    public void ShowLevelHard()
    {
        StartCoroutine(WaitAndShowLevelHard());
    }

    #endregion

    #region Coroutines

    IEnumerator WaitAndShowEndless()
    {
        // Endless waits only half a second, while both level variants wait a full second before
        // their panel appears.
        yield return new WaitForSeconds(0.5f);
        m_endlessGameOver.gameObject.SetActive(true);
        m_endlessGameOver.ShowGameOverScreen();
    }

    IEnumerator WaitAndShowLevel()
    {
        yield return new WaitForSeconds(1f);
        m_levelGameOver.gameObject.SetActive(true);
        m_levelGameOver.ShowGameOverScreen();
    }

    IEnumerator WaitAndShowLevelHard()
    {
        yield return new WaitForSeconds(1f);
        m_levelHardGameOver.gameObject.SetActive(true);
        m_levelHardGameOver.ShowGameOverScreen();
    }

    #endregion
}
