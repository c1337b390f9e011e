/*
 * Checks the level modes and the level-selection screen against save data kept in PlayerPrefs.
 * Most tests seed keys such as Level001StarCount, Level001Endless and Level001<Tier>ModeCompleted,
 * boot a level with StartIn, drive it through Commands and read the result back through SaveData
 * or the Commands.Show text. Selection opens the selection screen; Button then finds one level's
 * live button, so it must come after Selection.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using Mode = SaveData.SavedLevelData.Mode;

public class LevelTests : GameTest
{
    /// <summary>
    /// Clicks the in-game menu button and waits half a second before reading the screen, so the
    /// level buttons exist when the caller looks for them.
    /// </summary>
    static string Selection()
    {
        Commands.Click("IngameUIManager", "OpenLevelSelection");
        Commands.Wait(0.5f);
        return Commands.Show();
    }

    static LevelButton Button(string scene)
    {
        // First throws if no button carries the scene, so a missing level fails the test here.
        return Object.FindObjectsOfType<LevelButton>().First(b => b.m_scene == scene);
    }

    [Fact]
    public void EndlessRunAddsSectionsKeepsItsBestAndRanksUp()
    {
        // Starts from a saved endless best of 3 and 29 XP; after two marker taps the best is
        // expected to be 4 and the XP level 1, whose rank title is then shown.
        PlayerPrefs.SetInt("Level003Endless", 3);
        SaveData.SaveXP(29);
        StartIn("Level003Endless", Mode.Infinite);
        // Only one section exists before the run starts; by the end a section is expected past x =
        // 60.
        Assert.Single(Object.FindObjectsOfType<LevelObject>());
        Commands.Tap();
        TapMarkers(new[] { 142, 278 });
        Commands.Wait(6);
        Assert.True(Object.FindObjectsOfType<LevelObject>().Max(s => s.transform.position.x) > 60);
        Assert.Equal(4, SaveData.GetLevelData("Level003").InfiniteScore);
        Assert.Equal(1, SaveData.GetXPLevel());
        Assert.Contains("RankTitle: " + SaveData.LevelNames[1], Commands.Show());
    }

    [Fact]
    public void HardRunIsFasterSavesItsCompletionAndOffersTheNextTier()
    {
        // One star on Level002 is what opens its hard mode; without it the selection screen shows
        // "Win a star first".
        PlayerPrefs.SetInt("Level002StarCount", 1);
        StartIn("Level002", Mode.Hard);
        Commands.Tap();
        // Hard mode runs at 1.2 times speed, so its marker frames differ from StarsMarkerFrames.
        Assert.Equal(1.2f, Time.timeScale);
        TapMarkers(new[] { 94, 209, 322, 436, 597 });
        Commands.Wait(7);
        Assert.True(SaveData.GetLevelData("Level002").HardCompleted);
        string screen = Commands.Show();
        Assert.Contains("NextLevelButton: Next", screen);
        Assert.Contains("VeryHardContent: Very hard", screen);
        Selection();
        // The first skull's star is expected to show once hard mode is completed.
        Assert.True(Button("Level002").m_skulls[0].m_star.activeSelf);
    }

    [Fact]
    public void LevelSelectionShowsTotalsAndLaunchesOnlyUnlockedModes()
    {
        // Totals traced: trophies 7 from the endless best; stars 2 + 1 = 3; skulls 2, because
        // VeryHard is the second tier even with no Hard flag set.
        PlayerPrefs.SetInt("Level001StarCount", 2);
        PlayerPrefs.SetInt("Level001Endless", 7);
        PlayerPrefsX.SetBool("Level001VeryHardModeCompleted", true);
        PlayerPrefs.SetInt("Level003StarCount", 1);
        StartIn("Level001");
        string screen = Selection();
        Assert.Contains("Trophies: 7", screen);
        Assert.Contains("Stars: 3", screen);
        Assert.Contains("Skulls: 2", screen);
        // Splitting the log on "Scene " counts the scene loads so far; the same count after the
        // two clicks shows that neither locked mode loaded anything.
        int scenes = Log.Split("Scene ").Length;
        Commands.Click("LevelButton02", "LoadHard");
        Commands.Click("LevelButton02", "LoadInfinite");
        Commands.Wait(2);
        screen = Commands.Show();
        Assert.Contains("HardHint: Win a star first", screen);
        Assert.Contains("InfiniteHint: Win a star first", screen);
        Assert.Equal(scenes, Log.Split("Scene ").Length);
        // Level001 holds 2 stars, so its endless mode opens.
        Commands.Click("LevelButton01", "LoadInfinite");
        Commands.Wait(2);
        Assert.Equal("Level001Endless", ActiveScene);
        Selection();
        Commands.Click("LevelButton01", "LoadHard");
        Commands.Wait(2);
        Assert.Equal("Level001", ActiveScene);
        // VeryHard is already completed on Level001, so LoadHard picks the next tier, Insane, and
        // the scene stays Level001.
        Assert.Equal("Insane", SaveData.GetPreviouslyLoadedLevelData().LevelMode);
    }

    [Fact]
    public void UnlockPopupOpensALevelByVideoButNotByAnUnpaidPurchase()
    {
        StartIn("Level001");
        Assert.Contains("Locked03: Locked", Selection());
        Commands.Click("LevelSelection", "OpenUnlockDialog", "Level003");
        Assert.Contains("UnlockLevelPopupContent: Unlock this level", Commands.Show());
        // The store pays nothing unless told to, so the purchase fails and Level003 stays locked;
        // the video then unlocks it while Level004 stays locked.
        Commands.Click("UnlockLevelPopup", "StartPurchase");
        Commands.Wait(0.5f);
        Assert.Contains("PurchaseFailed: Purchase failed", Commands.Show());
        Commands.Wait(2);
        Assert.Contains("Locked03: Locked", Commands.Show());
        Commands.Click("LevelSelection", "OpenUnlockDialog", "Level003");
        Commands.Click("UnlockLevelPopup", "StartVideo");
        Commands.Wait(0.5f);
        string screen = Commands.Show();
        Assert.DoesNotContain("UnlockLevelPopupContent", screen);
        Assert.DoesNotContain("Locked03", screen);
        Assert.Contains("Locked04: Locked", screen);
    }

    [Fact]
    public void PurchasesAndSavedLevelDataGoThroughPlayerPrefs()
    {
        int[] refused = null;
        // The listener records the coins held and the price refused: 300 less 200 leaves 100, so
        // the second purchase of 200 fails with {100, 200} and the balance stays 100.
        System.Action<int, int> listener = (have, price) => refused = new[] { have, price };
        ResourceManager.OnInsufficientFunds += listener;
        ResourceManager.SetMoneyAmount(300);
        Assert.True(ResourceManager.TryPurchase(200));
        Assert.False(ResourceManager.TryPurchase(200));
        ResourceManager.OnInsufficientFunds -= listener;
        Assert.Equal(100, ResourceManager.GetCurrentMoneyAmount());
        Assert.Equal(new[] { 100, 200 }, refused);

        // The later Save calls write to the level named here; the endless scene Level012Endless
        // still saves under Level012.
        SaveData.SavePreviousLevelData("Fields", "Level012", Mode.Hard);
        SaveData.SaveStarsLevelData(7, 2);
        SaveData.SaveHardLevelData(Mode.Hard);
        SaveData.SaveHardLevelData(Mode.VeryHard);
        SaveData.SavePreviousLevelData("Fields", "Level012Endless", Mode.Infinite);
        SaveData.SaveInfiniteLevelData(40, LeaderboardID.ID.InfiniteGrassland);
        // A lower endless score of 30 does not replace the best of 40.
        SaveData.SaveInfiniteLevelData(30, LeaderboardID.ID.InfiniteGrassland);
        SaveData.SavedLevelData data = SaveData.GetLevelData("Level012");
        Assert.Equal(new[] { 7, 2, 40 }, new[] { data.StarsScore, data.StarsCount, data.InfiniteScore });
        Assert.True(data.HardCompleted && data.VeryHardCompleted && !data.InsaneCompleted);
        PlayerPrefs.SetInt("Level001StarCount", 3);
        PlayerPrefs.SetInt("Level001Endless", 5);
        PlayerPrefsX.SetBool("Level001InsaneModeCompleted", true);
        // Totals traced: trophies 40 + 5 = 45; stars 2 + 3 = 5; skulls 2 for Level012 (VeryHard)
        // plus 3 for Level001, whose Insane flag alone counts as the third tier.
        SaveData.ResourceData total = SaveData.GetResourceData();
        Assert.Equal(new[] { 45, 5, 5 }, new[] { total.TrophyCount, total.StarCount, total.SkullCount });
    }

    [Fact]
    public void StarsFollowTheLimitsAndNeverDrop()
    {
        StartIn("Level001");
        // Each step is {points added, stars expected}; the running score goes 1, 2, 5, 6, 9, 10,
        // so one star comes at 2, two at 6 and three at 10.
        foreach (int[] step in new[] { new[] { 1, 0 }, new[] { 1, 1 }, new[] { 3, 1 }, new[] { 1, 2 }, new[] { 3, 2 }, new[] { 1, 3 } })
        {
            GameManager.Instance.AddScore(step[0]);
            LevelData.Instance.SaveNormalModeStars();
            Assert.Equal(step[1], SaveData.GetLevelData("Level001").StarsCount);
        }
        // After R and a wait a new run starts from zero, as the best score staying 10 rather than
        // 12 shows; its 2 points would earn one star, but the saved 3 is kept.
        Commands.Key(KeyCode.R);
        Commands.Wait(1.5f);
        GameManager.Instance.AddScore(2);
        LevelData.Instance.SaveNormalModeStars();
        Assert.Equal(3, SaveData.GetLevelData("Level001").StarsCount);
        Assert.Equal(10, SaveData.GetLevelData("Level001").StarsScore);
    }

    [Fact]
    public void HardTiersFollowHardThenVeryHardThenInsane()
    {
        PlayerPrefs.SetInt("Level001StarCount", 1);
        StartIn("Level001");
        Selection();
        LevelButton button = Button("Level001");
        // Each step is {tier just completed, tier expected next}; the flags pile up, and the first
        // step writes the empty-tier key as false.
        foreach (string[] step in new[] { new[] { "", "Hard" }, new[] { "Hard", "VeryHard" }, new[] { "VeryHard", "Insane" } })
        {
            PlayerPrefsX.SetBool("Level001" + step[0] + "ModeCompleted", step[0] != "");
            button.LoadHard();
            Assert.Equal(step[1], SaveData.GetPreviouslyLoadedLevelData().LevelMode);
            // The mode is put back to Stars before each NextLevel, so the check proves that
            // NextLevel chose the tier itself instead of keeping the one LoadHard saved.
            SaveData.SavePreviousLevelData("The Escape", "Level001", Mode.Stars);
            GameOverScreen.Instance.m_levelGameOver.NextLevel();
            Assert.Equal(step[1], SaveData.GetPreviouslyLoadedLevelData().LevelMode);
            SaveData.SavePreviousLevelData("The Escape", "Level001", Mode.Stars);
            GameOverScreen.Instance.m_levelHardGameOver.NextLevel();
            Assert.Equal(step[1], SaveData.GetPreviouslyLoadedLevelData().LevelMode);
        }
    }

    [Fact]
    public void LevelButtonLocksByEachRequirementUntilItsCount()
    {
        // One trophy, VeryHard (two skulls) and no stars leave levels 02, 03, 04 and 09 locked,
        // while Level006 is unlocked directly.
        PlayerPrefs.SetInt("Level001Endless", 1);
        PlayerPrefsX.SetBool("Level001VeryHardModeCompleted", true);
        SaveData.UnlockLevel("Level006");
        StartIn("Level001");
        string screen = Selection();
        foreach (string level in new[] { "02", "03", "04", "09" })
            Assert.Contains("Locked" + level + ": Locked", screen);
        Assert.DoesNotContain("Locked06", screen);
        Commands.Click("LevelSelection", "Close");
        PlayerPrefs.SetInt("Level001Endless", 2);
        PlayerPrefs.SetInt("Level001StarCount", 1);
        // With two trophies, one star and Insane (three skulls), levels 02 to 04 open but 09 still
        // needs more.
        PlayerPrefsX.SetBool("Level001InsaneModeCompleted", true);
        screen = Selection();
        Assert.DoesNotContain("Locked02", screen);
        Assert.DoesNotContain("Locked03", screen);
        Assert.DoesNotContain("Locked04", screen);
        Assert.Contains("Locked09: Locked", screen);
        Commands.Click("LevelSelection", "Close");
        // With ads removed, every level is expected to be open.
        SaveData.SetNoAds();
        Assert.DoesNotContain("Locked", Selection());
    }
}
