// The in-game UI every scene carries: main screen, game-over screens, menus, dialogs and pages.
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    /// <summary>
    /// Builds the UI canvas that every level and tutorial scene carries, wiring each screen into an
    /// IngameUIManager. Build creates one root named Canvas through Scenes.Root, so it is filled
    /// and woken with the rest of the scene, then asks a builder per screen for the object each
    /// manager field needs. Part is the base block: a child, hidden when asked, with a Text
    /// whenever a text is given; Text, Page, Screen, Hint and TutorialPanel build on it. Fields
    /// left unset here are filled by Placeholders at the end of the scene build.
    /// </summary>
    public static class Ui
    {
        public static void Build(bool tutorial)
        {
            // Must run inside a scene build, since Root records the canvas for End.
            GameObject canvas = Root("Canvas");
            IngameUIManager ui = Add<IngameUIManager>(canvas, "IngameUIManager");
            ui.m_mainScreen = MainScreen(canvas);
            // The game-over builder returns the hard screen for this field; the other two screens
            // are reached through the GameOverScreen it also creates.
            ui.m_gameOverLevelHardScreen = GameOverScreens(canvas);
            ui.m_pausePage = Page<PausePage>(canvas, "Paused");
            // Page has already set m_content through reflection, so the pause content exists here
            // to take its button.
            Part(ui.m_pausePage.m_content, "ContinueButton", "Continue");
            ui.m_exitDialog = Page<ExitDialog>(canvas, "Exit the game?");
            ui.m_quitButton = Add<QuitButton>(canvas, "QuitButton").gameObject;
            ui.m_settings = Settings(canvas);
            ui.m_iapDialog = Page<IAPDialog>(canvas, "Remove ads");
            // Empty texts still get a Text component; Commands.Show lists them only once they hold
            // words.
            ui.m_iapDialog.m_priceText = Text(ui.m_iapDialog.m_content, "Price", "");
            ui.m_iapDialog.m_defaultContent = Part(ui.m_iapDialog.m_content, "BuyButton", "Buy");
            // Only the default content starts visible; the purchasing, purchased and failed states
            // start hidden.
            ui.m_iapDialog.m_purchasingContent = Part(ui.m_iapDialog.m_content, "Purchasing", "Purchasing...", false);
            ui.m_iapDialog.m_purchasedContent = Part(ui.m_iapDialog.m_content, "Purchased", "Thank you!", false);
            ui.m_iapDialog.m_purchaseFailedContent = Part(ui.m_iapDialog.m_content, "PurchaseFailed", "Purchase failed", false);
            ui.m_levelSelection = LevelSelection(canvas);
            // The shop builder also creates the gift page and the shop's button templates.
            ui.m_customizationPage = Shop(canvas);
            ui.m_alvoria = Portal(canvas);
            Page<RateThisAppPopup>(canvas, "Rate this game?");
            // The tutorial screen, its game-over screen and the fade exist only in the tutorial
            // scene.
            if (tutorial)
                Tutorial(canvas);
        }

        static MainScreen MainScreen(GameObject canvas)
        {
            MainScreen main = Add<MainScreen>(canvas, "MainScreen");
            GameObject m = main.gameObject;
            main.m_scoreText = Text(m, "Score", "0");
            main.m_scoreText.gameObject.AddComponent<TextColorFromPalette>();
            main.m_bestScoreContent = Child(m, "Best");
            main.m_bestScoreText = Text(main.m_bestScoreContent, "BestScore", "0");
            // Texts given here are what Commands.Show prints while they are active, such as "Tap
            // to start".
            main.m_tapToStartText = Text(m, "TapToStart", "Tap to start");
            main.m_tapToStartText.gameObject.AddComponent<TextFadeInOut>().m_fadeTime = 0.5f;
            main.m_rankContent = Child(m, "Rank");
            main.m_rankTexts = new[] { Text(main.m_rankContent, "RankName", "") };
            main.m_modeText = Text(m, "Mode", "");
            // Commands.Tap checks this object's activeInHierarchy; when it is active, a tap also
            // calls GameManager.StartGame after its frame.
            main.m_startInputArea = Add<Image>(m, "StartInputArea").gameObject.AddComponent<ImageColorFromPalette>().gameObject;

            PerformanceIndicator perf = Add<PerformanceIndicator>(m, "PerformanceIndicator");
            // Every verdict starts hidden; ColorFadeEffect works on the perfect message's own
            // Text, with m_startOnEnable set.
            perf.m_perfectContent = Part(perf.gameObject, "Perfect", "Perfect!", false);
            ColorFadeEffect fade = perf.m_perfectContent.AddComponent<ColorFadeEffect>();
            fade.m_texts = new[] { perf.m_perfectContent.GetComponent<Text>() };
            fade.m_startOnEnable = true;
            perf.m_tooLateContent = Part(perf.gameObject, "TooLate", "Too late!", false);
            perf.m_tooSoonContent = Part(perf.gameObject, "TooSoon", "Too soon!", false);
            perf.m_failContent = Part(perf.gameObject, "Failed", "Failed!", false);
            main.m_perfIndicator = perf;

            MainScreenButtons buttons = Add<MainScreenButtons>(m, "MainScreenButtons");
            GameObject b = buttons.gameObject;
            main.m_mainButtons = b.AddComponent<Animation>();
            main.m_noAdsButton = Child(b, "NoAdsButton");
            Add<GameCenterButton>(b, "LeaderboardButton").m_type = GameCenterButton.Type.Leaderboard;
            Add<GameCenterButton>(b, "AchievementsButton").m_type = GameCenterButton.Type.Achievements;
            // Platform-only buttons are plain children with no Text.
            buttons.m_buttonsAndroidOnly = new[] { Child(b, "MoreGamesButton") };
            buttons.m_buttonsIOSOnly = new[] { Child(b, "RestoreButtonIOS") };
            buttons.m_newLevelsSign = Part(b, "NewLevels", "New levels!");
            buttons.m_newCustomizationSign = Part(b, "NewItems", "New items!", false);

            HardButton hard = Add<HardButton>(m, "HardButton");
            hard.gameObject.AddComponent<Animation>();
            // Skull parts pass a null text, so they carry no Text component and start hidden.
            hard.m_skulls = new[] { Part(hard.gameObject, "Skull1", null, false), Part(hard.gameObject, "Skull2", null, false), Part(hard.gameObject, "Skull3", null, false) };
            hard.m_minDelay = 2;
            main.m_hardSign = hard.gameObject;

            // The coins text sits inside CoinsContent, which CurrencyIndicator holds as m_content.
            CurrencyIndicator coins = Add<CurrencyIndicator>(m, "CurrencyIndicator");
            coins.m_content = Child(coins.gameObject, "CoinsContent");
            coins.m_text = Text(coins.m_content, "Coins", "0");
            return main;
        }

        static GameOverLevelHardScreen GameOverScreens(GameObject canvas)
        {
            GameOverScreen screens = Add<GameOverScreen>(canvas, "GameOverScreen");
            GameObject s = screens.gameObject;

            // Each game-over screen starts inactive through Screen.
            GameOverLevelScreen level = Screen<GameOverLevelScreen>(s);
            GameObject l = level.gameObject;
            level.m_animator = l.AddComponent<Animation>();
            level.m_buttons = Buttons(l);
            // The level screen's hard button starts hidden, holding hidden Hard, Very hard and
            // Insane variants.
            level.m_hardButton = Child(l, "HardButton", 0, 0, false);
            level.m_hardContent = Part(level.m_hardButton, "HardContent", "Hard", false);
            level.m_veryHardContent = Part(level.m_hardButton, "VeryHardContent", "Very hard", false);
            level.m_insaneContent = Part(level.m_hardButton, "InsaneContent", "Insane", false);
            // Stars 1 to 3 get matching names, StarLimit1 and StarWon1 for the first.
            level.m_star1 = Star(l, 1);
            level.m_star2 = Star(l, 2);
            level.m_star3 = Star(l, 3);
            screens.m_levelGameOver = level;

            GameOverEndlessScreen endless = Screen<GameOverEndlessScreen>(s);
            GameObject e = endless.gameObject;
            endless.m_animator = e.AddComponent<Animation>();
            endless.m_buttons = Buttons(e);
            // The rank star parent carries its own Animation and a fill Image.
            endless.m_starParent = Child(e, "RankStar");
            endless.m_starAnimator = endless.m_starParent.AddComponent<Animation>();
            endless.m_levelUpStar = Add<Image>(endless.m_starParent, "RankStarFill");
            // The level-up screen is nested in the endless screen, so it is active in the
            // hierarchy only while both are active.
            LevelUpScreen up = Screen<LevelUpScreen>(e);
            up.m_titleContent = Part(up.gameObject, "NewRank", "New rank!");
            up.m_title = Text(up.m_titleContent, "RankTitle", "");
            up.m_buttonOK = Part(up.gameObject, "OKButton", "OK");
            endless.m_lvlUpScreen = up;
            screens.m_endlessGameOver = endless;

            GameOverLevelHardScreen hard = Screen<GameOverLevelHardScreen>(s);
            GameObject h = hard.gameObject;
            // Unlike Buttons, these three are stored in fields, and Next starts hidden.
            hard.m_buttons = Child(h, "Buttons");
            hard.m_restartButton = Part(hard.m_buttons, "RestartButton", "Restart");
            hard.m_shareButton = Part(hard.m_buttons, "ShareButton", "Share");
            hard.m_nextLevelButton = Part(hard.m_buttons, "NextLevelButton", "Next", false);
            hard.m_skullAnim = h.AddComponent<Animation>();
            hard.m_hardContent = Part(h, "HardContent", "Hard", false);
            hard.m_veryHardContent = Part(h, "VeryHardContent", "Very hard", false);
            hard.m_insaneContent = Part(h, "InsaneContent", "Insane", false);
            hard.m_completedColor = Color.white;
            screens.m_levelHardGameOver = hard;
            return hard;
        }

        static T Screen<T>(GameObject parent) where T : MonoBehaviour
        {
            // Named after the script type, for example "GameOverLevelScreen".
            T screen = Add<T>(parent, typeof(T).Name);
            // Stays inactive even after End wakes the canvas root.
            screen.gameObject.SetActive(false);
            return screen;
        }

        static GameObject Buttons(GameObject screen)
        {
            GameObject buttons = Child(screen, "Buttons");
            // The three buttons are reached only through the returned parent.
            Part(buttons, "RestartButton", "Restart");
            Part(buttons, "NextLevelButton", "Next");
            Part(buttons, "ShareButton", "Share");
            return buttons;
        }

        static LevelStar Star(GameObject screen, int index)
        {
            LevelStar star = Add<LevelStar>(screen, "Star" + index);
            star.m_starIndex = index;
            // The limit text starts empty; the won-star mark "*" starts hidden.
            star.m_scoreText = Text(star.gameObject, "StarLimit" + index, "");
            star.m_star = Part(star.gameObject, "StarWon" + index, "*", false);
            return star;
        }

        static SettingsPage Settings(GameObject canvas)
        {
            SettingsPage settings = Page<SettingsPage>(canvas, "Settings");
            settings.gameObject.AddComponent<AutoChangeCultureInfo>();
            GameObject c = settings.m_content;
            settings.m_buttonsContent = Child(c, "Buttons");
            settings.m_defaultContentAndroid = Part(settings.m_buttonsContent, "AndroidButtons", "Restore purchases");
            // Android restore content shows by default, while the iOS content starts hidden.
            settings.m_defaultContentIOS = Part(settings.m_buttonsContent, "IOSButtons", "Restore purchases", false);
            // The language page starts hidden, so its buttons are inactive in the hierarchy until
            // it is shown.
            settings.m_languagePage = Child(c, "LanguagePage", 0, 0, false);
            // Each language gets one button with both ButtonChangeLanguage and SetLanguage set to
            // the same name.
            foreach (string language in new[] { "English", "Spanish" })
            {
                GameObject button = Part(settings.m_languagePage, "Button" + language, language);
                button.AddComponent<ButtonChangeLanguage>().m_language = language;
                button.AddComponent<SetLanguage>()._Language = language;
            }
            settings.m_restoreContent = Part(c, "Restoring", "Restoring...", false);
            settings.m_restoredContent = Part(c, "Restored", "Purchases restored", false);
            settings.m_restoreFailedContent = Part(c, "RestoreFailed", "Restore failed", false);
            return settings;
        }

        static LevelSelection LevelSelection(GameObject canvas)
        {
            LevelSelection selection = Add<LevelSelection>(canvas, "LevelSelection");
            GameObject list = Child(selection.gameObject, "LevelContent", 0, 0, false);
            selection.m_levelContent = list;
            selection.m_pointsText = Text(list, "Trophies", "");
            selection.m_starsText = Text(list, "Stars", "");
            selection.m_skullsText = Text(list, "Skulls", "");
            selection.m_scrollRect = Add<ScrollRect>(list, "Scroll");
            // Twelve buttons, one per level Scenes.Register adds; m_scene holds the matching name,
            // "Level001" for level 1.
            for (int level = 1; level <= 12; level++)
            {
                // Two-digit names, LevelButton01 to LevelButton12, keep each child distinct for
                // Commands.Click, which sends to the first active match.
                LevelButton button = Add<LevelButton>(selection.m_scrollRect.gameObject, "LevelButton" + level.ToString("00"));
                GameObject b = button.gameObject;
                button.m_topic = Text(b, "LevelName" + level.ToString("00"), "");
                button.m_topic.gameObject.AddComponent<Localize>();
                button.m_levelDef = (LevelDef)(level - 1);
                button.m_scene = LevelName(level);
                // Only level 1 is unlocked from the start; each later level requires a count of
                // level - 1, so level 5 requires 4.
                button.m_unlockedFromStart = level == 1;
                button.m_levelIndexInList = level - 1;
                // The lock type cycles through enum values 2, 1, 0: level 1 gives 2, level 2 gives
                // 4 % 3 = 1, level 3 gives 0, and level 4 gives 2 again.
                button.m_unlockRequirement = new LevelUnlockRequirement { Type = (LevelUnlockRequirement.LockType)(level * 2 % 3), RequiredCount = level - 1 };
                button.m_contentUnlocked = Child(b, "Unlocked" + level.ToString("00"));
                // The locked content shows at start, carrying the requirement count text.
                button.m_contentLocked = Part(b, "Locked" + level.ToString("00"), "Locked");
                button.m_requirementCountText = Text(button.m_contentLocked, "Requirement" + level.ToString("00"), "");
                // Three star and three skull slots per button, named Star1 to Star3 and Skull1 to
                // Skull3.
                button.m_stars = Slots(b, "Star");
                button.m_skulls = Slots(b, "Skull");
                button.m_infiniteScoreText = Text(b, "Best" + level.ToString("00"), "0");
                button.m_infiniteIconActiveColor = Color.white;
                button.m_starsDescription = Hint(b, "StarsHint", "Play to win stars");
                button.m_hardDescription = Hint(b, "HardHint", "Win a star first");
                button.m_infiniteDescription = Hint(b, "InfiniteHint", "Win a star first");
            }
            // The unlock popup sits inactive under the selection, with only its default content
            // visible inside.
            UnlockLevelPopup popup = Screen<UnlockLevelPopup>(selection.gameObject);
            popup.m_content = Part(popup.gameObject, "UnlockLevelPopupContent", "Unlock this level");
            popup.m_priceText = Text(popup.m_content, "Price", "");
            popup.m_defaultContent = Part(popup.m_content, "Default", "Watch a video or buy");
            popup.m_purchasingContent = Part(popup.m_content, "Purchasing", "Purchasing...", false);
            popup.m_purchasedContent = Part(popup.m_content, "Purchased", "Thank you!", false);
            popup.m_purchaseFailedContent = Part(popup.m_content, "PurchaseFailed", "Purchase failed", false);
            popup.m_adFailedContent = Part(popup.m_content, "AdFailed", "The video failed", false);
            selection.m_unlockLevelPopup = popup;
            return selection;
        }

        static UILevelStar[] Slots(GameObject button, string name)
        {
            // Each slot shows its Empty child and keeps Full hidden.
            UILevelStar[] slots = new UILevelStar[3];
            for (int i = 0; i < 3; i++)
            {
                slots[i] = Add<UILevelStar>(button, name + (i + 1));
                slots[i].m_emptyStar = Child(slots[i].gameObject, "Empty");
                slots[i].m_star = Child(slots[i].gameObject, "Full", 0, 0, false);
            }
            return slots;
        }

        static Animation Hint(GameObject button, string name, string text)
        {
            // Hidden until shown, with an Animation on the hint object itself.
            return Part(button, name, text, false).AddComponent<Animation>();
        }

        // The shop. Its item buttons sit outside the page's content so that they are found when the
        // page starts.
        static CustomizationPage Shop(GameObject canvas)
        {
            CustomizationPage shop = Page<CustomizationPage>(canvas, "Shop");
            GameObject c = shop.m_content;
            shop.m_hatCategoryButton = Add<CategoryButton>(c, "HatsButton");
            shop.m_trailsCategoryButton = Add<CategoryButton>(c, "TrailsButton");
            shop.m_hatsParent = Child(c, "Hats");
            shop.m_trailsParent = Child(c, "Trails");
            shop.m_hatsScrollList = Add<ScrollRect>(shop.m_hatsParent, "HatsScroll");
            shop.m_trailsScrollList = Add<ScrollRect>(shop.m_trailsParent, "TrailsScroll");
            // Lists is a direct child of the shop object, so HatsContent and TrailsContent stay
            // active while the shop content is hidden.
            GameObject lists = Child(shop.gameObject, "Lists");
            shop.m_hatsContent = Child(lists, "HatsContent");
            shop.m_trailsContent = Child(lists, "TrailsContent");
            // Button templates are made with a RectTransform and parked under the hidden template
            // holder.
            shop.m_hatButtonPrefab = Template("HatButton", typeof(RectTransform));
            shop.m_hatButtonPrefab.AddComponent<CustomizationItemButton>();
            shop.m_trailButtonPrefab = Template("TrailButton", typeof(RectTransform));
            shop.m_trailButtonPrefab.AddComponent<CustomizationItemButton>();
            shop.m_itemPriceTexts = new[] { Text(c, "ItemPrice", "") };
            shop.m_videoRewardText = Text(c, "VideoReward", "");
            shop.m_buttonContainer = Child(c, "ShopButtons");
            shop.m_getItemButtonEnabled = Part(shop.m_buttonContainer, "GetItemButton", "Get an item");
            // Both get-item buttons and the video button start visible under ShopButtons.
            shop.m_getItemButtonDisabled = Part(shop.m_buttonContainer, "GetItemButtonDisabled", "Get an item (too few coins)");
            shop.m_videoButton = Part(shop.m_buttonContainer, "VideoButton", "Watch a video");
            shop.m_noMoreItemsContent = Part(c, "NoMoreItems", "You have every item", false);

            // The gift page goes on the canvas itself rather than under the shop, and this method
            // does not return it.
            ReceiveItemPage gift = Page<ReceiveItemPage>(canvas, "A gift for you");
            GameObject g = gift.m_content;
            gift.m_smoke = Add<ParticleSystem>(g, "Smoke");
            gift.m_smoke.gameObject.AddComponent<Animation>();
            gift.m_smoke2 = Add<ParticleSystem>(g, "Smoke2");
            gift.m_smoke2.gameObject.AddComponent<Animation>();
            gift.m_wizardAnim = Add<Animation>(g, "Wizard");
            gift.m_takeButton = Part(g, "TakeButton", "Take it");
            gift.m_presentParent = Child(g, "Present");
            // The hat and trail presents each carry a text and an Image child.
            gift.m_hatParent = Part(gift.m_presentParent, "NewHat", "A new hat!");
            gift.m_trailParent = Part(gift.m_presentParent, "NewTrail", "A new trail!");
            gift.m_hatImage = Add<Image>(gift.m_hatParent, "HatImage");
            gift.m_trailImage = Add<Image>(gift.m_trailParent, "TrailImage");
            return shop;
        }

        static ALVORIAGamePortalInitializer Portal(GameObject canvas)
        {
            ALVORIAGamePortalInitializer portal = Page<ALVORIAGamePortalInitializer>(canvas, "More games");
            // PORTAL_URL overrides m_portalUrl only when set and non-empty; otherwise the field
            // keeps the value it already had.
            string url = Environment.GetEnvironmentVariable("PORTAL_URL");
            if (!string.IsNullOrEmpty(url))
                portal.m_portalUrl = url;
            portal.m_currentGameName = "Tap Runner";
            portal.m_wifiSign = Part(portal.m_content, "WifiSign", "No connection", false);
            portal.m_loading = Part(portal.m_content, "Loading", "Loading...", false);
            portal.m_contentParent = Child(portal.m_content, "Items").transform;
            // The item template holds the button template, and the portal holds the item template;
            // both live under the template holder.
            ALVORIAGamePortalItem item = Template("PortalItem").AddComponent<ALVORIAGamePortalItem>();
            item.m_description = Text(item.gameObject, "Description", "");
            ALVORIAGamePortalButton button = Template("PortalButton").AddComponent<ALVORIAGamePortalButton>();
            button.m_text = Text(button.gameObject, "Text", "");
            item.m_buttonPrefab = button.gameObject;
            portal.m_itemPrefab = item.gameObject;
            return portal;
        }

        static void Tutorial(GameObject canvas)
        {
            TutorialScreen screen = Add<TutorialScreen>(canvas, "TutorialScreen");
            // Three hidden panels, each given an Animation and a TutorialTimer by TutorialPanel.
            screen.m_tapAnywhereContent = TutorialPanel(screen.gameObject, "TapAnywhere", "Tap anywhere to jump");
            screen.m_centerTut = TutorialPanel(screen.gameObject, "HitCenter", "Tap when you reach the centre");
            screen.m_tutorialOver = TutorialPanel(screen.gameObject, "TutorialOver", "Well done! Tap to play");
            Add<TutorialGameOverScreen>(canvas, "TutorialGameOverScreen");
            FadeIn fade = Add<FadeIn>(canvas, "FadeIn");
            fade.gameObject.AddComponent<Image>();
            // The fade object is made inactive after its Image is added; TutorialLogic holds it
            // through m_fadeIn.
            fade.gameObject.SetActive(false);
            Add<TutorialLogic>(canvas, "TutorialLogic").m_fadeIn = fade;
        }

        static GameObject TutorialPanel(GameObject screen, string name, string text)
        {
            GameObject panel = Part(screen, name, text, false);
            panel.AddComponent<Animation>();
            panel.AddComponent<TutorialTimer>();
            return panel;
        }

        // A page or dialog named after its script, with its m_content hidden until opened.
        static T Page<T>(GameObject canvas, string title) where T : MonoBehaviour
        {
            // Named after the script type: PausePage gets a hidden PausePageContent whose Text is
            // the title.
            T page = Add<T>(canvas, typeof(T).Name);
            GameObject content = Part(page.gameObject, typeof(T).Name + "Content", title, false);
            // T must declare a public instance field named m_content; GetField finds no other, and
            // a null FieldInfo would throw here.
            typeof(T).GetField("m_content").SetValue(page, content);
            return page;
        }

        // A UI object, showing a text when given one.
        static GameObject Part(GameObject parent, string name, string text, bool active = true)
        {
            GameObject part = Child(parent, name, 0, 0, active);
            // A null text leaves the part without a Text, while an empty string still adds one.
            if (text != null)
                part.AddComponent<Text>().text = text;
            return part;
        }

        static Text Text(GameObject parent, string name, string text)
        {
            // Every caller passes a non-null string, so Part has added the Text this returns.
            return Part(parent, name, text).GetComponent<Text>();
        }
    }
}
