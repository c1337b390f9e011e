/*
 * Runs one play session: it holds the game state, score and saved XP, and sets difficulty through
 * Time.timeScale. StartGame sets the starting speed, which the level's hard, very hard or insane
 * scale overrides, then switches to GameOn and starts the level generator, character, UI and gong.
 * While GameOn, the scale creeps up each frame and each non-perfect collect bumps it. GameOver
 * resets the scale to 1, ends the character by death or level finish, saves progress and shows the
 * game-over UI.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameManager : SingletonBehaviour<GameManager>
{
    public GameState State { get; private set; }
    public int Score { get; private set; }
    public int XP { get; private set; }
    public int XPLevel { get; private set; }

    public static System.Action<int> OnScoreChange;

    public float m_startTimeScale = 1;
    public float m_timeScaleAddition = 0.003f;
    float m_currentTimeScale;

    /// <summary>
    /// Cached once in Start, so LevelCollectibles created later are left out of CheckCollectibles.
    /// </summary>
    LevelCollectible[] m_lvlCollectibles;

    void Start()
    {
        Time.timeScale = 1;

        SetState(GameState.WaitingStart);

        XP = SaveData.GetXP();
        XPLevel = SaveData.GetXPLevel();

        m_lvlCollectibles = FindObjectsOfType<LevelCollectible>();
    }

    private void OnEnable()
    {
        // Subscribing only while enabled keeps the static event from calling a disabled or
        // destroyed manager.
        Collectible.OnCollected += OnCollected;
    }

    private void OnDisable()
    {
        Collectible.OnCollected -= OnCollected;
    }

    void OnCollected(bool perfect)
    {
        if (!perfect)
        {
            // Each non-perfect collect adds 0.03 at once; ten of them add 0.3.
            Time.timeScale += 0.03f;
        }
    }

    public void SetState(GameState state)
    {
        State = state;
    }

    void Update()
    {
        if (State == GameState.GameOn)
        {
            // Time.deltaTime is itself scaled, so the rise speeds up: at scale 1 a real second
            // adds 0.003, and at scale 2 it adds 0.006.
            Time.timeScale += Time.deltaTime * m_timeScaleAddition;
        }
    }

    public void AddScore(int score)
    {
        Score += score;
        // Listeners receive the amount added, not the new total.
        if (OnScoreChange != null)
            OnScoreChange.Invoke(score);

        // An amount of exactly 2 counts as a perfect, which earns one coin and the perfect shout;
        // any other amount plays a regular shout.
        if (score == 2)
        {
            ResourceManager.AddMoney(1);
            SingletonBehaviour<AudioManager>.Instance.PlayPerfectShout();
        }
        else
        {
            SingletonBehaviour<AudioManager>.Instance.PlayShout();
        }

        // Every call counts as one jump in save data, whether perfect or not.
        SaveData.SaveJumpCount();
    }

    public void StartGame()
    {
        Time.timeScale = m_startTimeScale;

        string mode = SaveData.GetPreviouslyLoadedLevelData().LevelMode;

        // The saved mode is compared with enum names as strings; any other value keeps
        // m_startTimeScale.
        if (mode == SaveData.SavedLevelData.Mode.Hard.ToString())
        {
            Time.timeScale = SingletonBehaviour<LevelData>.Instance.TimeScaleHard;
        }
        else if (mode == SaveData.SavedLevelData.Mode.VeryHard.ToString())
        {
            Time.timeScale = SingletonBehaviour<LevelData>.Instance.TimeScaleVeryHard;
        }
        else if (mode == SaveData.SavedLevelData.Mode.Insane.ToString())
        {
            Time.timeScale = SingletonBehaviour<LevelData>.Instance.TimeScaleInsane;
        }

        // Unity's object bool check lets scenes without a level generator skip it.
        if (SingletonBehaviour<LevelGenerator>.Instance)
        {
            SingletonBehaviour<LevelGenerator>.Instance.StartGame();
        }

        SetState(GameState.GameOn);
        SingletonBehaviour<Character>.Instance.StartRunning();
        SingletonBehaviour<IngameUIManager>.Instance.StartGame();
        SingletonBehaviour<AudioManager>.Instance.PlaySFX(SingletonBehaviour<AudioManager>.Instance.Clips.gong, 1);
    }

    public void GameOver(bool die = true)
    {
        SetState(GameState.GameOver);
        // The scale returns to 1 so the game-over sequence runs at normal speed however fast play
        // had become.
        Time.timeScale = 1;

        if (die)
        {
            SingletonBehaviour<Character>.Instance.Die();
        }
        else
        {
            SingletonBehaviour<Character>.Instance.FinishLevel();
        }

        if (SaveData.IsStarsEnabled())
        {
            SingletonBehaviour<LevelData>.Instance.SaveNormalModeStars();
        }

        // Achievements and high scores are reported only in infinite mode; a score of 250
        // completes the 100 and 200 achievements but not the 300 one.
        if (SaveData.IsInfiniteEnabled())
        {
            if (Score >= 100)
            {
                GameCenterManager.ReportProgress(AchievementId.Highscore100, 100);
            }
            
            if (Score >= 200)
            {
                GameCenterManager.ReportProgress(AchievementId.Highscore200, 100);
            }
            
            if (Score >= 300)
            {
                GameCenterManager.ReportProgress(AchievementId.Highscore300, 100);
            }

            // Only a score strictly above the saved one is written, together with the level's
            // leaderboard id.
            if (Score > SaveData.GetPreviouslyLoadedLevelData().InfiniteScore)
            {
                SaveData.SaveInfiniteLevelData(Score, SingletonBehaviour<LevelData>.Instance.LeaderboardID);
            }
        }

        SaveData.SavePlayCount();

        SingletonBehaviour<IngameUIManager>.Instance.GameOver();

        if (SingletonBehaviour<CaptureScreenshot>.Instance)
        {
            SingletonBehaviour<CaptureScreenshot>.Instance.TakeScreenshot();
        }
    }

    public void Restart()
    {
        Time.timeScale = 1;
    }

    public void Pause()
    {
        // Returning early keeps a second Pause from overwriting the saved scale with the paused
        // one.
        if (State == GameState.Paused)
        {
            return;
        }

        SetState(GameState.Paused);
        StartCoroutine(PauseRoutine());
    }

    IEnumerator PauseRoutine()
    {
        // The scale is saved now but lowered a frame later, and to 0.001 rather than 0.
        m_currentTimeScale = Time.timeScale;
        yield return null;
        Time.timeScale = 0.001f;
    }

    public void Unpause()
    {
        SetState(GameState.GameOn);
        // Relies on PauseRoutine having stored m_currentTimeScale.
        Time.timeScale = m_currentTimeScale;
    }

    public void CheckCollectibles()
    {
        // Collectibles are searched fresh on every call, while level collectibles come from the
        // Start cache; each TryCollect decides the outcome.
        Collectible[] collectibles = FindObjectsOfType<Collectible>();
        for (int i = 0; i < collectibles.Length; i++)
        {
            collectibles[i].TryCollect();
        }

        for (int i = 0; i < m_lvlCollectibles.Length; i++)
        {
            m_lvlCollectibles[i].TryCollect();
        }
    }

    public void OnApplicationPause(bool paused)
    {
        // When the app goes to the background during play, the game pauses and the pause page
        // opens; other states are left alone.
        if (paused && State == GameState.GameOn)
        {
            Pause();
            SingletonBehaviour<IngameUIManager>.Instance.m_pausePage.Open();
        }
    }
}
