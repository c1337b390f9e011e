/*
 * Drives whole-game scenarios through the GameTest base. Each test starts or loads a scene, then
 * feeds taps, button clicks, key presses and timed waits through Commands and Engine. It then
 * checks scene objects, PlayerPrefs and SaveData, the Log text and the Commands.Show dump.
 * Assertions depend on the exact order and length of waits, because the game advances only while
 * Commands.Wait or Engine.RunFrame runs. The portal test serves its data from a local HttpListener
 * on a background task and reaches the game through the PORTAL_URL environment variable, cleared
 * again in a finally block. AssertTinted is reused before and after a palette switch.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests : GameTest
{
    [Fact]
    public void LoadingScreenFadesInBuildsTheSceneFadesOutAndRemovesItself()
    {
        SceneHandler.LoadSceneWithLoadingScreen("Level002");
        Image image = Object.FindObjectOfType<LoadingScreen>().m_image;
        // Sampling alpha 0.1 s apart checks a gradual fade-in rather than an instant jump. For
        // example, 0.3 then 0.6 passes, while 0.55 then 0.6 fails because the gap is under 0.1.
        Commands.Wait(0.1f);
        float early = image.color.a;
        Commands.Wait(0.1f);
        Assert.InRange(early, 0.1f, image.color.a - 0.1f);
        // Time.frameCount is the total frame count, so 60 is an absolute cap. If the scene never
        // becomes active, the loop still ends and the next assertions fail instead of hanging.
        while (ActiveScene != "Level002" && Time.frameCount < 60)
            Engine.RunFrame();
        // The overlay must be fully opaque once the new scene is active, so the scene is built
        // while fully covered.
        Assert.Equal(1f, image.color.a);
        Assert.Contains("Scene Level002", Log);
        Commands.Wait(0.2f);
        // The first 0.2 s after loading must leave a partial fade-out; the next 0.2 s must end
        // with the LoadingScreen object destroyed.
        Assert.InRange(image.color.a, 0.1f, 0.9f);
        Commands.Wait(0.2f);
        Assert.Null(Object.FindObjectOfType<LoadingScreen>());
    }

    [Fact]
    public void ShareAfterGameOverWritesAScreenSizedPngAndSendsTheModeText()
    {
        StartIn("Level001");
        Commands.Tap();
        // One tap followed by four seconds without taps is expected to end the run, which Share
        // needs.
        Commands.Wait(4);
        Assert.Equal(GameState.GameOver, GameManager.Instance.State);
        Commands.Click("IngameUIManager", "Share");
        // Single() fails if sharing wrote no matching screenshot or more than one.
        byte[] png = File.ReadAllBytes(Directory.GetFiles(Application.persistentDataPath, "*-screenshot.png").Single());
        Assert.Equal("\x89PNG", new string(png.Take(4).Select(b => (char)b).ToArray()));
        // In a PNG, the 8-byte signature is followed by the IHDR chunk length and type. This puts
        // the big-endian width at offset 16 and the height at 20, so 1280x720 ties the image to
        // the screen size.
        Assert.Equal(1280, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
        Assert.Equal(720, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
        // The shared text is checked only through a fragment that appears in Log.
        Assert.Contains("everrr!)", Log);
    }

    [Fact]
    public void PortalListsTheOtherGamesWithPicturesAndLinksAndShowsTheWifiSignOffline()
    {
        // Binding to port 0 lets the OS pick a free port. The probe stops straight away so
        // HttpListener can claim that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        // Doubled braces are literal JSON braces under string.Format. {0} fills the name, image
        // file and description, and {1} fills the button list.
        string item = "{{\"name\":\"{0}\",\"imageURL\":\"" + url + "{0}.png\",\"description\":\"About {0}\",\"showOnAndroid\":\"true\",\"showOnIOS\":\"true\",\"buttons\":[{1}]}}";
        string link = "{{\"text\":\"{0}\",\"url\":\"https://{0}\",\"urlAndroid\":\"market://{0}\"}}";
        // Three items are served: one with a "Self" button, A with one button and B with two.
        // Later checks expect only A and B to be listed.
        string json = "{\"portalItems\":[" + string.Join(",", string.Format(item, "Tap Runner", string.Format(link, "Self")),
            string.Format(item, "A", string.Format(link, "GetA")), string.Format(item, "B", string.Format(link, "GetB") + "," + string.Format(link, "SiteB"))) + "]}";
        // The list JSON and two PNGs of 3x2 and 4x5 pixels are served. The picture sizes are later
        // read back from the sprite rects to prove the bytes came from this server.
        var files = new Dictionary<string, byte[]>
        {
            ["/list"] = System.Text.Encoding.UTF8.GetBytes(json), ["/A.png"] = new Texture2D(3, 2).EncodeToPNG(), ["/B.png"] = new Texture2D(4, 5).EncodeToPNG()
        };
        int requests = 0;
        HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        Task.Run(() =>
        {
            // The server task counts each request it answers, up to ten, and the test reads the
            // count to check how many requests the portal made.
            while (requests < 10)
            {
                HttpListenerContext c = server.GetContext();
                requests++;
                byte[] body = files.GetValueOrDefault(c.Request.Url.AbsolutePath, new byte[0]);
                // Any path not in files gets an empty body, and the empty body is what selects the
                // 404 status.
                c.Response.StatusCode = body.Length > 0 ? 200 : 404;
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }
        });
        Environment.SetEnvironmentVariable("PORTAL_URL", url + "list");
        try
        {
            StartIn("Level001");
            Commands.Click("IngameUIManager", "OpenALVORIA");
            // Closing the portal must replay the main buttons' appear clip, checked 0.2 s later.
            Commands.Click("IngameUIManager", "CloseALVORIA");
            Commands.Wait(0.2f);
            MainScreen main = Object.FindObjectOfType<MainScreen>();
            Assert.True(main.m_mainButtons.IsPlaying(main.m_mainButtonsAppearClip.name));
            Commands.Click("IngameUIManager", "OpenALVORIA");
            Commands.Wait(0.2f);
            ALVORIAGamePortalItem[] items = Object.FindObjectsOfType<ALVORIAGamePortalItem>();
            // Only A and B are listed, in that order; the first served item gets no entry.
            Assert.Equal(new[] { "About A", "About B" }, items.Select(i => i.m_description.text));
            // Widths and heights are flattened per item in order: A is 3x2, B is 4x5.
            Assert.Equal(new[] { 3f, 2f, 4f, 5f }, items.SelectMany(i => new[] { i.m_imagePlaceHolder.sprite.rect.width, i.m_imagePlaceHolder.sprite.rect.height }));
            Assert.Equal(new[] { "GetA", "GetB", "SiteB" }, items.SelectMany(i => i.GetComponentsInChildren<ALVORIAGamePortalButton>()).Select(b => b.m_text.text));
            // The count of four covers every request made so far, including the list fetch and the
            // picture downloads.
            Assert.Equal(4, requests);
            // Pressing the first portal button logs its urlAndroid value, not its url.
            Commands.Click("PortalButton(Clone)", "OnClick");
            Assert.Contains("Application.OpenURL market://GetA", Log);

            // The server is stopped before the restart, so reopening the portal must show the
            // no-connection sign.
            server.Stop();
            Commands.Key(KeyCode.R);
            Commands.Wait(1);
            Commands.Click("IngameUIManager", "OpenALVORIA");
            Commands.Wait(0.2f);
            Assert.Contains("WifiSign: No connection", Commands.Show());
        }
        finally
        {
            // The variable and listener are reset even on failure so later tests don't reach a
            // dead server.
            Environment.SetEnvironmentVariable("PORTAL_URL", null);
            server.Close();
        }
    }

    [Fact]
    public void PaletteTintsSpritesTextsAndSkyAndPFollowsANewPick()
    {
        StartIn("Level001");
        PaletteController controller = PaletteController.Instance;
        AssertTinted(controller.m_currentPalette);
        controller.m_forceUsePalette = true;
        // With three palettes, % 3 wraps the last index back to 0, for example 2 gives 0. The
        // forced pick then differs from the current one.
        controller.m_forcedPaletteIndex = (Array.IndexOf(controller.m_palettes, controller.m_currentPalette) + 1) % 3;
        // P re-picks a palette, which with m_forceUsePalette set must take the forced index.
        Commands.Key(KeyCode.P);
        Assert.Same(controller.m_palettes[controller.m_forcedPaletteIndex], controller.m_currentPalette);
        AssertTinted(controller.m_currentPalette);
    }

    /// <summary>
    /// Checks every palette-driven target: parent sprites, single tinted components, the camera
    /// sky, score text, collectibles and the hero's particles.
    /// </summary>
    static void AssertTinted(Palette p)
    {
        PaletteController c = PaletteController.Instance;
        var expected = new[] { (c.m_groundParent, p.GroundColor, 1), (c.m_parallax1Parent, p.Parallax1Color, 3), (c.m_parallax2Parent, p.Parallax2Color, 3),
            (c.m_parallax3Parent, p.Parallax3Color, 3), (c.m_sunParent, p.SunColor, 1) };
        // Comparing against Repeat(color, count) checks both the number of SpriteRenderers under
        // each parent and that all share the colour. For example, each parallax parent needs
        // exactly three.
        foreach (var (parent, color, count) in expected)
            Assert.Equal(Enumerable.Repeat(color, count), parent.GetComponentsInChildren<SpriteRenderer>().Select(r => r.color));
        Assert.Equal(p.GroundColor, Object.FindObjectOfType<SpriteColorFromPalette>().GetComponent<SpriteRenderer>().color);
        Assert.Equal(p.GroundColor, Object.FindObjectOfType<ImageColorFromPalette>().GetComponent<Image>().color);
        Assert.Equal(p.GroundColor, Character.Instance.m_spritesToColor[0].color);
        Assert.Equal(p.SkyColor, Camera.main.backgroundColor);
        Assert.Equal(p.TextColor, Object.FindObjectOfType<MainScreen>().m_scoreText.color);
        Assert.All(Object.FindObjectsOfType<LevelCollectible>(), l => Assert.Equal(p.CollectibleOKColor, l.m_bgOK.color));
        Assert.Equal(p.GroundColor, Character.Instance.GetComponentInChildren<ParticleSystem>().main.startColor.color);
    }

    [Fact]
    public void ObstaclesReactOnceToTheHeroOnlyAndOptionalOnesComeAndGo()
    {
        StartIn("Level001");
        // The LevelEndNode collider stands in for any non-hero collider.
        Collider hero = Character.Instance.GetComponent<Collider>(), other = Object.FindObjectOfType<LevelEndNode>().GetComponent<Collider>();
        BreakableObstacle breakable = Object.FindObjectOfType<BreakableObstacle>();
        GenericObstacle generic = Object.FindObjectOfType<GenericObstacle>();
        EnemyCharacter enemy = Object.FindObjectOfType<EnemyCharacter>();
        Animation heroAnim = Character.Instance.GetComponentInChildren<Animation>();
        AudioSource sfx2 = AudioManager.Instance.m_sfxSource2;
        // Setting this pitch to 0.5 makes sfx2 reaching 0.5 show that this component played.
        Object.FindObjectOfType<PlayAudioOnCollision>().m_pitch = 0.5f;
        // The fields are: buildings broken, enemies killed, breakable visuals shown, first generic
        // rigidbody kinematic, enemy collider on, sfx2 pitch at 0.5, and flip clip playing.
        Func<string> state = () => string.Join(",", PlayerPrefs.GetInt("BuildingsBroken"), PlayerPrefs.GetInt("EnemiesKilled"), breakable.m_visualsToHide[0].activeSelf,
            generic.m_rigidbodies[0].isKinematic, enemy.m_collider.enabled, sfx2.pitch == 0.5f, heroAnim.IsPlaying("m_clipFlip"));
        Action<Collider> touchAll = c =>
        {
            // SendMessage calls OnTriggerEnter directly, without physics contacts.
            foreach (MonoBehaviour m in new MonoBehaviour[] { breakable, generic, enemy, Object.FindObjectOfType<PlayAudioOnCollision>(), Object.FindObjectOfType<AutoCollectible>() })
                m.SendMessage("OnTriggerEnter", c);
        };
        touchAll(other);
        // A non-hero collider must change none of the seven values.
        Assert.Equal("0,0,True,True,True,False,False", state());

        Commands.Tap();
        TapMarkers(StarsMarkerFrames.Take(4).ToArray());
        // Tapping the first four star markers and running to x 61.5 carries the hero through the
        // obstacles, which must each react once.
        while (Character.Instance.transform.position.x < 61.5f)
            Engine.RunFrame();
        Assert.Equal("1,1,False,False,False,True,True", state());
        // Stopping the animation and resetting the pitch lets a second hero touch show whether any
        // handler fires again.
        heroAnim.Stop();
        sfx2.pitch = 1;
        touchAll(hero);
        // Counters stay at 1 and nothing replays, so each obstacle reacts only once.
        Assert.Equal("1,1,False,False,False,False,False", state());

        // Passing true includes inactive children; Single requires exactly one optional obstacle.
        Obstacle optional = Object.FindObjectOfType<LevelEndNode>().transform.parent.GetComponentsInChildren<Obstacle>(true).Single(o => o.m_optional);
        optional.gameObject.SetActive(true);
        // Forty copies make it very likely that, after one frame, some copies are active and some
        // are not.
        Obstacle[] copies = Enumerable.Range(0, 40).Select(i => Object.Instantiate(optional)).ToArray();
        Engine.RunFrame();
        Assert.Contains(copies, o => o.gameObject.activeSelf);
        Assert.Contains(copies, o => !o.gameObject.activeSelf);
        // The non-optional breakable obstacle stays active.
        Assert.True(breakable.gameObject.activeSelf);
    }

    [Fact]
    public void MuteSilencesEverySourceAndHoldsAfterARestartWhileHardModePlaysTheHardMusic()
    {
        StartIn("Level001", SaveData.SavedLevelData.Mode.Hard);
        AudioManager before = AudioManager.Instance;
        // Muting happens before the restart, so the flag must survive the scene reload.
        AudioManager.SetAudioMuted(true);
        Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.True(s.mute));
        Commands.Key(KeyCode.R);
        Commands.Wait(1);
        // Unity's overloaded == reports a destroyed object as null. Assert.Null would miss this
        // because the C# reference is still set.
        Assert.True(before == null);
        AudioSource music = AudioManager.Instance.m_musicSource;
        // Requiring more than three sources keeps the following All check from passing on an empty
        // set.
        Assert.True(Object.FindObjectsOfType<AudioSource>().Length > 3);
        Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.True(s.mute));
        Assert.Same(AudioManager.Instance.m_hardMusic, music.clip);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void CameraFollowsAndSettlesAfterAShakeLayersWrapAndSpentObjectsAreRemoved()
    {
        StartIn("Level001");
        Transform hero = Character.Instance.transform, rig = CameraFollow.Instance.transform, camera = Camera.main.transform;
        Transform layer = PaletteController.Instance.m_parallax1Parent;
        // X positions are captured before the run so the wrap distance can be measured afterwards.
        float[] layerX = layer.GetComponentsInChildren<SpriteRenderer>().Select(r => r.transform.position.x).ToArray();
        Rigidbody piece = Object.FindObjectOfType<GenericObstacle>().m_rigidbodies[0];
        Commands.Tap();
        TapMarkers(new[] { 113, 250 });
        // The rig must lead the hero by 1 to 3.5 units.
        Assert.InRange(rig.position.x - hero.position.x, 1, 3.5f);
        // A nonzero local camera offset means a shake is in progress after the hit.
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        Assert.NotNull(Object.FindObjectsOfType<DestroyParticleAfterFinish>().SingleOrDefault(p => p.name == "HitParticle(Clone)"));
        // After eight seconds the shake must have settled, the hit particle must be gone and the
        // obstacle piece destroyed.
        Commands.Wait(8);
        Assert.Equal(Vector3.zero, camera.localPosition);
        Assert.DoesNotContain(Object.FindObjectsOfType<DestroyParticleAfterFinish>(), p => p.name == "HitParticle(Clone)");
        Assert.True(piece == null);
        float[] wrapped = layer.GetComponentsInChildren<SpriteRenderer>().Select(r => r.transform.position.x).ToArray();
        // At least one sprite must have moved forward by three steps of 19.98, within 0.01.
        Assert.Contains(wrapped.Zip(layerX, (a, b) => a - b), d => Math.Abs(d - 3 * 19.98f) < 0.01f);
    }

    [Fact]
    public void ShortcutKeysAddCoinsCompleteTheLevelAndClearTheSaves()
    {
        StartIn("Level001");
        int coins = ResourceManager.GetCurrentMoneyAmount();
        Commands.Key(KeyCode.M);
        Assert.Equal(coins + 100, ResourceManager.GetCurrentMoneyAmount());
        Commands.Tap();
        // The tap at frame 113 earns the single star that C, which ends the level with the hero
        // alive, must save.
        TapMarkers(new[] { 113 });
        Commands.Key(KeyCode.C);
        Assert.Equal(GameState.GameOver, GameManager.Instance.State);
        Assert.True(Character.Instance.IsAlive);
        Assert.Equal(1, SaveData.GetLevelData("Level001").StarsCount);
        Commands.Wait(2);
        Assert.Contains("StarWon1: *", Commands.Show());
        // D must clear both the stars and the tutorial flag.
        Commands.Key(KeyCode.D);
        Assert.Equal(0, SaveData.GetLevelData("Level001").StarsCount);
        Assert.False(SaveData.HasPlayedTutorial());
    }

    [Fact]
    public void LevelMarkersJudgePerfectOkFailedAndTooLate()
    {
        StartIn("Level001");
        Commands.Tap();
        int done = 0;
        // Waits from the frame after the previous tap up to frame f. For example, starting with
        // done at 0, f = 83 waits 83 frames and sets done to 84; then f = 113 waits 29 frames.
        Func<int, string> tapAt = f =>
        {
            Commands.Wait((f - done) * Engine.FrameTime);
            Commands.Tap();
            done = f + 1;
            return GameManager.Instance.Score + " " + GameManager.Instance.State;
        };
        // Score steps are 0, +2 and +1, and the tap at frame 372 is judged failed and ends the
        // run.
        Assert.Equal("0 GameOn", tapAt(83));
        Assert.Equal("2 GameOn", tapAt(113));
        Assert.Equal("3 GameOn", tapAt(242));
        Assert.Equal("3 GameOver", tapAt(372));
        Assert.Contains("Failed: Failed!", Commands.Show());

        Commands.Key(KeyCode.R);
        Commands.Wait(1);
        // With no tap in three seconds after the start tap, the next marker is missed as too late.
        Commands.Tap();
        Commands.Wait(3);
        Assert.Equal(GameState.GameOver, GameManager.Instance.State);
        Assert.Contains("TooLate: Too late!", Commands.Show());
    }

    [Fact]
    public void EndlessMarkersJudgeByDistanceWithTheCentreItselfPerfect()
    {
        StartIn("Level001Endless", SaveData.SavedLevelData.Mode.Infinite);
        Commands.Tap();
        Commands.Wait(2.1f);
        Rigidbody body = Character.Instance.GetComponent<Rigidbody>();
        // A kinematic body stays where the test places it, so the hero's position alone decides
        // each judgement.
        body.isKinematic = true;
        Func<float, string> tapAt = x =>
        {
            body.transform.position = new Vector3(x, 0.05f, 0);
            Commands.Tap();
            return GameManager.Instance.Score + " " + GameManager.Instance.State;
        };
        // A tap at x 13 adds 2. A tap 0.8 before 27 adds 1. A tap 1.4 before 41 ends the run as
        // too soon.
        Assert.Equal("2 GameOn", tapAt(13));
        Assert.Equal("3 GameOn", tapAt(27 - 0.8f));
        Assert.Equal("3 GameOver", tapAt(41 - 1.4f));
        Assert.Contains("TooSoon: Too soon!", Commands.Show());

        Commands.Key(KeyCode.R);
        Commands.Wait(1);
        Commands.Tap();
        Character.Instance.GetComponent<Rigidbody>().isKinematic = true;
        // Standing 1.2 past 13 without tapping must end the run as too late after a single frame.
        Character.Instance.transform.position = new Vector3(13 + 1.2f, 0.05f, 0);
        Engine.RunFrame();
        Assert.Equal(GameState.GameOver, GameManager.Instance.State);
        Assert.Contains("TooLate: Too late!", Commands.Show());
    }

    [Fact]
    public void FailVerdictLeftShowingIsClearedWhenTheNextRunStarts()
    {
        // The handler forces the fail verdict on during loading. It is detached in finally so only
        // this start is affected, and starting the run must hide the verdict again.
        Action<Scene, LoadSceneMode> leftShowing = (s, m) => Object.FindObjectOfType<PerformanceIndicator>().m_failContent.SetActive(true);
        SceneManager.sceneLoaded += leftShowing;
        try
        {
            StartIn("Level001");
        }
        finally
        {
            SceneManager.sceneLoaded -= leftShowing;
        }
        Assert.DoesNotContain("Failed!", Commands.Show());
    }

    [Fact]
    public void KeepPositionFollowsTheTargetOnXFromWhereItStands()
    {
        Transform target = new GameObject("Target").transform, follower = new GameObject("Follower").transform;
        target.position = new Vector3(5, 0, 0);
        follower.position = new Vector3(8, 3, 1);
        follower.gameObject.AddComponent<KeepPosition>().m_target = target;
        Engine.RunFrame();
        Assert.Equal(new Vector3(8, 3, 1), follower.position);
        target.position = new Vector3(7, 2, 0);
        Engine.RunFrame();
        // The follower keeps its 3-unit X offset from the target (8 against 5), so moving the
        // target to 7 moves the follower to 10. The follower's Y and Z stay put even though the
        // target's Y changed.
        Assert.Equal(new Vector3(10, 3, 1), follower.position);
    }
}
