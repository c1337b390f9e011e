/*
 * Pauses the game and shows the pause content, with the back button set to restart while paused;
 * Continue undoes both and points the back button at pausing again.
 */
using UnityEngine;

public class PausePage : MonoBehaviour
{
    public GameObject m_content;

    public void Open()
    {
        m_content.SetActive(true);
        GameManager.Instance.Pause();

        IngameUIManager.Instance.SetBackButtonRestartAction();
    }

    public void Continue()
    {
        GameManager.Instance.Unpause();
        m_content.SetActive(false);

        IngameUIManager.Instance.BackButtonAction = IngameUIManager.Instance.PauseGame;
    }
}
