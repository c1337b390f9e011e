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
}
