/*
 * Polls the keyboard each frame and maps single keys to shortcuts: wiping saved preferences,
 * restarting the level, forcing a level-end sequence and adding money.
 */
using UnityEngine;

public class CommonShortcutKeys : MonoBehaviour
{
    //Clears saved data
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
            PlayerPrefs.DeleteAll();            
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneHandler.RestartLevel();
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            SingletonBehaviour<AudioManager>.Instance.PlaySFX(SingletonBehaviour<AudioManager>.Instance.Clips.gong, 1, 1);
            // The saved mode is stored as text, so it is compared against the enum member's name.
            string mode = SaveData.GetPreviouslyLoadedLevelData().LevelMode;
            if (mode == SaveData.SavedLevelData.Mode.Stars.ToString())
            {
                SingletonBehaviour<LevelData>.Instance.SaveNormalModeStars();
            }
            SingletonBehaviour<GameManager>.Instance.GameOver(false);
            SingletonBehaviour<CameraFollow>.Instance.Shake(0.5f, 0.93f, 3);
            // Hard-mode completion is saved separately from the stars check above, so both can be
            // recorded on one keypress.
            if (SaveData.IsHardEnabled())
            {
                SingletonBehaviour<LevelData>.Instance.SaveHardModeCompleted();
            }
            SingletonBehaviour<IngameUIManager>.Instance.m_gameOverLevelHardScreen.LevelCompleted = true;
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            ResourceManager.AddMoney(100);
        }
    }
}
