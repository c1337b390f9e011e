/*
 * Static helpers for scene changes; all but the last instantiate the LoadingScreen prefab from a
 * Resources folder and hand it a scene name to load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneHandler : MonoBehaviour
{
    #region Continuous Scenes

    public static void LoadTutorial()
    {
        GameObject loadingScreen = Instantiate(Resources.Load("LoadingScreen") as GameObject);
        loadingScreen.GetComponent<LoadingScreen>().StartLoad("Tutorial");
    }

    public static void RestartLevel()
    {
        GameObject loadingScreen = Instantiate(Resources.Load("LoadingScreen") as GameObject);
        // Restarting reloads the currently active scene by name through the same loading screen.
        loadingScreen.GetComponent<LoadingScreen>().StartLoad(SceneManager.GetActiveScene().name);
    }

    public static void LoadSceneWithLoadingScreen(string scene)
    {
        GameObject loadingScreen = Instantiate(Resources.Load("LoadingScreen") as GameObject);
        loadingScreen.GetComponent<LoadingScreen>().StartLoad(scene);
    }

    public static void LoadPreviouslyLoadedSceneWithLoadingScreen()
    {
        GameObject loadingScreen = Instantiate(Resources.Load("LoadingScreen") as GameObject);
        loadingScreen.GetComponent<LoadingScreen>().StartLoad(SaveData.GetPreviouslyLoadedLevelData().Scene);
    }
    #endregion

    public static void LoadScene(string scene)
    {
        // Loads directly without a loading screen, replacing the current scenes in the default
        // single mode.
        SceneManager.LoadScene(scene);
    }
}
