/*
 * Caps the frame rate and waits a tenth of a second. It then runs two one-time PlayerPrefs
 * migrations and either reloads the previously loaded scene or starts the tutorial with the
 * starting money. Each migration has its own stored flag, so it runs at most once per install.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Initializer : MonoBehaviour
{
    public bool m_skipTutorial;

    IEnumerator Start()
    {
        Application.targetFrameRate = 60;
        yield return new WaitForSeconds(0.1f);
        HighscoreHackBetweenUpdates();
        CurrencyHackBetweenUpdates();

        // This runs after both migrations, so they happen on either path. m_skipTutorial bypasses
        // the tutorial without marking it as played.
        if (SaveData.HasPlayedTutorial() || m_skipTutorial)
        {
            SceneHandler.LoadPreviouslyLoadedSceneWithLoadingScreen();
        }
        else
        {
            ResourceManager.SetMoneyAmount(ResourceManager.StartMoneyAmount);
            SceneHandler.LoadTutorial();
        }
    }

    private void HighscoreHackBetweenUpdates()
    {
        if (!PlayerPrefsX.GetBool("HasLaunchedAfterUpdate"))
        {
            // Records The Escape as the previous level and copies the old BestScore value into
            // Level001Endless. Setting the flag afterwards stops this from repeating on later
            // launches.
            SaveData.SavePreviousLevelData(I2.Loc.ScriptLocalization.LevelSelection.LevelNameTheEscape, "Level001", SaveData.SavedLevelData.Mode.Stars);
            PlayerPrefs.SetInt("Level001Endless", PlayerPrefs.GetInt("BestScore"));
            PlayerPrefsX.SetBool("HasLaunchedAfterUpdate", true);
        }
    }
    private void CurrencyHackBetweenUpdates()
    {
        // This uses a different flag from the highscore migration, so installs that already ran
        // that one still get this money reset once.
        if (!PlayerPrefsX.GetBool("HasLaunchedAfterUpdate2"))
        {
            ResourceManager.SetMoneyAmount(ResourceManager.StartMoneyAmount);
            PlayerPrefsX.SetBool("HasLaunchedAfterUpdate2", true);
        }
    }
}
