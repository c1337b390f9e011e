// The tests' shared set-up: a clean engine, a data folder of their own, the host's scenes, the log.
using System;
using System.Globalization;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly string m_dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter m_console = Console.Out;
    readonly StringWriter m_log = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = m_dataPath;
        Console.SetOut(m_log);
        AdManager.AdCount = 1;
        Scenes.Register();
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(m_console);
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        Directory.Delete(m_dataPath, true);
    }

    // What the scripts logged so far.
    protected string Log { get { return m_log.ToString(); } }

    protected static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

    // Boots the game as the host does, for a player who has played the tutorial and last played
    // the given scene in the given mode, and runs until that scene shows its start area.
    protected static void StartIn(string scene, SaveData.SavedLevelData.Mode mode = SaveData.SavedLevelData.Mode.Stars)
    {
        PlayerPrefsX.SetBool("HasLaunchedAfterUpdate", true);
        PlayerPrefsX.SetBool("HasLaunchedAfterUpdate2", true);
        SaveData.SetPlayedTutorial();
        SaveData.SavePreviousLevelData(scene, scene, mode);
        Scenes.BuildBoot();
        Commands.Wait(1.5f);
        Assert.Equal(scene, ActiveScene);
    }

    // Taps at each of the level's markers, the given number of frames off their centre.
    protected static void TapMarkers(int[] frames, int offset = 0)
    {
        int done = 0;
        foreach (int frame in frames)
        {
            Commands.Wait((frame - done + offset) * Engine.FrameTime);
            Commands.Tap();
            done = frame + offset + 1;
        }
    }

    // The stars-mode frames, after the tap that starts the run, at which the hero is on each marker.
    protected static readonly int[] StarsMarkerFrames = { 113, 250, 386, 522, 714 };
}
