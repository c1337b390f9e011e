/*
 * Runs the in-game screen flow. It holds the scene's pages and dialogs and keeps one
 * BackButtonAction delegate, which Update calls when Escape is released outside the tutorial. Each
 * game phase swaps that delegate: Start sets it to the exit dialog, StartGame to pause, GameOver
 * clears it, and SetBackButtonRestartAction sets it to a restart. Restart counts games toward an
 * interstitial ad, then resets the game manager, music and scene. Share picks a message for the
 * active mode and passes it to SharePlatform, which saves the captured screenshot as a PNG and
 * opens the Android share chooser.
 */
using System;
using System.Collections;

public class IngameUIManager : SingletonBehaviour<IngameUIManager>
{
    public GameOverLevelHardScreen m_gameOverLevelHardScreen;
    public MainScreen m_mainScreen;
    public ALVORIAGamePortalInitializer m_alvoria;
    public SettingsPage m_settings;
    public ExitDialog m_exitDialog;
    public LevelSelection m_levelSelection;
    public UnityEngine.GameObject m_quitButton;
    public PausePage m_pausePage;
    public IAPDialog m_iapDialog;
    public CustomizationPage m_customizationPage;

    public System.Action BackButtonAction;

    public bool InTutorial { get; set; }

    /// <summary>
    /// Start is a coroutine. Yielding one frame means InTutorial is read after every other Start in
    /// the first frame has run, not only this object's.
    /// </summary>
    IEnumerator Start()
    {
        SetDefaultBackButtonAction();
        yield return null;
        if (!InTutorial)
        {
            m_quitButton.SetActive(false);
        }
    }

    void Update()
    {
        if (!InTutorial)
        {
            // GetKeyUp fires once per release, and Unity reports the Android back button as
            // Escape. The null check is needed because GameOver clears the delegate.
            if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape) && BackButtonAction != null)
            {
                BackButtonAction();
            }
        }
    }

    public void SetDefaultBackButtonAction()
    {
        BackButtonAction = OpenExitDialog;
    }

    /// <summary>
    /// Both branches end in the same restart. Hard mode gets its own delegate target.
    /// </summary>
    public void SetBackButtonRestartAction()
    {
        if (SaveData.IsHardEnabled())
        {
            BackButtonAction = RestartWithHardMode;
        }
        else
        {
            BackButtonAction = Restart;
        }
    }

    public void Restart()
    {
        // With GamesBetweenAds at 3 and AdCount at 1, restarts move the count 1→2 and then 2→3.
        // The third restart sees 3 >= 3, shows an ad and resets the count to 1, so an ad plays
        // every third restart. The >= test also fires at once if the threshold drops below the
        // stored count.
        int gamesBetweenAds = AdManager.GamesBetweenAds;
        if (SaveData.IsHardEnabled())
        {
            gamesBetweenAds = AdManager.HardGamesBetweenAds;
        }

        if (AdManager.AdCount >= gamesBetweenAds)
        {
            AdManager.AdCount = 1;
            AdManager.Instance.ShowAd();
        }
        else
        {
            AdManager.AdCount++;
        }

        // The ad call runs before the scene reload begins.
        GameManager.Instance.Restart();
        AudioManager.Instance.StopMusic();
        SceneHandler.RestartLevel();
    }

    public void RestartWithHardMode()
    {
        Restart();
    }

    public void GameOver()
    {
        if (!InTutorial)
        {
            m_quitButton.SetActive(false);
        }

        if (!InTutorial)
        {
            BackButtonAction = null;

            // The modes are checked in order and the first match wins. If no mode flag is set, no
            // game-over panel opens, but the main screen is still told.
            if (SaveData.IsInfiniteEnabled())
            {
                GameOverScreen.Instance.ShowInfinite();
            }
            else if(SaveData.IsStarsEnabled())
            {
                GameOverScreen.Instance.ShowLevel();
            }
            else if (SaveData.IsHardEnabled())
            {
                GameOverScreen.Instance.ShowLevelHard();
            }
            m_mainScreen.GameOver();
        }
    }

    public void PauseGame()
    {
        GameManager.Instance.OnApplicationPause(true);
    }

    public void StartGame()
    {
        if (!InTutorial)
        {
            m_quitButton.SetActive(true);
        }

        m_mainScreen.StartGame();
        BackButtonAction = PauseGame;
    }

    public void OpenLevelSelection()
    {
        AudioManager.Instance.FadeMusicVolumeTo(0.3f);
        m_levelSelection.Show();
    }

    public void OpenCustomizationPage()
    {
        AudioManager.Instance.FadeMusicVolumeTo(0.3f);
        m_customizationPage.Show();
    }

    public void OpenSettings()
    {
        m_settings.Open();
    }

    public void OpenExitDialog()
    {
        m_exitDialog.Open();
    }

    public void OpenPause()
    {
        m_pausePage.Open();
    }

    public void OpenIAPDialog()
    {
        m_iapDialog.Open();
    }

    public void OpenALVORIA()
    {
        m_alvoria.Initialize();
    }

    public void CloseALVORIA()
    {
        m_alvoria.Close();
    }

    public void SharePlatform(string text)
    {
        // Reads the texture CaptureScreenshot already holds. FileMode.Create overwrites the
        // screenshot from any earlier share.
        byte[] bytes = CaptureScreenshot.Instance.Screenshot.EncodeToPNG();
        System.IO.FileStream file = System.IO.File.Open(UnityEngine.Application.persistentDataPath + "/breakoutninja-screenshot.png",
                                                         System.IO.FileMode.Create, System.IO.FileAccess.Write);
        file.Write(bytes, 0, bytes.Length);
        file.Close();

        UnityEngine.AndroidJavaClass intentClass = new UnityEngine.AndroidJavaClass("android.content.Intent");
        UnityEngine.AndroidJavaObject intentObject = new UnityEngine.AndroidJavaObject("android.content.Intent");
        // Builds an ACTION_SEND intent through JNI. The URI below points at the same file written
        // above, so the write must finish first.
        intentObject.Call<UnityEngine.AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        UnityEngine.AndroidJavaClass uriClass = new UnityEngine.AndroidJavaClass("android.net.Uri");
        UnityEngine.AndroidJavaObject uriObject = uriClass.CallStatic<UnityEngine.AndroidJavaObject>("parse", "file:///" + UnityEngine.Application.persistentDataPath + "/breakoutninja-screenshot.png");

        intentObject.Call<UnityEngine.AndroidJavaObject>("setType", "image/*");
        intentObject.Call<UnityEngine.AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<UnityEngine.AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Breakout Ninja");
        intentObject.Call<UnityEngine.AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);

        UnityEngine.AndroidJavaClass UnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
        UnityEngine.AndroidJavaObject currentActivity = UnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
        // createChooser wraps the intent so the user picks the target app. It is started from
        // Unity's current activity.
        UnityEngine.AndroidJavaObject chooser = intentClass.CallStatic<UnityEngine.AndroidJavaObject>("createChooser", intentObject, "Share");

        currentActivity.Call("startActivity", chooser);
    }

    public void Share()
    {
        if (SaveData.IsInfiniteEnabled())
        {
            SharePlatform("I just scored " + GameManager.Instance.Score.ToString() + " in Breakout Ninja! Can you beat me?");
        }
        else if (SaveData.IsStarsEnabled())
        {
            SharePlatform("I'm the best Breakout Ninja everrr!");
        }
        else if (SaveData.IsHardEnabled())
        {
            // In hard mode the message depends on whether the hard game-over screen marked the
            // level as completed.
            bool levelCompleted = IngameUIManager.Instance.m_gameOverLevelHardScreen.LevelCompleted;
            if (levelCompleted)
            {
                SharePlatform("I just finished an insanely HARD level in Breakout Ninja!");
            }
            else
            {
                SharePlatform("This level is IMPOSSIBLE to finish!");
            }
        }
        else
        {
            SharePlatform("1) Play Breakout Ninja 2) Procrastinate the rest of the day");
        }
    }

    public void GiveNoAds()
    {
        // The saved no-ads flag also unlocks every level in LevelButton.ApplyLock.
        SaveData.SetNoAds();
        m_mainScreen.HideAdButton();
    }

    public void DeletePlayerPrefs()
    {
        // Removes every PlayerPrefs key for the app.
        UnityEngine.PlayerPrefs.DeleteAll();
    }
}
