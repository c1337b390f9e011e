/*
 * Boots the game through the host's boot scene and checks where it lands: the tutorial with 500
 * coins on a first boot, the last saved level on later boots, and Level001 once the tutorial ends.
 * Input and time come only from Commands taps and waits, and screen text is read through
 * Commands.Show.
 */
using Host;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void FirstBootGivesCoinsAndTheTutorialLaterBootsTheLastLevel()
    {
        Scenes.BuildBoot();
        Commands.Wait(1.5f);
        Assert.Equal("Tutorial", ActiveScene);
        Assert.Equal(500, ResourceManager.GetCurrentMoneyAmount());

        SaveData.SetPlayedTutorial();
        SaveData.SavePreviousLevelData("Downtown", "Level005", SaveData.SavedLevelData.Mode.Stars);
        // As in GameTest's constructor, the second boot resets the engine and registers the scenes
        // again; the tutorial flag and the saved level set just above are expected to carry over.
        Engine.Reset();
        Scenes.Register();
        Scenes.BuildBoot();
        Commands.Wait(1.5f);
        Assert.Equal("Level005", ActiveScene);
    }

    [Fact]
    public void StarsRunScoresReachesTheEndAndSavesItsStars()
    {
        StartIn("Level001");
        Commands.Tap();
        TapMarkers(StarsMarkerFrames);
        Commands.Wait(6);
        Assert.Equal(10, GameManager.Instance.Score);
        Assert.Equal(3, SaveData.GetLevelData("Level001").StarsCount);
        Assert.Contains("StarWon3: *", Commands.Show());
    }

    [Fact]
    public void TutorialPausesAtEachPromptThenEndsAndOpensTheFirstLevel()
    {
        Scenes.BuildBoot();
        Commands.Wait(1.5f);
        Commands.Tap();
        // The last prompt is empty, and every screen contains it, so the third pause is checked
        // only through the time scale.
        foreach (string prompt in new[] { "TapAnywhere: Tap anywhere", "HitCenter: Tap when", "" })
        {
            // Runs at most 600 frames, stopping as soon as the tutorial freezes time.
            for (int i = 0; i < 600 && Time.timeScale > 0.01f; i++)
                Engine.RunFrame();
            Assert.Equal(0, Time.timeScale, 3);
            Assert.Contains(prompt, Commands.Show());
            Commands.Wait(2.2f);
            Commands.Tap();
            Assert.Equal(1, Time.timeScale);
        }
        Commands.Wait(7);
        Assert.True(Character.Instance.transform.position.x > 55);
        Assert.Contains("TutorialOver: Well done!", Commands.Show());
        Assert.Equal(0, Time.timeScale);
        // The tutorial run lifts the 500 starting coins to 502, yet Level001 is expected to open
        // with 500 again.
        Assert.Equal(502, ResourceManager.GetCurrentMoneyAmount());
        Commands.Wait(2.2f);
        Commands.Tap();
        Commands.Wait(1);
        Assert.Equal("Level001", ActiveScene);
        Assert.Equal(500, ResourceManager.GetCurrentMoneyAmount());
        Assert.True(SaveData.HasPlayedTutorial());
        Assert.True(SaveData.IsStarsEnabled());
    }
}
