// The game's scenes, built in code out of the project's components: boot, tutorial, levels and endless levels.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Builds every scene of the game in code from the project's components. Register keeps a
    /// loading screen across loads and registers the tutorial and twelve levels, each also as an
    /// endless variant, with the scene manager; BuildBoot makes the boot scene at once. Each scene
    /// build runs between Begin and End: Root records inactive top-level objects, Template parks
    /// objects under a hidden holder, and End fills every unset field through Placeholders before
    /// waking the roots. Common creates the particle templates that the track builders later hand
    /// to markers, obstacles and enemies, so it runs first in every level and tutorial build.
    /// </summary>
    public static class Scenes
    {
        // A level's track: its markers (LevelCollectible), the jump they give and the end node.
        public static readonly float[] LevelMarkers = { 10, 24, 38, 52, 72 };
        /// <summary>
        /// Track x of the level end node; every marker and obstacle lies before it.
        /// </summary>
        public const float LevelEnd = 82;
        /// <summary>
        /// Force handed to every marker; the AutoCollectible uses its own (6, 5, 0).
        /// </summary>
        public static readonly Vector3 Jump = new Vector3(6, 7, 0);
        // The tutorial's markers (Collectible) and its prompts (TutorialCollectible).
        public static readonly float[] TutorialMarkers = { 14, 28 };
        /// <summary>
        /// Track x of the first tutorial prompt, ahead of the first marker at 14.
        /// </summary>
        public const float TutorialTapAnywhere = 4;
        // An endless section's width; its Collectible sits at its centre.
        public const float SectionRadius = 7;

        /// <summary>
        /// Top-level objects of the scene being built; Begin clears the list and End fills and
        /// activates each entry.
        /// </summary>
        static List<GameObject> s_roots = new List<GameObject>();
        /// <summary>
        /// Holder of the current scene's templates, and particle templates shared by markers,
        /// obstacles and enemies; Common sets the particles before any track is built.
        /// </summary>
        static GameObject s_templates, s_hit, s_okParticle, s_perfectParticle;

        public static string LevelName(int level)
        {
            // Three-digit zero padding: level 7 gives "Level007", the name Register gives the
            // scene and LevelButton.m_scene holds.
            return "Level" + level.ToString("000");
        }

        // Makes the loading screen template and every scene known to the engine.
        public static void Register()
        {
            GameObject holder = new GameObject("Resources");
            // Inactive and kept across scene loads, so the loading screen under it stays asleep
            // while it sits there.
            holder.SetActive(false);
            Object.DontDestroyOnLoad(holder);
            GameObject loading = Child(holder, "LoadingScreen");
            loading.AddComponent<LoadingScreen>().m_fadeTime = 0.3f;
            // Filled directly, since no Begin and End pair runs here.
            Placeholders.Fill(holder);
            Resources.Add("LoadingScreen", loading);
            Add("Tutorial", BuildTutorial);
            // Twelve levels, matching the twelve buttons Ui.LevelSelection makes, each registered
            // twice: level 3 becomes "Level003" and "Level003Endless".
            for (int i = 1; i <= 12; i++)
            {
                // Copied per pass so each lambda keeps its own level; the shared loop variable
                // would read 13 in every one once the loop ends.
                int level = i;
                Add(LevelName(level), () => BuildLevel(level, false));
                Add(LevelName(level) + "Endless", () => BuildLevel(level, true));
            }
        }

        static void Add(string name, Action build)
        {
            // The lambda runs when the scene manager loads this name; it prints the scene name and
            // wraps the build in Begin and End.
            SceneManager.AddScene(name, () =>
            {
                Console.WriteLine("Scene " + name);
                Begin();
                build();
                End();
            });
        }

        public static void BuildBoot()
        {
            // Built directly rather than registered, so it exists as soon as Main calls it after
            // Register.
            Begin();
            Root("Initializer").AddComponent<Initializer>();
            Root("GameCenterManager").AddComponent<GameCenterManager>();
            Root("IAPManager").AddComponent<IAPManager>();
            Root("AdManager").AddComponent<AdManager>();
            End();
        }

        static void BuildLevel(int level, bool endless)
        {
            // Common runs before the track because the track builders read s_hit and the collect
            // particles it creates.
            Common(level);
            if (endless)
                EndlessTrack();
            else
                LevelTrack();
            // Levels and endless levels share one UI without the tutorial parts.
            Ui.Build(false);
        }

        static void BuildTutorial()
        {
            // The tutorial reuses level 1's data and world.
            Common(1);
            GameObject track = Root("Track");
            // Each prompt follows its marker by 0.3 units; the last one carries Type.None.
            TutorialPrompt(track, TutorialTapAnywhere, TutorialCollectible.Type.TapAnywhere);
            Marker<Collectible>(track, TutorialMarkers[0]);
            TutorialPrompt(track, TutorialMarkers[0] + 0.3f, TutorialCollectible.Type.HitCenter);
            Marker<Collectible>(track, TutorialMarkers[1]);
            TutorialPrompt(track, TutorialMarkers[1] + 0.3f, TutorialCollectible.Type.None);
            Ui.Build(true);
        }

        // Scenes are built inactive and woken at the end, when every field is set.
        static void Begin()
        {
            // Starting a new list means End only fills and wakes objects made for this scene.
            s_roots.Clear();
            s_templates = new GameObject("Templates");
            s_templates.SetActive(false);
        }

        static void End()
        {
            // Templates are filled first, then every root, and only then are the roots activated,
            // so no script wakes before the fields across the whole scene are set; templates stay
            // under their inactive holder.
            Placeholders.Fill(s_templates);
            foreach (GameObject root in s_roots)
                Placeholders.Fill(root);
            foreach (GameObject root in s_roots)
                root.SetActive(true);
        }

        // The parts every level, endless level and the tutorial share: palette and world, managers,
        // audio, camera and the hero.
        static void Common(int level)
        {
            // The palette root also parents the ground, foreground, parallax layers, sun, flag and
            // backdrop.
            GameObject world = Root("PaletteController");
            PaletteController palette = world.AddComponent<PaletteController>();
            palette.m_palettes = new[] { Palette(0.5f, 0.7f, 0.9f), Palette(0.9f, 0.6f, 0.4f), Palette(0.3f, 0.3f, 0.5f) };
            // Particle templates live under the hidden template holder and are kept in statics for
            // the track builders.
            s_hit = Particle("HitParticle");
            s_hit.AddComponent<ParticleColorFromPalette>();
            s_okParticle = Particle("CollectOK");
            s_perfectParticle = Particle("CollectPerfect");
            // Only the perfect particle sets its colour; the OK one keeps the component's default.
            s_perfectParticle.AddComponent<CollectibleParticleEffect>().m_color = CollectibleParticleEffect.MyColor.Perfect;
            s_okParticle.AddComponent<CollectibleParticleEffect>();

            palette.m_groundParent = Child(world, "Ground").transform;
            GameObject floor = Child(palette.m_groundParent.gameObject, "Floor");
            floor.AddComponent<SpriteRenderer>().sprite = Sprite(20, 1);
            // A box 100020 wide centred at 49990 spans x from -20 to 100000; its height of 1
            // centred at -0.5 puts the top face at y 0.
            Box(floor, new Vector3(100020, 1, 4), new Vector3(49990, -0.5f, 0), false);
            floor.AddComponent<ShaderOffsetOverTime>().m_speed = 0.1f;
            Add<SpriteRenderer>(world, "Foreground").gameObject.AddComponent<SpriteColorFromPalette>();
            // Each Layer call also sets the matching parallax parent through its out parameter.
            palette.m_loopingObjects = new[] { Layer(world, 1, out palette.m_parallax1Parent), Layer(world, 2, out palette.m_parallax2Parent), Layer(world, 3, out palette.m_parallax3Parent) };
            palette.m_sunParent = Child(world, "SunParent", 0, 8).transform;
            GameObject sun = Add<SpriteRenderer>(palette.m_sunParent.gameObject, "Sun").gameObject;
            sun.AddComponent<Sun>().m_offset = 6;
            sun.AddComponent<RotateOverTime>().m_speed = 20;
            // The flag stands at x 5, with an animation speed varied around 1 by 0.2.
            GameObject flag = Add<Animation>(world, "Flag", 5, 0).gameObject;
            flag.AddComponent<AnimationStartTimeOffset>();
            VariateAnimationSpeed speed = flag.AddComponent<VariateAnimationSpeed>();
            speed.m_baseSpeed = 1;
            speed.m_variation = 0.2f;

            GameObject game = Root("GameManager");
            game.AddComponent<GameManager>();
            LevelData data = game.AddComponent<LevelData>();
            // Enums are indexed from zero: level 3 selects LevelDef and leaderboard value 2.
            data.CurrentLevelDef = (LevelDef)(level - 1);
            data.LeaderboardID = (LeaderboardID.ID)(level - 1);
            // Star thresholds rise 2, 6, 10; the hard modes speed time up by 1.2, 1.35 and 1.5.
            data.StarLimit1 = 2;
            data.StarLimit2 = 6;
            data.StarLimit3 = 10;
            data.TimeScaleHard = 1.2f;
            data.TimeScaleVeryHard = 1.35f;
            data.TimeScaleInsane = 1.5f;
            game.AddComponent<UserControl>();
            game.AddComponent<CommonShortcutKeys>();

            GameObject sound = Root("AudioManager");
            AudioManager audio = sound.AddComponent<AudioManager>();
            audio.m_musicSource = Add<AudioSource>(sound, "Music");
            audio.m_musicSource.clip = Asset<AudioClip>("music");
            audio.m_runSource = Add<AudioSource>(sound, "Run");
            audio.m_runSource.clip = Asset<AudioClip>("footsteps");
            // One level clip per entry of SaveData.XPLevels, named level0 onward.
            audio.Clips = new AudioClipList { characterShouts = Sounds("shout", 3), characterPerfects = Sounds("perfect", 3), characterDeaths = Sounds("death", 2), levelClips = Sounds("level", SaveData.XPLevels.Length) };

            GameObject rig = Root("CameraFollow");
            // The rig starts at the same (3, 2, -12) that the follow offset uses.
            rig.transform.position = new Vector3(3, 2, -12);
            CameraFollow follow = rig.AddComponent<CameraFollow>();
            follow.m_levelCamera = true;
            follow.m_offset = new Vector3(3, 2, -12);
            follow.m_targetOffset = new Vector3(3, 1, 0);
            Camera camera = Add<Camera>(rig, "Main Camera");
            // The MainCamera tag is what Camera.main looks up.
            camera.tag = "MainCamera";
            camera.fieldOfView = 60;
            camera.gameObject.AddComponent<SetCameraPaletteColor>();
            // The screenshot camera is a child of the main camera.
            rig.AddComponent<CaptureScreenshot>().m_screenshotCamera = Add<Camera>(camera.gameObject, "ScreenshotCamera");

            // The hero must exist before the backdrop, whose KeepPosition target is the hero
            // transform.
            Transform hero = Hero();
            GameObject backdrop = Child(world, "Backdrop", 0, 4);
            backdrop.AddComponent<KeepPosition>().m_target = hero;
            backdrop.AddComponent<LookAtCamera>();

            // Four hats and four trails, built as templates by Items.
            CustomizationItemLibrary library = Root("CustomizationItemLibrary").AddComponent<CustomizationItemLibrary>();
            library.Hats = Items(CustomizationItem.ItemType.Hat);
            library.Trails = Items(CustomizationItem.ItemType.Trail);
        }

        static Palette Palette(float r, float g, float b)
        {
            // Ground is the sky at 30 percent: for (0.5, 0.7, 0.9) it is (0.15, 0.21, 0.27), and
            // the text colour is the inverse (0.5, 0.3, 0.1).
            Color sky = new Color(r, g, b), ground = new Color(r * 0.3f, g * 0.3f, b * 0.3f);
            // Parallax colours step from ground to sky at 0.25, 0.5 and 0.75, so layer 1 is
            // closest to the ground colour.
            return new Palette
            {
                SkyColor = sky, GroundColor = ground, ForegroundColor = ground * 0.8f, SunColor = new Color(1, g, b * 0.5f),
                Parallax1Color = Color.Lerp(ground, sky, 0.25f), Parallax2Color = Color.Lerp(ground, sky, 0.5f), Parallax3Color = Color.Lerp(ground, sky, 0.75f),
                TextColor = new Color(1 - r, 1 - g, 1 - b), CollectibleOKColor = new Color(1, 0.8f, b), CollectiblePerfectColor = new Color(r, 1, 0.3f)
            };
        }

        static LoopingObject Layer(GameObject world, int n, out Transform parent)
        {
            parent = Child(world, "Parallax" + n).transform;
            GameObject layer = Child(parent.gameObject, "Layer" + n);
            // Layer n sits 2n up and 10n back: layer 2 is at (0, 4, 20), behind layer 1 and in
            // front of layer 3.
            layer.transform.localPosition = new Vector3(0, 2 * n, 10 * n);
            // A 20 by 5 sprite, one world unit per pixel.
            Add<SpriteRenderer>(layer, "Sprite").sprite = Sprite(20, 5);
            return layer.AddComponent<LoopingObject>();
        }

        // The hero: Character with its body, animation, eyes, scarf and customization parents.
        static Transform Hero()
        {
            GameObject hero = Root("Hero");
            hero.tag = "Player";
            // The body box, 1 high and centred at 0.5, spans y 0 to 1, so at y 0.05 the hero rests
            // just above the floor's top face at 0.
            hero.transform.position = new Vector3(0, 0.05f, 0);
            hero.AddComponent<Rigidbody>();
            Box(hero, new Vector3(0.5f, 1, 0.5f), new Vector3(0, 0.5f, 0), false);
            Character character = hero.AddComponent<Character>();
            character.m_force = 500;
            character.m_maxSpeed = 6;
            GameObject model = Child(hero, "Model");
            model.AddComponent<Animation>();
            model.AddComponent<CharAnimController>().m_animator = model.GetComponent<Animation>();
            ParticleSystem gravel = Add<ParticleSystem>(model, "Gravel");
            gravel.gameObject.AddComponent<ParticleColorFromPalette>();
            model.AddComponent<AnimationEvents>().m_gravelParticle = gravel;
            character.m_spritesToColor = new[] { Add<SpriteRenderer>(model, "Body") };
            SkinnedMeshRenderer skin = Add<SkinnedMeshRenderer>(model, "Skin");
            // A one-vertex mesh gives the skinned renderer and the scripts on it a non-null shared
            // mesh.
            skin.sharedMesh = new Mesh { vertices = new[] { new Vector3(0, 0.5f, 0) } };
            skin.gameObject.AddComponent<Puppet2D_Bakedmesh>().skin = skin;
            // Bone is a child of Skin and is added to the FFD control list.
            skin.gameObject.AddComponent<Puppet2D_FFDStoreData>().FFDCtrls.Add(Child(skin.gameObject, "Bone").transform);
            character.m_face = Child(model, "Face");
            character.m_eyes = Add<CharacterEyes>(character.m_face, "Eyes");
            character.m_eyes.m_eyes = new[] { Add<SpriteRenderer>(character.m_face, "EyeLeft"), Add<SpriteRenderer>(character.m_face, "EyeRight") };
            character.m_eyes.m_particles = new[] { Add<ParticleSystem>(character.m_face, "Tears") };
            // The scarf joints' objects double as the customization scarfs.
            character.m_scarfRoots = new[] { Add<HingeJoint>(model, "Scarf1"), Add<HingeJoint>(model, "Scarf2") };
            CharacterCustomization custom = hero.AddComponent<CharacterCustomization>();
            custom.m_scarfs = new[] { character.m_scarfRoots[0].gameObject, character.m_scarfRoots[1].gameObject };
            custom.m_defaultTrail = Particle("DefaultTrail");
            ParticleSystem.MainModule defaultTrail = custom.m_defaultTrail.GetComponent<ParticleSystem>().main;
            // MainModule is a struct that forwards to the particle system, so setting loop on the
            // copy takes effect.
            defaultTrail.loop = true;
            return hero.transform;
        }

        // Index 0 is "none"; the others are locked until bought. Their particles loop, as a trail does.
        static CustomizationItemDefinition[] Items(CustomizationItem.ItemType type)
        {
            // Four items per type; names run Hat0 to Hat3 or Trail0 to Trail3.
            CustomizationItemDefinition[] items = new CustomizationItemDefinition[4];
            for (int i = 0; i < items.Length; i++)
            {
                CustomizationItem item = Template(type.ToString() + i).AddComponent<CustomizationItem>();
                item.m_type = type;
                ParticleSystem.MainModule particles = Add<ParticleSystem>(item.gameObject, "Particles").main;
                particles.loop = true;
                items[i] = new CustomizationItemDefinition { Item = item, Index = i, LockedOnStart = i > 0 };
            }
            return items;
        }

        static void LevelTrack()
        {
            GameObject track = Root("Track");
            // Markers at x 10, 24, 38, 52 and 72; obstacles fill the gaps at 20, 34, 48, 56, 57
            // and 61.
            foreach (float x in LevelMarkers)
                Marker<LevelCollectible>(track, x);
            BreakableObstacle breakable = Add<BreakableObstacle>(track, "BreakableObstacle", 20);
            breakable.m_destructionPrefab = s_hit;
            breakable.m_visualsToHide = new[] { Child(breakable.gameObject, "Building") };
            // Obstacle boxes are 1 wide and 4 high, centred at y 2, so they span y 0 to 4 above
            // the floor.
            Box(breakable.gameObject, new Vector3(1, 4, 2), new Vector3(0, 2, 0), true);
            GenericObstacle generic = Add<GenericObstacle>(track, "GenericObstacle", 34);
            generic.m_colliders = new Collider[] { Box(generic.gameObject, new Vector3(1, 4, 2), new Vector3(0, 2, 0), true) };
            generic.m_rigidbodies = new[] { Piece(generic.gameObject, "Piece1"), Piece(generic.gameObject, "Piece2") };
            generic.m_hitParticle = s_hit;
            generic.m_hitParticleYOffset = 1;
            generic.m_destroyForceUp = 5;
            generic.m_destroyForceRight = 4;
            generic.m_destroyAngularVelocity = 10;
            generic.m_volume = 1;
            Enemy(track, 48);
            Obstacle optional = Add<Obstacle>(track, "Obstacle", 56);
            optional.m_optional = true;
            Child(optional.gameObject, "Crate");
            Box(Add<PlayAudioOnCollision>(track, "PlayAudioOnCollision", 57).gameObject, new Vector3(1, 4, 2), new Vector3(0, 2, 0), true);
            AutoCollectible auto = Add<AutoCollectible>(track, "AutoCollectible", 61);
            // Flip, with its own force instead of Jump.
            auto.m_action = Character.Action.Flip;
            auto.m_force = new Vector3(6, 5, 0);
            Box(auto.gameObject, new Vector3(1, 3, 2), new Vector3(0, 1.5f, 0), true);
            LevelEndNode end = Add<LevelEndNode>(track, "LevelEndNode", LevelEnd);
            end.m_animator = end.gameObject.AddComponent<Animation>();
            // A 20-high trigger spanning y 0 to 20 at x 82.
            Box(end.gameObject, new Vector3(1, 20, 4), new Vector3(0, 10, 0), true);
        }

        static void EndlessTrack()
        {
            LevelGenerator generator = Root("LevelGenerator").AddComponent<LevelGenerator>();
            // Both sections are templates for the generator; only SectionB carries an enemy.
            generator.m_levelObjectPrefabs = new[] { Section("SectionA", false), Section("SectionB", true) };
        }

        static LevelObject Section(string name, bool enemy)
        {
            LevelObject section = Template(name).AddComponent<LevelObject>();
            section.m_radius = SectionRadius;
            // Ground width is twice the radius: 14 units, from -7 to 7 around the Collectible at
            // 0; SectionB's enemy at -4 lies in its left half.
            Add<SpriteRenderer>(section.gameObject, "Ground").sprite = Sprite(2 * (int)SectionRadius, 1);
            Marker<Collectible>(section.gameObject, 0);
            if (enemy)
                Enemy(section.gameObject, -4);
            return section;
        }

        // A tap marker: a LevelCollectible with its three trigger zones, or a distance-judged Collectible.
        static void Marker<T>(GameObject parent, float x) where T : MonoBehaviour
        {
            // Named after the script type, for example "LevelCollectible" at x 10.
            GameObject marker = Child(parent, typeof(T).Name, x);
            marker.AddComponent<LineRenderer>();
            marker.AddComponent<RenderTrajectory>();
            GameObject[] visuals = { Add<SpriteRenderer>(marker, "Ring").gameObject };
            // The pattern test picks LevelCollectible; any other T falls to
            // GetComponent<Collectible>, which finds T when it is or derives from Collectible, and
            // otherwise nothing is set.
            if (marker.AddComponent<T>() is LevelCollectible level)
            {
                level.m_force = Jump;
                level.m_visuals = visuals;
                level.m_particleCollectOKPrefab = s_okParticle;
                level.m_particleCollectPerfectPrefab = s_perfectParticle;
                // Nested zones of half-widths 1.8, 1.1 and 0.26 give boxes 3.6, 2.2 and 0.52 wide,
                // all centred on the marker.
                Zone(marker, CollectibleAreaTrigger.Type.InArea, 1.8f);
                Zone(marker, CollectibleAreaTrigger.Type.OK, 1.1f);
                Zone(marker, CollectibleAreaTrigger.Type.Perfect, 0.26f);
            }
            else if (marker.GetComponent<Collectible>() is Collectible collectible)
            {
                collectible.m_force = Jump;
                collectible.m_visuals = visuals;
                collectible.m_particleCollectOKPrefab = s_okParticle;
                collectible.m_particleCollectPerfectPrefab = s_perfectParticle;
            }
        }

        static void Zone(GameObject marker, CollectibleAreaTrigger.Type type, float radius)
        {
            // Named after the zone type, such as "Perfect".
            CollectibleAreaTrigger zone = Add<CollectibleAreaTrigger>(marker, type.ToString());
            zone.m_type = type;
            Box(zone.gameObject, new Vector3(2 * radius, 3, 2), new Vector3(0, 1, 0), true);
        }

        static void TutorialPrompt(GameObject track, float x, TutorialCollectible.Type type)
        {
            TutorialCollectible prompt = Add<TutorialCollectible>(track, "TutorialCollectible" + type, x);
            prompt.m_type = type;
            // A thin trigger, 0.2 wide and 4 high.
            Box(prompt.gameObject, new Vector3(0.2f, 4, 2), new Vector3(0, 2, 0), true);
        }

        static void Enemy(GameObject parent, float x)
        {
            EnemyCharacter enemy = Add<EnemyCharacter>(parent, "EnemyCharacter", x);
            // Kinematic, so gravity and collisions do not move it.
            enemy.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            enemy.gameObject.AddComponent<DestroyIfUnderYPos>();
            // A 0.8 by 2 trigger spanning y 0 to 2.
            enemy.m_collider = Box(enemy.gameObject, new Vector3(0.8f, 2, 1), new Vector3(0, 1, 0), true);
            enemy.m_hitParticle = s_hit;
        }

        static Rigidbody Piece(GameObject parent, string name)
        {
            // Pieces start one unit up and kinematic.
            Rigidbody piece = Add<Rigidbody>(parent, name, 0, 1);
            piece.isKinematic = true;
            piece.gameObject.AddComponent<DestroyIfUnderYPos>();
            return piece;
        }

        static GameObject Particle(string name)
        {
            GameObject particle = Template(name);
            particle.AddComponent<ParticleSystem>();
            particle.AddComponent<DestroyParticleAfterFinish>();
            return particle;
        }

        // Building blocks, also used by the UI and the placeholders.
        public static GameObject Root(string name)
        {
            // Inactive until End, and recorded so End fills and wakes it; Begin must have run
            // earlier in the same build.
            GameObject root = new GameObject(name);
            root.SetActive(false);
            s_roots.Add(root);
            return root;
        }

        public static GameObject Template(string name, params Type[] components)
        {
            // Extra component types go to the GameObject constructor; the shop passes
            // RectTransform.
            GameObject template = new GameObject(name, components);
            // worldPositionStays false keeps the local transform; under the inactive holder the
            // template never wakes.
            template.transform.SetParent(s_templates.transform, false);
            return template;
        }

        public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, bool active = true)
        {
            GameObject child = new GameObject(name);
            // Parented first with local values kept, then placed in local coordinates.
            child.transform.SetParent(parent.transform, false);
            child.transform.localPosition = new Vector3(x, y, 0);
            child.SetActive(active);
            return child;
        }

        public static T Add<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component
        {
            return Child(parent, name, x, y).AddComponent<T>();
        }

        static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.center = center;
            box.isTrigger = trigger;
            return box;
        }

        public static object Asset(Type type, string name)
        {
            // The true flag lets Activator use a non-public parameterless constructor.
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        public static T Asset<T>(string name) where T : Object
        {
            return (T)Asset(typeof(T), name);
        }

        static AudioClip[] Sounds(string name, int count)
        {
            AudioClip[] clips = new AudioClip[count];
            for (int i = 0; i < count; i++)
                clips[i] = Asset<AudioClip>(name + i);
            return clips;
        }

        // A blank sprite of the given size in world units.
        public static Sprite Sprite(int width, int height)
        {
            // Pixels per unit of 1 makes each pixel one world unit, and the pivot at (0.5, 0.5)
            // centres the sprite on its object, so Sprite(20, 1) is 20 units wide.
            return UnityEngine.Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 1);
        }
    }
}
