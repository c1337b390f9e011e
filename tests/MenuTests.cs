/*
 * Drives the menus, shop, store and ad flows of a booted Level001 through Commands clicks, taps,
 * keys and waits, then checks SaveData, game state and the Commands.Show text. Store and ad
 * outcomes are set from the tests: StoreController.PayNextPurchase lets a purchase be paid, and
 * Advertisement.NextResult picks a video's result. The log captured by GameTest records the ads
 * shown, the scene loads and the social reports, and Count tallies a phrase in it.
 */
using Host;
using I2.Loc;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static int Count(string text, string part)
    {
        // Splitting on the phrase gives one more piece than there are occurrences: "a-b-c" split
        // on "-" gives three pieces, so the count is 2.
        return text.Split(part).Length - 1;
    }

    [Fact]
    public void ShopHighlightsTooFewCoinsPaysForAVideoWhileOpenAndBuysAGift()
    {
        // 150 coins is too few for an item: the coin indicator animates and nothing is spent. A
        // video while the shop is open adds 100, making 250, and the gift then costs 200, leaving
        // 50.
        ResourceManager.SetMoneyAmount(150);
        StartIn("Level001");
        Commands.Click("IngameUIManager", "OpenCustomizationPage");
        Commands.Click("CustomizationPage", "PurchaseNewItem");
        Assert.True(CurrencyIndicator.Instance.m_animator.isPlaying);
        Assert.Equal(150, ResourceManager.GetCurrentMoneyAmount());
        Assert.DoesNotContain("A gift for you", Commands.Show());

        Commands.Click("CustomizationPage", "StartAd");
        Assert.Equal(250, ResourceManager.GetCurrentMoneyAmount());
        Commands.Click("CustomizationPage", "PurchaseNewItem");
        Commands.Wait(3);
        // While the gift page plays, the default trail is still the only particle system under the
        // trail parent.
        ParticleSystem defaultTrail = Assert.Single(CharacterCustomization.Instance.m_trailParent.GetComponentsInChildren<ParticleSystem>());
        Assert.True(defaultTrail.name == "DefaultTrail(Clone)" && defaultTrail.isPlaying);
        ReceiveItemPage gift = Object.FindObjectOfType<ReceiveItemPage>();
        Assert.True(gift.m_wizardAnim.IsPlaying(gift.m_wizardAppearClip.name));
        Commands.Wait(3);
        Assert.Contains("TakeButton: Take it", Commands.Show());
        Commands.Click("ReceiveItemPage", "AcceptGift");
        Assert.Equal(50, ResourceManager.GetCurrentMoneyAmount());
        Assert.Equal(1, SaveData.CustomizationItemOwnedAmount());
        int hat = SaveData.GetCurrentHatIndex(), trail = SaveData.GetCurrentTrailIndex();
        // The gift is either a hat (index above 0, with the trail left at 0) or a trail; whichever
        // it is must be unlocked and worn as its Hat<n> or Trail<n> clone.
        Assert.True(hat > 0 ? trail == 0 && SaveData.IsHatUnlockedByIndex(hat) : SaveData.IsTrailUnlockedByIndex(trail));
        Transform worn = hat > 0 ? CharacterCustomization.Instance.m_hatParent : CharacterCustomization.Instance.m_trailParent;
        Assert.Equal((hat > 0 ? "Hat" + hat : "Trail" + trail) + "(Clone)", worn.GetChild(0).name);
        Assert.Contains("GetItemButtonDisabled", Commands.Show());
        Commands.Click("CustomizationPage", "Close");
        // With the shop closed, StartAd is expected to add no coins, unlike the first call made
        // while it was open.
        Commands.Click("CustomizationPage", "StartAd");
        Assert.Equal(50, ResourceManager.GetCurrentMoneyAmount());
    }

    [Fact]
    public void WornHatAndTrailShowOnTheHeroAndTheirParticlesRunWithTheRun()
    {
        // The worn hat and trail are saved before boot, so their clones are built with the hero;
        // their particles play only during the run and stop at the game over that comes after
        // three seconds without a tap.
        SaveData.SaveCurrentHatIndex(2);
        SaveData.SaveCurrentTrailIndex(3);
        StartIn("Level001");
        CharacterCustomization hero = CharacterCustomization.Instance;
        Assert.Equal("Hat2(Clone)", hero.m_hatParent.GetChild(0).name);
        Assert.Equal("Trail3(Clone)", hero.m_trailParent.GetChild(0).name);
        ParticleSystem hat = hero.m_hatParent.GetComponentInChildren<ParticleSystem>();
        ParticleSystem trail = hero.m_trailParent.GetComponentInChildren<ParticleSystem>();
        Assert.False(hat.isPlaying || trail.isPlaying);

        Commands.Tap();
        Commands.Wait(1);
        Assert.True(hat.isPlaying && trail.isPlaying);
        Commands.Wait(2);
        Assert.Equal(GameState.GameOver, GameManager.Instance.State);
        Assert.False(hat.isPlaying || trail.isPlaying);
    }

    [Fact]
    public void RemoveAdsPurchaseAndRestoreAnswerUnpaidUnlessTheStorePays()
    {
        StartIn("Level001");
        Commands.Click("IngameUIManager", "OpenIAPDialog");
        Commands.Click("IAPDialog", "StartPurchase");
        // "Purchasing..." stays on screen until the store answers, half a second later.
        Assert.Contains("Purchasing: Purchasing...", Commands.Show());
        Commands.Wait(0.5f);
        string screen = Commands.Show();
        Assert.Contains("PurchaseFailed: Purchase failed", screen);
        Assert.DoesNotContain("Purchasing...", screen);
        Assert.False(SaveData.GetNoAds());

        Commands.Click("IngameUIManager", "OpenSettings");
        Commands.Click("SettingsPage", "RestorePurchases");
        Assert.Contains("Restoring: Restoring...", Commands.Show());
        Commands.Wait(0.5f);
        screen = Commands.Show();
        Assert.Contains("RestoreFailed: Restore failed", screen);
        Assert.DoesNotContain("Restoring...", screen);
        Assert.False(SaveData.GetNoAds());

        Commands.Click("SettingsPage", "Close");
        Commands.Click("IngameUIManager", "OpenIAPDialog");
        // With PayNextPurchase set, the same purchase succeeds, turns on no-ads and hides the main
        // screen's no-ads button.
        StoreController.PayNextPurchase = true;
        Commands.Click("IAPDialog", "StartPurchase");
        Commands.Wait(0.5f);
        Assert.Contains("Purchased: Thank you!", Commands.Show());
        Assert.True(SaveData.GetNoAds());
        Assert.False(Object.FindObjectOfType<MainScreen>().m_noAdsButton.activeSelf);
    }

    [Fact]
    public void EveryThirdRestartShowsAnAdUntilAdsAreRemoved()
    {
        StartIn("Level001");
        // AdCount starts at 1 from GameTest. Restarts 1 and 2 show no ad and restart 3 shows one;
        // from restart 4 ads are removed, so the total stays 1.
        for (int i = 1; i <= 6; i++)
        {
            if (i == 4)
            {
                SaveData.SetNoAds();
            }
            Commands.Click("IngameUIManager", "Restart");
            Commands.Wait(1);
            Assert.Equal(i < 3 ? 0 : 1, Count(Log, "Advertisement.Show video"));
        }
        // Seven loads of Level001: the boot's one plus six restarts.
        Assert.Equal(7, Count(Log, "Scene Level001"));
    }

    [Fact]
    public void SpanishButtonTranslatesNamesModeTextAndLocalizedParamsAndHoldsAfterANewStart()
    {
        StartIn("Level001");
        Text stars = new GameObject("StarsLabel", typeof(Text), typeof(Localize)).GetComponent<Text>();
        // A Localize term fills its Text in the current language; the label changes to Spanish at
        // once, without reloading the scene.
        stars.GetComponent<Localize>().SetTerm("MainScreen/Stars", null);
        Assert.Equal("Stars", stars.text);
        GameObject named = new GameObject("Named", typeof(Text), typeof(Localize), typeof(LocalizationParamsManager));
        // The {[NAME]} placeholder takes the NAME value from the params manager on the same
        // object.
        named.GetComponent<Localize>().Term = "Hi {[NAME]}";
        named.GetComponent<LocalizationParamsManager>().SetParameterValue("NAME", "Ana");
        Assert.Equal("Hi Ana", named.GetComponent<Text>().text);

        Commands.Click("IngameUIManager", "OpenSettings");
        Commands.Click("SettingsPage", "OpenLanguagePage");
        Commands.Click("ButtonSpanish", "ChangeLanguage");
        Assert.Equal("Estrellas", stars.text);
        Commands.Wait(1.5f);
        Commands.Click("IngameUIManager", "OpenLevelSelection");
        Commands.Wait(0.1f);
        string screen = Commands.Show();
        Assert.Contains("LevelName01: La Huida", screen);
        Assert.Contains("LevelName09: Colinas Nevadas", screen);
        Assert.Contains("Mode: Estrellas: La Huida", screen);

        // A fresh boot is expected to keep Spanish, so the chosen language outlives Engine.Reset.
        Engine.Reset();
        Scenes.Register();
        Scenes.BuildBoot();
        Commands.Wait(1.5f);
        Assert.Contains("Mode: Estrellas: La Huida", Commands.Show());
    }

    [Fact]
    public void BackKeyOpensExitDialogPausesDuringTheRunAndRestartsAfterGameOver()
    {
        StartIn("Level001");
        // Escape does three things here: before the run it opens the exit dialog, during the run
        // it pauses, and after game over it restarts.
        Commands.Key(KeyCode.Escape);
        Assert.Contains("ExitDialogContent: Exit the game?", Commands.Show());
        Commands.Click("ExitDialog", "Cancel");

        Commands.Tap();
        Commands.Wait(0.5f);
        Commands.Key(KeyCode.Escape);
        Commands.Wait(0.1f);
        Assert.True(Time.timeScale < 0.01f);
        Assert.Contains("PausePageContent: Paused", Commands.Show());
        Commands.Click("PausePage", "Continue");
        Assert.True(Time.timeScale >= 1);

        Commands.Wait(4);
        Assert.Equal(GameState.GameOver, GameManager.Instance.State);
        Commands.Key(KeyCode.Escape);
        Commands.Wait(1);
        // The restart from Escape is expected to raise AdCount from GameTest's 1 to 2.
        Assert.Equal(2, AdManager.AdCount);
        Assert.Equal(GameState.WaitingStart, GameManager.Instance.State);
    }

    [Fact]
    public void JumpsBuildingsEnemiesAndANewEndlessBestAreCountedAndReported()
    {
        StartIn("Level001");
        Commands.Tap();
        TapMarkers(new[] { 113, 250, 386 });
        Commands.Wait(3);
        Assert.Equal(3, PlayerPrefs.GetInt("JumpCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("BuildingsBroken"));
        Assert.Equal(1, PlayerPrefs.GetInt("EnemiesKilled"));
        Assert.Contains("Social.ReportProgress ACHIEVEMENT_ID_JUMPER 0", Log);
        Assert.Contains("Social.ReportProgress ACHIEVEMENT_ID_BREAKER 1", Log);
        Assert.Contains("Social.ReportProgress ACHIEVEMENT_ID_FIGHTER 1", Log);

        Commands.Click("IngameUIManager", "OpenLevelSelection");
        Commands.Wait(0.1f);
        Commands.Click("LevelButton01", "LoadInfinite");
        Commands.Wait(1.5f);
        Assert.Equal("Level001Endless", ActiveScene);
        Commands.Tap();
        TapMarkers(new[] { 142 });
        Commands.Wait(4);
        // The endless best of 2 is reported to the first platform leaderboard ID.
        Assert.Contains("Social.ReportScore 2 " + LeaderboardID.PlatformIDs[0], Log);
    }

    [Fact]
    public void ShopScrollsEachListToTheRowOfItsWornItem()
    {
        StartIn("Level001");
        Commands.Click("IngameUIManager", "OpenCustomizationPage");
        CustomizationPage shop = Object.FindObjectOfType<CustomizationPage>();
        // Items sit three to a row, and each row lowers the scroll by 0.25 down to 0: index 5 is
        // row 1, giving 0.75, and rows past the fourth stay at 0, as index 20 does.
        int[] index = { 0, 2, 3, 5, 6, 8, 9, 11, 12, 20 };
        float[] scroll = { 1, 1, 0.75f, 0.75f, 0.5f, 0.5f, 0.25f, 0.25f, 0, 0 };
        for (int i = 0; i < index.Length; i++)
        {
            SaveData.SaveCurrentHatIndex(index[i]);
            SaveData.SaveCurrentTrailIndex(index[9 - i]);
            // The hat index runs up the list while the trail index runs down it; each tab switch
            // is expected to scroll both lists to the worn item's row.
            Commands.Click("CustomizationPage", i % 2 == 0 ? "ChangeToTrails" : "ChangeToHats");
            Assert.Equal(scroll[i], shop.m_hatsScrollList.verticalNormalizedPosition);
            Assert.Equal(scroll[9 - i], shop.m_trailsScrollList.verticalNormalizedPosition);
        }
    }

    [Fact]
    public void UnlockPopupShowsAFailedVideoAndOpensCleanAgain()
    {
        StartIn("Level001");
        Commands.Click("IngameUIManager", "OpenLevelSelection");
        Commands.Click("LevelSelection", "OpenUnlockDialog", "Level003");
        // A failed video shows its message and does not unlock the level; reopening the popup
        // shows its default text without the failure.
        Advertisement.NextResult = ShowResult.Failed;
        Commands.Click("UnlockLevelPopup", "StartVideo");
        Assert.Contains("AdFailed: The video failed", Commands.Show());
        Assert.False(SaveData.IsLevelUnlockedViaVideo("Level003"));

        Commands.Click("UnlockLevelPopup", "Close");
        Commands.Click("LevelSelection", "OpenUnlockDialog", "Level003");
        string screen = Commands.Show();
        Assert.DoesNotContain("AdFailed", screen);
        Assert.Contains("Default: Watch a video or buy", screen);
    }
}
