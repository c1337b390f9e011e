/*
 * Sets the I2 Localization language from m_language, saves what MainScreen.UpdateModeText returns,
 * then restarts the level.
 */
using UnityEngine;


public class ButtonChangeLanguage : MonoBehaviour
{
    public string m_language;

    public void ChangeLanguage()
    {
        I2.Loc.LocalizationManager.CurrentLanguage = m_language;
        SaveData.SavePreviousLevelDataName(FindObjectOfType<MainScreen>().UpdateModeText());
        SceneHandler.RestartLevel();
    }
}
