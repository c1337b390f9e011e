/*
 * Runs the tutorial scene. Tapping starts disabled, and each TutorialCollectible calls
 * WaitForInput, which shows the matching prompt (or, for None, enables tapping) and freezes time.
 * OnTap, subscribed to UserControl's static event, restores time, hides the prompt and disables
 * tapping. Once the character passes x 55, the fade starts and time eases to zero. A tap after
 * that marks the tutorial played and loads Level001.
 */
using System.Collections;
using UnityEngine;

public class TutorialLogic : MonoBehaviour
{
    private UserControl m_userControl;
    private TutorialScreen m_tutScreen;
    private bool m_ended;
    /// <summary>
    /// The character x position beyond which the tutorial ends.
    /// </summary>
    private float m_xEndPos = 55f;
    public FadeIn m_fadeIn;

    void Start()
    {
        m_userControl = FindObjectOfType<UserControl>();
        m_userControl.SetCanTap(false);
        m_tutScreen = FindObjectOfType<TutorialScreen>();
        IngameUIManager.Instance.InTutorial = true;
    }
    private void OnEnable()
    {
        UserControl.OnTap += OnTap;
    }
    private void OnDisable()
    {
        UserControl.OnTap -= OnTap;
    }
    public void WaitForInput(TutorialCollectible.Type type)
    {
        if(type == TutorialCollectible.Type.TapAnywhere)
        {
            m_tutScreen.ShowTapAnywhere();
        }
        else if (type == TutorialCollectible.Type.HitCenter)
        {
            m_tutScreen.ShowCenterTut();
        }
        else if(type == TutorialCollectible.Type.None)
        {
            m_userControl.SetCanTap(true);
        }

        // Stops everything driven by scaled time until OnTap sets the scale back to 1.
        Time.timeScale = 0f;
    }

    void Update()
    {
        // m_ended makes the stop run only once, even though the character stays past the line.
        if(Character.Instance.transform.position.x > m_xEndPos && !m_ended)
        {
            m_ended = true;
            StopTutorial();
        }
    }

    public void StopTutorial()
    {
        m_fadeIn.gameObject.SetActive(true);
        StartCoroutine(SlowDown());
    }
    IEnumerator SlowDown()
    {
        float timer = 0f;
        bool ended = false;
        while(timer < 1f)
        {
            // Time scale eases from 1 to 0 over one second; timer uses unscaled delta, so the slow
            // down does not slow it.
            Time.timeScale = Mathf.Lerp(1f, 0f, timer);
            timer += Time.unscaledDeltaTime;
            // At 0.7 s the scale is about 0.3. The local flag plays the gong and shows the end
            // screen only once.
            if(timer > 0.7f && !ended)
            {
                ended = true;
                AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.gong, 1, 1);
                m_tutScreen.ShowTutorialOver();
            }
            yield return null;
        }
        // Lerp never quite reaches zero inside the loop, so the scale is pinned to 0 here.
        Time.timeScale = 0f;
    }

    public void OnTap()
    {
        // Every tap restores normal time, including the one after the end screen.
        Time.timeScale = 1;
        if (m_ended)
        {
            // The played flag is saved before loading, so the next launch's Initializer skips the
            // tutorial.
            ResourceManager.SetMoneyAmount(ResourceManager.StartMoneyAmount);
            SaveData.SetPlayedTutorial();
            SaveData.SavePreviousLevelData(I2.Loc.ScriptLocalization.LevelSelection.LevelNameTheEscape, "Level001", SaveData.SavedLevelData.Mode.Stars);
            SceneHandler.LoadScene("Level001");
            return;
        }
        m_tutScreen.HideTutorial();
        m_userControl.SetCanTap(false);
    }
}
