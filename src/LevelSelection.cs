/*
 * Runs the level selection screen: it shows saved trophy, star and skull totals, and on the first
 * Show it scrolls the list toward the last played level. Show and Close toggle the content and the
 * currency indicator, and, unless the game is over, the main buttons and the back button. The
 * unlock popup replaces the level content while open, and CloseUnlockDialog swaps them back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LevelUnlockRequirement
{
    public enum LockType
    {
        Points,
        Stars,
        Skulls,
    }

    public LockType Type;
    public int RequiredCount;
}

public class LevelSelection : MonoBehaviour
{
    #region Public fields

    public GameObject m_levelContent;
    public UnlockLevelPopup m_unlockLevelPopup;
    public ScrollRect m_scrollRect;

    public Text m_pointsText;
    public Text m_starsText;
    public Text m_skullsText;
    /// <summary>
    /// Static, filled from SaveData in Awake and read by ScrollUp to pick the scroll target.
    /// </summary>
    public static int LastLevelIndex;

    #endregion

    #region Private fields

    int m_buttonCount = 6;
    bool m_opened;

    #endregion

    #region Monobehaviour methods

    void Awake()
    {
        LastLevelIndex = SaveData.GetLastLevelIndex();
    }

    void Start()
    {
        var data = SaveData.GetResourceData();

        m_pointsText.text = data.TrophyCount.ToString();
        m_starsText.text = data.StarCount.ToString();
        m_skullsText.text = data.SkullCount.ToString();
    }

    #endregion

    #region Public methods

    public void Show()
    {
        IngameUIManager.Instance.BackButtonAction = Close;
        m_levelContent.SetActive(true);
        CurrencyIndicator.Instance.Hide();

        // ScrollUp sets m_opened and nothing clears it, so the scroll plays only on the first
        // Show.
        if (!m_opened)
        {
            StartCoroutine(ScrollUp());
        }

        if (GameManager.Instance.State != GameState.GameOver)
        {
            IngameUIManager.Instance.m_mainScreen.HideMainButtons(true);
        }
    }

    IEnumerator ScrollUp()
    {
        m_opened = true;
        float scrollTime = 0.35f;
        float timer = 0;

        m_scrollRect.verticalNormalizedPosition = 0f;
        // The float cast avoids integer division: with LastLevelIndex 3 and 6 buttons, to = 1 -
        // 0.5 = 0.5.
        float to = 1f - (float)LastLevelIndex / m_buttonCount;

        while(timer < 1f)
        {
            m_scrollRect.verticalNormalizedPosition = Mathf.Lerp(0.5f, to, timer);
            // Dividing by scrollTime makes timer reach 1 after about 0.35 seconds, and the line
            // after the loop snaps to the exact target.
            timer += Time.deltaTime / scrollTime;

            yield return null;
        }

        m_scrollRect.verticalNormalizedPosition = to;
    }

    public void Close()
    {
        AudioManager.Instance.FadeMusicVolumeTo(1f);

        m_levelContent.SetActive(false);
        CurrencyIndicator.Instance.Show();

        if (GameManager.Instance.State != GameState.GameOver)
        {
            IngameUIManager.Instance.m_mainScreen.ShowMainButtons();
            IngameUIManager.Instance.SetDefaultBackButtonAction();
        }
    }

    // Open the level unlock dialog
    public void OpenUnlockDialog(string scene)
    {
        m_levelContent.SetActive(false);
        m_unlockLevelPopup.gameObject.SetActive(true);

        m_unlockLevelPopup.Open();
        m_unlockLevelPopup.SetSceneToHandle(scene);
    }

    public void CloseUnlockDialog()
    {
        m_levelContent.SetActive(true);
        m_unlockLevelPopup.gameObject.SetActive(false);
    }
    
    public void OpenMoreGames()
    {
        Close();

        IngameUIManager.Instance.OpenALVORIA();
    }
    #endregion
}
