// The game's one scene, built in code as Unity would load it: every GameObject, component, child, prefab and inspector
// value that the scripts look up, each NGUI button and toggle wired to the handler it names, and each tween's
// onFinished where the scripts expect it. Values follow the scripts' defaults and comments.
using System.Collections.Generic;
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    /// <summary>
    /// Builds the main scene's objects in code. Register hands Build to EngineHost under Name.
    /// Build then fills the world and calls BuildInterface, which calls the remaining Build helpers
    /// in a fixed order, because some of them read static fields that earlier steps set.
    /// </summary>
    public static class MainScene
    {
        /// <summary>
        /// The key that Register passes to EngineHost.RegisterScene, so anything that loads the
        /// scene by this name gets Build.
        /// </summary>
        public const string Name = "Main";

        /// <summary>
        /// Drives several sizes at once. It goes to the game controller's _totalSkins, sizes
        /// _heroColor as TotalSkins + 1 entries, and sets how many order, name and price entries
        /// the skin menu gets. Changing it changes all of these together.
        /// </summary>
        public const int TotalSkins = 10;

        /// <summary>
        /// Registration only stores Build as the scene's builder; nothing is created until
        /// EngineHost runs it.
        /// </summary>
        public static void Register()
        {
            EngineHost.RegisterScene(Name, Build);
        }

        /// <summary>
        /// Five floor colors. Their count also sets how many "hero_white_" sprites the skin manager
        /// gets, so adding a color adds a white skin sprite as well.
        /// </summary>
        static readonly Color[] FloorColors =
        {
            Rgb(0.95f, 0.55f, 0.35f), Rgb(0.35f, 0.75f, 0.95f), Rgb(0.60f, 0.90f, 0.40f), Rgb(0.90f, 0.40f, 0.70f), Rgb(0.95f, 0.85f, 0.30f)
        };

        /// <summary>
        /// Five background colors, also the count of floor colors. Entry 0 is the starting color of
        /// both fade bodies, so reordering the array changes how the first run looks.
        /// </summary>
        static readonly Color[] BackgroundColors =
        {
            Rgb(0.45f, 0.20f, 0.15f), Rgb(0.10f, 0.25f, 0.40f), Rgb(0.20f, 0.35f, 0.10f), Rgb(0.35f, 0.10f, 0.25f), Rgb(0.40f, 0.35f, 0.05f)
        };

        // Objects that one part of the build hands to another.
        static Hero _hero;
        /// <summary>
        /// Set while the game-over screen is built and read later when the debug console is wired.
        /// BuildGameOver must therefore run before BuildDebug, or the console gets null or the
        /// tween from an earlier build.
        /// </summary>
        static TweenAlpha _hopTween;

        /// <summary>
        /// Assembles the whole scene. Components are added in a deliberate order, and later steps
        /// reuse earlier results (the flicker colors, the hero, the camera trigger, the managers
        /// object), so moving a block can leave a field without its value.
        /// </summary>
        static void Build()
        {
            // The game controller wakes first, so the saves are checked before any other manager reads them.
            GameObject managers = Go("GameController", null);
            // The managers object also receives every UI controller in BuildInterface, so most
            // game-wide scripts share this one GameObject.
            GameController game = Add<GameController>(managers);
            // The private key and the salt list are handed to the controller by field name as
            // plain strings. The names must match the controller's fields exactly.
            Set(game, "_playerPrefsPrivatKey", "scene-private-key");
            Set(game, "_playerPrefsKeys", new[] { "salt-a", "salt-b", "salt-c" });
            // The test-build flag is set directly here; the "TEST BUILD" label that DebugSettings
            // receives is created inactive in BuildDebug.
            game._testBuild = true;
            game._facebookEnable = true;
            // The controller is told the same skin count that sizes the color and menu arrays
            // below.
            Set(game, "_totalSkins", TotalSkins);

            GameObject fonts = Go("Fonts", null);
            // Two fonts are kept in SceneKit's MainFont and DifferentFont. DifferentFont is later
            // handed to the best-score caption, so these lines must run before BuildInterface.
            MainFont = Add<UIFont>(Go("MainFont", fonts.transform));
            DifferentFont = Add<UIFont>(Go("CyrillicFont", fonts.transform));

            ColorManager colors = Add<ColorManager>(managers);
            // The arrays are assigned, not copied, so later changes to FloorColors or
            // BackgroundColors show through the ColorManager too.
            colors._floorColors = FloorColors;
            colors._backgroundColors = BackgroundColors;
            // This flicker array is shared by reference with the start marker, the skin manager
            // and every skin sprite, so all of them use the same colors.
            colors._flicker = new[] { Color.white, Rgb(1f, 0.9f, 0.3f), Rgb(0.3f, 1f, 0.9f), Rgb(1f, 0.4f, 0.8f) };
            colors._whiteHeroColor = new[] { Rgb(1f, 0.8f, 0.7f), Rgb(0.7f, 0.9f, 1f), Rgb(0.8f, 1f, 0.7f), Rgb(1f, 0.7f, 0.9f), Rgb(1f, 1f, 0.7f) };
            // Eleven entries, indexes 0 to TotalSkins, following a linear ramp. Index 0 gives (0,
            // 1, 0.5) and index 10 gives (1, 0.2, 0.5): red rises by 0.1 and green falls by 0.08
            // per step.
            colors._heroColor = new Color[TotalSkins + 1];
            for (int i = 0; i <= TotalSkins; i++)
                colors._heroColor[i] = Rgb(0.1f * i, 1f - 0.08f * i, 0.5f);
            Add<URLS>(managers);
            Add<InputController>(managers);
            Add<SocialController>(managers);
            Add<FacebookController>(managers);
            Add<AppstoreHandler>(managers);
            AdsController ads = Add<AdsController>(managers);
            Set(ads, "_publisherIDRelease", "release-publisher");
            Set(ads, "_publisherIDTest", "test-publisher");
            NativeAndroid android = Add<NativeAndroid>(managers);
            NativeIOS ios = Add<NativeIOS>(managers);
            // A 512×512 render texture with a 24-bit depth buffer. The same instance is shared by
            // the Android and iOS components, so both render into one texture.
            RenderTexture shareTexture = new RenderTexture(512, 512, 24);
            // Both native components get identical localization keys and the shared texture,
            // whichever platform's script ends up using them.
            foreach (MonoBehaviour native in new MonoBehaviour[] { android, ios })
            {
                Set(native, "_openFacebookTitle", "OPEN_FACEBOOK_TITLE");
                Set(native, "_openFacebookMessage", "OPEN_FACEBOOK_MESSAGE");
                Set(native, "_shareTexture", shareTexture);
                Set(native, "_locolizedKeyShareHiScore", "SHARE_HISCORE");
                Set(native, "_locolizedKeyShareNewSkin", "SHARE_NEW_SKIN");
            }

            GameObject sounds = Go("Sounds", null);
            SoundController soundController = Add<SoundController>(sounds);
            // Twenty-one clip names. Each one gets its own AudioSource, added in this order, so a
            // clip's position in the list is its index in _audioSources. Inserting a name shifts
            // every later index (for example "spinner" is at 20).
            string[] clips = { "cut0", "cut1", "cut2", "cut3", "cut4", "combo", "expand", "skin", "coin", "start", "skin_open",
                "record", "tap_cup", "reward_wait", "reward", "clip15", "clip16", "new_skin", "clip18", "clip19", "spinner" };
            List<AudioSource> sources = new List<AudioSource>();
            foreach (string clip in clips)
            {
                AudioSource source = Add<AudioSource>(sounds);
                source.clip = new AudioClip(clip);
                sources.Add(source);
            }
            // The controller receives a List, not an array, holding the sources in clip order.
            Set(soundController, "_audioSources", sources);

            // The road, the hero and the camera.
            GameObject prefabs = Go("Prefabs", null, 2000f, 2000f);
            // The floor, particle and coin templates live under Prefabs, which is created with the
            // offset values (2000, 2000).
            Floor floorPrefab = BuildFloorPrefab(prefabs.transform);
            CutParticles particlesPrefab = Add<CutParticles>(Particles("CutParticles", prefabs.transform).gameObject);
            Set(particlesPrefab, "_material", new Material());
            Coin coinPrefab = BuildCoinPrefab(prefabs.transform);

            PoolCollection pools = Add<PoolCollection>(Go("Pools", null));
            // Pool sizes: six floors, three cut-particle effects and three coins. Each entry pairs
            // a prefab's transform with its component so the pool can clone both.
            Set(pools, "_elements", new List<Element>
            {
                new Element { _transform = floorPrefab.transform, _countElements = 6, _monoBehaviour = floorPrefab },
                new Element { _transform = particlesPrefab.transform, _countElements = 3, _monoBehaviour = particlesPrefab },
                new Element { _transform = coinPrefab.transform, _countElements = 3, _monoBehaviour = coinPrefab }
            });

            GameObject world = Go("World", null);
            WorldManager worldManager = Add<WorldManager>(world);
            // The start marker gets a mesh renderer, a Blink that starts on its own, and a
            // ColorizeObject sharing the scene's flicker colors.
            tk2dSprite heroStart = Tk2d("HeroStart", null, Color.white);
            heroStart.gameObject.AddComponent<MeshRenderer>();
            Set(heroStart.gameObject.AddComponent<Blink>(), "runOnStart", true);
            heroStart.gameObject.AddComponent<ColorizeObject>()._flicker = colors._flicker;
            // WorldManager gets the marker's transform, while CameraController later gets the
            // tk2dSprite itself, so both fields point at the same object.
            Set(worldManager, "_heroInitialPosition", heroStart.transform);
            // The field name contains an escaped character. The string must stay exactly as
            // written to reach the field it names. The value 10 is the count given to that field.
            Set(worldManager, "_\u0441ountFloorForColor", 10);

            GameObject heroGo = Go("Hero", null);
            tk2dSprite heroSprite = Add<tk2dSprite>(heroGo);
            Add<BoxCollider2D>(heroGo);
            Tween<TweenPosition>(heroGo, 0.5f);
            // Kept in _hero so BuildDebug can give the hero the shared speed label after the UI
            // exists.
            Hero hero = _hero = Add<Hero>(heroGo);
            // Five combo children of the hero. Each gets a 0.5 s alpha tween from 1 to 0 and a 0.5
            // s scale tween.
            for (int i = 0; i < 5; i++)
            {
                GameObject combo = Tk2d("Combo" + i, heroGo.transform, Color.white).gameObject;
                TweenAlphatk2d alpha = Tween<TweenAlphatk2d>(combo, 0.5f);
                alpha.from = 1f;
                alpha.to = 0f;
                Tween<TweenScale2dtk>(combo, 0.5f);
            }
            GameObject heroBody = Go("HeroBody", heroGo.transform);
            SpriteRenderer heroBodyRenderer = Add<SpriteRenderer>(heroBody);
            // The camera follows this child, not the hero itself, because its transform is what
            // CameraController receives as _heroTransform. Its own 0.3 s position tween can move
            // the camera target without moving the hero.
            GameObject cameraTrigger = Go("CameraTrigger", heroGo.transform);
            Tween<TweenPosition>(cameraTrigger, 0.3f);

            GameObject fadeFront = Go("FadeFront", null, 500f, 500f);
            // The tag must match the string the scripts search for. FadeSide gets its own tag the
            // same way.
            fadeFront.tag = "FadeFront";
            Add<tk2dUIMask>(fadeFront);
            // A thin collider, 1 wide and 0.06 high, raised 0.04 from the object's center, to act
            // as a front edge.
            BoxCollider2D frontLine = Add<BoxCollider2D>(fadeFront);
            frontLine.size = new Vector2(1f, 0.06f);
            frontLine.offset = new Vector2(0f, 0.04f);
            // The front and side fade bodies start in BackgroundColors[0]. Their color tweens are
            // created later, with the camera.
            tk2dSprite fadeFrontBody = Tk2d("FadeFrontBody", fadeFront.transform, BackgroundColors[0]);
            GameObject fadeSide = Go("FadeSide", null, 500f, 500f);
            fadeSide.tag = "FadeSide";
            Add<tk2dUIMask>(fadeSide);
            Add<BoxCollider2D>(fadeSide);
            tk2dSprite fadeSideBody = Tk2d("FadeSideBody", fadeSide.transform, BackgroundColors[0]);
            GameObject perfectTurn = Tk2d("PerfectTurn", null, Color.white).gameObject;
            TweenAlphatk2d perfectAlpha = Tween<TweenAlphatk2d>(perfectTurn, 0.4f);
            perfectAlpha.from = 1f;
            perfectAlpha.to = 0f;
            Tween<TweenScale2dtk>(perfectTurn, 0.4f);

            // Speed rises after every five turns, up to a maximum of 0.3, with 0.05 given as
            // _speedToMax.
            Set(hero, "_numberTurnsForUpSpeed", 5);
            Set(hero, "_fadeFrontTransform", fadeFront.transform);
            Set(hero, "_fadeSideTransform", fadeSide.transform);
            Set(hero, "_cameraTrigger", cameraTrigger.transform);
            Set(hero, "_speedMax", 0.3f);
            Set(hero, "_speedToMax", 0.05f);
            // PerfectTurn is a free object in the world, not a hero child. The hero gets its
            // transform, with the 0.4 s fade and scale tweens created just above.
            Set(hero, "_perfectTurn", perfectTurn.transform);
            Set(hero, "_heroBodyTransform", heroBody.transform);

            GameObject cameraRig = Go("CameraRig", null);
            Tween<TweenPosition>(cameraRig, 0.5f);
            CameraController cameraController = Add<CameraController>(cameraRig);
            GameObject mainCamera = Go("MainCamera", cameraRig.transform);
            Add<Camera>(mainCamera);
            // The main camera gets its own color tween, separate from the two fade-body color
            // tweens below.
            Tween<TweenColorCamera>(mainCamera, 0.5f);
            Set(cameraController, "_heroTransform", cameraTrigger.transform);
            // Fade 1 is the side body and fade 2 the front body. Swapping them would tint the
            // wrong fade.
            Set(cameraController, "_fade1TweenColor", Tween<TweenColortk2d>(fadeSideBody.gameObject, 0.5f));
            Set(cameraController, "_fade2TweenColor", Tween<TweenColortk2d>(fadeFrontBody.gameObject, 0.5f));
            Set(cameraController, "_startingHeroPosition", heroStart);
            // Follow speed 3 is given under the field name exactly as written.
            Set(cameraController, "_folloewSpeed", 3f);

            GameObject backdrop = Go("Backdrop", null);
            // The manager sits on its own object but moves Backdrop, and it reads the camera rig's
            // transform, not the camera child's.
            BackgroundManager background = Add<BackgroundManager>(Go("Background", null));
            Set(background, "_backgroundTransform", backdrop.transform);
            Set(background, "_cameraTransform", cameraRig.transform);
            // Four backdrop tiles, all children of Backdrop.
            GameObject[] tiles = new GameObject[4];
            for (int i = 0; i < tiles.Length; i++)
                tiles[i] = Tk2d("Tile" + i, backdrop.transform, Color.white).gameObject;
            Set(background, "_backgroundGameObjects", tiles);

            HeroSkinManager heroSkins = Add<HeroSkinManager>(managers);
            Set(heroSkins, "_heroBodySpriteRenderer", heroBodyRenderer);
            // Skin sprite sets: 36 plain, 36 colored, one white sprite per floor color (5) and 2
            // coin sprites. These counts are independent of TotalSkins.
            Set(heroSkins, "_skins", Sprites("hero_", 36));
            Set(heroSkins, "_skinsColor", Sprites("hero_color_", 36));
            Set(heroSkins, "_skinsWhiteColor", Sprites("hero_white_", FloorColors.Length));
            Set(heroSkins, "_skinsCoin", Sprites("hero_coin_", 2));
            // The same flicker array as the ColorManager's.
            heroSkins._flicker = colors._flicker;

            // Runs after the hero exists, because BuildDebug inside it writes the hero's speed
            // label through _hero.
            BuildInterface(managers, soundController, colors);

            // The tk2d demo scripts and the haptic example sit at (3000, 3000), away from the game
            // objects.
            GameObject demo = Go("Tk2dDemo", null, 3000f, 3000f);
            Add<tk2dDemoButtonController>(demo);
            Add<tk2dDemoReloadController>(demo);
            Add<iOSHapticFeedbackExample>(Go("HapticExample", null, 3000f, 3000f));
        }

        /// <summary>
        /// Builds the pooled floor template. The root carries scale, color and fade-out tweens,
        /// plus a gradient, a gradient-appearance sprite, a back layer and a coin hole.
        /// </summary>
        static Floor BuildFloorPrefab(Transform parent)
        {
            GameObject floorGo = Tk2d("Floor", parent, Color.white).gameObject;
            Tween<TweenScale2dtk>(floorGo, 0.3f);
            Tween<TweenColortk2d>(floorGo, 0.5f);
            Floor floor = Add<Floor>(floorGo);
            // A 0.5 s fade from 1 to 0, given 0.3 as its third argument. When it finishes, it
            // calls the floor's "PostDewpawn" handler, so the floor's own cleanup hangs on this
            // tween finishing.
            TweenAlphatk2d fadeOut = Tween<TweenAlphatk2d>(floorGo, 0.5f, 0.3f, On(floor, "PostDewpawn"));
            fadeOut.from = 1f;
            fadeOut.to = 0f;
            Set(floor, "_coinShiftInHole", 0.1f);

            GameObject gradient = Tk2d("Gradient", floorGo.transform, Color.white).gameObject;
            TweenAlphatk2d gradientAlpha = Tween<TweenAlphatk2d>(gradient, 0.5f, 0.3f);
            gradientAlpha.from = 1f;
            gradientAlpha.to = 0f;
            Tween<TweenScale2dtk>(gradient, 0.3f);
            // The gradient starts inactive; its 0.5 s fade and scale tweens only matter once
            // something turns it on.
            gradient.SetActive(false);
            // The appearance sprite sits under its own root, so the root can be moved or scaled
            // without touching the sprite's tweens.
            GameObject appearance = Tk2d("GradientAppearance", Go("GradientAppearanceRoot", floorGo.transform).transform, Color.white).gameObject;
            TweenAlphatk2d appearanceAlpha = Tween<TweenAlphatk2d>(appearance, 0.2f);
            appearanceAlpha.from = 1f;
            appearanceAlpha.to = 0f;
            Tween<TweenScale2dtk>(appearance, 0.3f);
            GameObject back = Tk2d("Back", floorGo.transform, Color.white).gameObject;
            Tween<TweenScale2dtk>(back, 0.3f);
            Tween<TweenColortk2d>(back, 0.5f);
            GameObject hole = Tk2d("CoinHole", floorGo.transform, Color.white).gameObject;
            TweenScale2dtk holeScale = Tween<TweenScale2dtk>(hole, 0.2f);
            // The hole's scale tween starts at zero, and the sprite's scale is set to that same
            // value. The hole is therefore invisible in the template until the tween plays, not
            // just from the first tween frame.
            holeScale.from = new Vector3(0f, 0f, 1f);
            hole.GetComponent<tk2dSprite>().scale = holeScale.from;
            Tween<TweenColortk2d>(hole, 0.5f);
            // Marked as a prefab so EngineHost treats it as a template; the pool clones it rather
            // than using it directly.
            EngineHost.MarkPrefab(floorGo);
            return floor;
        }

        /// <summary>
        /// The coin template starts at zero scale. It grows to 3 in 0.2 s and has a 0.5 s flight
        /// toward (2.5, 4.5, -2).
        /// </summary>
        static Coin BuildCoinPrefab(Transform parent)
        {
            GameObject coinGo = Go("Coin", parent);
            Add<BoxCollider2D>(coinGo);
            tk2dSprite sprite = Add<tk2dSprite>(coinGo);
            // A golden tint on the sprite; the coin's look comes from this color.
            sprite.color = Rgb(1f, 0.85f, 0.2f);
            sprite.scale = new Vector3(0f, 0f, 1f);
            TweenPosition flight = Tween<TweenPosition>(coinGo, 0.5f);
            flight.to = new Vector3(2.5f, 4.5f, -2f);
            TweenScale2dtk grow = Tween<TweenScale2dtk>(coinGo, 0.2f);
            grow.from = new Vector3(0f, 0f, 1f);
            grow.to = new Vector3(3f, 3f, 1f);
            Coin coin = Add<Coin>(coinGo);
            EngineHost.MarkPrefab(coinGo);
            return coin;
        }

        /// <summary>
        /// Builds the NGUI interface under a root, then the stars, the game-over screen and the
        /// debug tools. The order matters: BuildDebug reads _hopTween, which BuildGameOver sets.
        /// </summary>
        static void BuildInterface(GameObject managers, SoundController sound, ColorManager colors)
        {
            Transform root = Panel("UI Root", null, 1f).transform;
            // The UI root is moved to y = -10000, far from the world objects at the origin.
            root.localPosition = new Vector3(0f, -10000f, 0f);

            // Every UI controller is added to the shared managers object passed in from Build.
            GUIController gui = Add<GUIController>(managers);
            SkinManagerNGUI skins = Add<SkinManagerNGUI>(managers);
            DebugSettings debug = Add<DebugSettings>(managers);
            HowtoPlay howto = Add<HowtoPlay>(managers);
            PauseController pause = Add<PauseController>(managers);
            GUIGameOver gameOver = Add<GUIGameOver>(managers);
            RateApp rate = Add<RateApp>(managers);
            FacobookConnect fbConnect = Add<FacobookConnect>(managers);
            FacebookReward fbReward = Add<FacebookReward>(managers);
            GiftController gift = Add<GiftController>(managers);
            VideoReward video = Add<VideoReward>(managers);
            SpinnerVideoReward spinner = Add<SpinnerVideoReward>(managers);
            ShareReward shareReward = Add<ShareReward>(managers);
            ShareSimple shareSimple = Add<ShareSimple>(managers);
            NewSkin newSkin = Add<NewSkin>(managers);
            ShareController share = Add<ShareController>(managers);
            // Two reusable onFinished handlers on the GUI controller. The fade flash uses the
            // forward one and the settings panel the reverse one.
            EventDelegate disableForward = On(gui, "DisableGameObjectForward");
            EventDelegate disableReverse = On(gui, "DisableGameObjectReverse");

            GUIColorize colorize = Add<GUIColorize>(managers);
            UISprite menuBackground = Sprite("MenuBackground", root, "background");

            // Fade flash, coin counter and the score during a run.
            GameObject fade = Sprite("Fade", root, "white", 0f).gameObject;
            // The flash fades from 1 to 0 in 0.3 s and then calls DisableGameObjectForward. The
            // object starts inactive, so the GUI must switch it on before playing the tween.
            Set(gui, "_taFade", Fade(fade, 1f, 0f, 0.3f, 0f, disableForward));
            fade.SetActive(false);
            UIWidget coinsContainer = Widget("CoinsCounter", root);
            Set(gui, "_coinsCounterContainer", coinsContainer);
            Set(gui, "_labelCoins", Label("Coins", coinsContainer.transform, null, "0"));
            Set(gui, "_spriteCoins", Sprite("CoinIcon", coinsContainer.transform, "coin"));
            // The "+1" label starts at alpha 0. Its 0.6 s fade from 1 to 0 is what the GUI
            // receives as _addCoin1.
            UILabel plusOne = Label("PlusOne", coinsContainer.transform, null, "+1", 0f);
            Set(gui, "_addCoin1", Fade(plusOne.gameObject, 1f, 0f, 0.6f));

            GameObject scores = Panel("Scores", root, 1f);
            UILabel score = Label("Score", scores.transform, null, "0");
            // The score label gets a GUICounter with a formatting key. The GUI is given that
            // counter component, not the label.
            Set(Add<GUICounter>(score.gameObject), "_localizationKey", "SCORE_FORMAT");
            Set(gui, "_labelScores", score.GetComponent<GUICounter>());
            GUIComboSystem combo = Add<GUIComboSystem>(managers);
            // Five combo check sprites start at alpha 0, each with its own 0.3 s fade-in. The
            // combo system only receives the sprites, not their tweens.
            UISprite[] checks = new UISprite[5];
            for (int i = 0; i < checks.Length; i++)
            {
                checks[i] = Sprite("Check" + i, scores.transform, "PointU", 0f);
                Fade(checks[i].gameObject, 0f, 1f, 0.3f);
            }
            Set(combo, "_checks", checks);
            // The tutorial reads the scores panel through its UIPanel component.
            Set(howto, "_scoresPanel", scores.GetComponent<UIPanel>());

            GameObject runGame = Panel("RunGame", root, 1f);
            Label("TapToStart", runGame.transform, "TAP_TO_START");
            Set(gui, "_taRunGame", Fade(runGame, 0f, 1f, 0.3f));

            // Main menu: best score, skin carousel and its buttons, settings, rate and social buttons.
            GameObject menu = Panel("Menu", root, 1f);
            // The menu fades from 1 to 0 over 0.3 s with 0.3 as the fifth argument.
            Set(gui, "_taMenu", Fade(menu, 1f, 0f, 0.3f, 0.3f));
            Set(gui, "_labelBestScore", Label("BestScore", menu.transform, null, "0"));
            UILabel bestCaption = Label("BestCaption", menu.transform, null);
            // The best-score caption swaps between the BEST and NEW_BEST keys and uses the
            // alternate font, so the fonts must exist before this point.
            GUICounterRecord record = Add<GUICounterRecord>(bestCaption.gameObject);
            Set(record, "_fontDifferent", DifferentFont);
            Set(record, "_localizationKeySimple", "BEST");
            Set(record, "_localizationKeyRecord", "NEW_BEST");
            Set(gui, "_labelBestScoreCaption", record);
            UIWidget newBestContainer = Widget("NewBestContainer", menu.transform);
            Fade(newBestContainer.gameObject, 0f, 1f, 0.3f);
            UILabel newBest = Label("NewBest", newBestContainer.transform, "NEW_BEST", "", 0f);
            // The NEW_BEST label's fade is set to PingPong, so it blinks back and forth instead of
            // fading once. That looping tween is what the GUI receives for a record.
            TweenAlpha newBestBlink = Fade(newBest.gameObject, 0f, 1f, 0.3f);
            newBestBlink.style = UITweener.Style.PingPong;
            Set(gui, "_labelBestScoresIfRecord", newBestBlink);

            // The skin carousel sits 100 units above the menu center. Items are wrapped at
            // 200-unit spacing and the nearest item is centered.
            GameObject skinsView = Panel("SkinsView", menu.transform, 1f);
            skinsView.transform.localPosition = new Vector3(0f, 100f, 0f);
            Add<UIScrollView>(skinsView);
            GameObject skinParent = Go("SkinParent", skinsView.transform);
            Add<UIWrapContent>(skinParent).itemSize = 200;
            Add<UICenterOnChild>(skinParent);
            // A 20×20 trigger at (0, 100), the same height as the carousel, so it overlaps the
            // centered skin.
            GameObject skinTrigger = Go("SkinTrigger", menu.transform, 0f, 100f);
            Add<BoxCollider2D>(skinTrigger).size = new Vector2(20f, 20f);
            Add<SkinTrigger>(skinTrigger);
            // The skin item template that the skin manager clones into SkinParent.
            Transform skinPrefab = BuildSkinPrefab(colors);

            // The Play button runs SelectSkinFromButton first and OnPlayButton second, so the
            // chosen skin is set before play starts. It begins at alpha 0, and the skin manager
            // fades it in.
            UIButton play = Button("Play", menu.transform, "PLAY", On(skins, "SelectSkinFromButton"), On(gui, "OnPlayButton"));
            play.GetComponent<UISprite>().alpha = 0f;
            UIButton special = Button("SpecialButton", menu.transform, null, On(skins, "SelectSkinFromButton"));
            special.GetComponent<UISprite>().alpha = 0f;
            Sprite("SpecialIcon", Go("SpecialIconFrame", special.transform).transform, "");
            Label("SpecialLabel", special.transform, null);
            UISprite lockSprite = Sprite("Lock", menu.transform, "lock", 0f);
            UILabel caption = Label("SkinCaption", menu.transform, null, "", 0f);
            UIWidget skinInfo = Widget("SkinInfo", menu.transform, 0f);
            UILabel randomSkin = Label("RandomSkinLabel", menu.transform, "RANDOM_SKIN", "", 0f);
            Set(skins, "_skinClone", skinPrefab);
            Set(skins, "_skinParent", skinParent.transform);
            Set(skins, "_taPlayButton", Fade(play.gameObject, 0f, 1f, 0.2f));
            Set(skins, "_taSpecialButton", Fade(special.gameObject, 0f, 1f, 0.2f));
            Set(skins, "_taLockButton", Fade(lockSprite.gameObject, 0f, 1f, 0.2f));
            Set(skins, "_taCaption", Fade(caption.gameObject, 0f, 1f, 0.2f));
            Set(skins, "_taSkinInfo", Fade(skinInfo.gameObject, 0f, 1f, 0.2f));
            Set(skins, "_skinInfoProgressLabel", Label("SkinProgressLabel", skinInfo.transform, null));
            Set(skins, "_skinInfoProgressSlider", Add<UISlider>(Go("SkinProgress", skinInfo.transform)));
            Set(skins, "_randomSkinLabel", randomSkin);
            // Positions 8 and 9 are special buttons. The URL, key, sprite and lock-sprite arrays
            // each have two entries, matched by index: entry 0 goes with 8 and entry 1 with 9.
            skins._specialButtonsNumber = new[] { 8, 9 };
            Set(skins, "_specialButtonsURL", new[] { "facebook_pub", "https://example.com/developer" });
            Set(skins, "_specialButtonsLocalizeKey", new[] { "SPECIAL_FB_PUB", "SPECIAL_SITE" });
            Set(skins, "_specialButtonsSpriteNames", new[] { "button_facebook", "button_site" });
            Set(skins, "_specialButtonsSkinSpriteNames", new[] { "lock_facebook", "lock_site" });
            // Ten skins in order 0 to 9, all priced 100. Names use a two-digit number from 1, so i
            // = 0 gives "skin_01" and i = 9 gives "skin_10".
            List<int> order = new List<int>();
            List<string> skinNames = new List<string>();
            List<int> prices = new List<int>();
            for (int i = 0; i < TotalSkins; i++)
            {
                order.Add(i);
                skinNames.Add("skin_" + (i + 1).ToString("00"));
                prices.Add(100);
            }
            Set(skins, "_skinsOrder", order);
            Set(skins, "skinNames", skinNames);
            Set(skins, "skinPrices", prices);
            // A separate transparent panel, handed to the skin manager as its collider panel.
            Set(skins, "_colliderPanel", Panel("ColliderPanel", root, 0f).GetComponent<UIPanel>());

            // The Settings button calls the GUI's open handler first and then
            // DebugSettings.OnOpenSettings.
            GameObject settingsButton = Button("Settings", menu.transform, "SETTINGS", On(gui, "OnSettingsOpen"), On(debug, "OnOpenSettings")).gameObject;
            Set(gui, "_buttonRate", Button("Rate", menu.transform, "RATE_TITLE", On(gui, "OnRateApp")).gameObject);
            GameObject facebookPage = Button("FacebookPage", menu.transform, "FACEBOOK", On(gui, "OnFacebook")).gameObject;
            // The Facebook and cross-promo buttons start hidden. The GUI holds both so it can show
            // them later.
            facebookPage.SetActive(false);
            Set(gui, "_buttonFacebook", facebookPage);
            GameObject crossPromo = Button("CrossPromo", menu.transform, "OTHER_GAME", On(gui, "OnOpenHophophop")).gameObject;
            crossPromo.SetActive(false);
            Set(gui, "_buttonCrosspromo", crossPromo);
            Button("Leaderboard", menu.transform, "LEADERBOARD", On(gui, "OnLeaderboard"));

            // Settings panel.
            GameObject settings = Panel("SettingsPanel", root, 0f);
            // The settings panel starts at alpha 0 and fades in over 0.3 s. Its onFinished is
            // DisableGameObjectReverse.
            Set(gui, "_taSettings", Fade(settings, 0f, 1f, 0.3f, 0f, disableReverse));
            UISprite settingsBackground = Sprite("SettingsBackground", settings.transform, "background");
            Set(gui, "_settingsHalfBackground", Widget("SettingsHalfBackground", settings.transform));
            UIWidget settingsButtons = Widget("SettingsButtons", settings.transform);
            Set(gui, "_settingsButtonsWidget", settingsButtons);
            Transform sb = settingsButtons.transform;
            // The sound toggle starts on. SoundController keeps the toggle itself, while the GUI
            // only gets its transform.
            UIToggle soundToggle = Toggle("Sound", sb, "SOUND", true, On(sound, "OnSoundSwitch"));
            Set(sound, "_soundToggle", soundToggle);
            Set(gui, "_buttonSound", soundToggle.transform);
            Set(gui, "_buttonInfo", Button("Info", sb, "INFO", On(gui, "OnSettingInfoOpen")).transform);
            Set(gui, "_buttonCrossHop", Button("OtherGame", sb, "OTHER_GAME", On(gui, "OnOpenHophophop")).transform);
            Set(gui, "_buttonHoptic", Toggle("Haptic", sb, "HAPTIC", true, On(gui, "OnHopticSwitch")).transform);
            Button("HowToPlay", sb, "HOW_TO_PLAY", On(gui, "OnPlayHowtoGame"));
            Button("SettingsLeaderboard", sb, "LEADERBOARD", On(gui, "OnLeaderboard"));
            Button("SettingsFacebook", sb, "FACEBOOK", On(gui, "OnFacebook"));
            Set(gui, "_buttonIAP", Button("RemoveAds", sb, "REMOVE_ADS", On(gui, "OnRemoveAds")).gameObject);
            Set(gui, "_buttonRestoreIAP", Button("Restore", sb, "RESTORE", On(gui, "OnRestorePurshase")).gameObject);
            Button("CloseSettings", sb, null, On(gui, "OnSettingsClose"));
            UIWidget info = Widget("SettingsInfo", settings.transform, 0f);
            Set(gui, "_settingsInfoWidget", info);
            Label("InfoText", info.transform, "INFO_TEXT");
            Button("CloseInfo", info.transform, null, On(gui, "OnSettingsInfoClose"));
            // GUIColorize recolors the menu and settings backgrounds together.
            Set(colorize, "_sprites", new[] { menuBackground, settingsBackground });

            // Tutorial and pause.
            GameObject howtoPanel = Panel("HowToPlayPanel", root, 1f, false);
            Button("Next", howtoPanel.transform, "NEXT", On(howto, "NextStep"));
            Label("TutorialFrame", howtoPanel.transform, "TUTORIAL_TAP");
            Set(howto, "_howtoPlayPanel", howtoPanel);
            // Six cut values, all zero.
            Set(howto, "_cutValue", new float[] { 0f, 0f, 0f, 0f, 0f, 0f });
            GameObject pausePanel = Panel("PausePanel", root, 1f, false);
            Label("PauseCaption", pausePanel.transform, "PAUSE");
            Button("Unpause", pausePanel.transform, "RESUME", On(pause, "OnUnpause"));
            Set(pause, "_pausePanel", pausePanel);

            // The star burst is built before the game-over screen and the debug tools; it depends
            // on neither.
            BuildStars(root);
            BuildGameOver(root, gui, gameOver, rate, fbConnect, fbReward, gift, video, spinner, shareReward, shareSimple, newSkin, share, skins);
            BuildDebug(root, managers, debug, skinParent.transform);
        }

        /// <summary>
        /// The star burst and its star prefab; Stars hides itself once its stars are made.
        /// </summary>
        static void BuildStars(Transform root)
        {
            GameObject star = Go("Star", null);
            Tween<TweenPosition>(star, 0.5f);
            GameObject starSprite = Sprite("StarSprite", star.transform, "star").gameObject;
            Fade(starSprite, 1f, 0f, 0.5f);
            EngineHost.MarkPrefab(star);
            Stars stars = Add<Stars>(Go("Stars", root));
            Set(stars, "_starPrefab", star.transform);
            // Creates an instance of the private _animSettings field's own type, so its members
            // can be set by name. If the field is renamed, GetField returns null and reading
            // FieldType throws a NullReferenceException.
            object settings = System.Activator.CreateInstance(typeof(Stars).GetField("_animSettings",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).FieldType);
            // Six stars animate over 0.5 s, moving from distance 40 to 120, with offsets of 10 and
            // a torque of 5.
            Set(settings, "count", 6);
            Set(settings, "time", 0.5f);
            Set(settings, "initialDist", 40f);
            Set(settings, "targetDist", 120f);
            Set(settings, "distOffset", 10f);
            Set(settings, "angleOffset", 10f);
            Set(settings, "torque", 5f);
            // The filled settings object is assigned only after every member is set.
            Set(stars, "_animSettings", settings);
        }

        /// <summary>
        /// The carousel item template. Its tag is "Skin" and its 150×150 collider is narrower than
        /// the 200-unit wrap spacing, leaving 50 units between neighboring colliders.
        /// </summary>
        static Transform BuildSkinPrefab(ColorManager colors)
        {
            GameObject item = Go("SkinItem", null);
            item.tag = "Skin";
            Add<UIWidget>(item);
            Add<UIButton>(item);
            Add<BoxCollider2D>(item).size = new Vector2(150f, 150f);
            // The item scales from 1 to 1.2 in 0.2 s, while its sprite scales from 0.5 to 1 in 0.3
            // s.
            Scale(item, Vector3.one, new Vector3(1.2f, 1.2f, 1f), 0.2f);
            UISprite sprite = Sprite("SkinSprite", item.transform, "skin_00");
            // Each skin sprite's colorizer shares the scene's flicker array.
            sprite.gameObject.AddComponent<ColorizeObjectNGUI>()._flicker = colors._flicker;
            Scale(sprite.gameObject, new Vector3(0.5f, 0.5f, 1f), Vector3.one, 0.3f);
            Sprite("SkinLock", item.transform, "lock");
            EngineHost.MarkPrefab(item);
            return item.transform;
        }

        /// <summary>
        /// The game-over screen and every offer it can show.
        /// </summary>
        static void BuildGameOver(Transform root, GUIController gui, GUIGameOver gameOver, RateApp rate, FacobookConnect fbConnect,
            FacebookReward fbReward, GiftController gift, VideoReward video, SpinnerVideoReward spinner, ShareReward shareReward,
            ShareSimple shareSimple, NewSkin newSkin, ShareController share, SkinManagerNGUI skins)
        {
            // The game-over panel starts at alpha 0 and fades in over 0.3 s, with 0.3 as the fifth
            // argument. All offer panels below are its children.
            GameObject panel = Panel("GameOver", root, 0f);
            Transform t = panel.transform;
            Set(gameOver, "_taMenu", Fade(panel, 0f, 1f, 0.3f, 0.3f));
            UIWidget scoresContainer = Widget("ScoresContainer", t, 0f);
            Label("GameOverCaption", scoresContainer.transform, "SCORE");
            Set(gameOver, "_scoresContainer", Fade(scoresContainer.gameObject, 0f, 1f, 0.3f));
            UIWidget allButtons = Widget("AllButtons", t, 0f);
            Set(gameOver, "_taAllButtons", Fade(allButtons.gameObject, 0f, 1f, 0.3f));
            UIButton next = Button("Continue", allButtons.transform, "CONTINUE", On(gui, "OnResetAfterGameOver"));
            UIButton shareButton = Button("ShareScore", allButtons.transform, "SHARE", On(shareSimple, "GetFastShareReward"));
            UIButton board = Button("GameOverLeaderboard", allButtons.transform, "LEADERBOARD", On(gui, "OnLeaderboard"));
            UIButton rateButton = Button("GameOverRate", allButtons.transform, "RATE_TITLE", On(gui, "OnRateApp"));
            // Three button fades are grouped together: continue, leaderboard and rate. The share
            // button's fade is passed on its own, so it can be shown separately from the group.
            Set(gameOver, "_taInAllButtons", new[]
            {
                Fade(next.gameObject, 0f, 1f, 0.3f), Fade(board.gameObject, 0f, 1f, 0.3f), Fade(rateButton.gameObject, 0f, 1f, 0.3f)
            });
            Set(gameOver, "_taShareButton", Fade(shareButton.gameObject, 0f, 1f, 0.3f));
            UIWidget skinInfo = Widget("GameOverSkinInfo", t, 0f);
            Set(gameOver, "_taSkinInfo", Fade(skinInfo.gameObject, 0f, 1f, 0.3f));
            Set(gameOver, "_questionTweenAlpha", Fade(Sprite("Question", skinInfo.transform, "question", 0f).gameObject, 0f, 1f, 0.3f));
            Set(gameOver, "_skinInfoProgressLabel", Label("GameOverSkinProgressLabel", skinInfo.transform, null));
            Set(gameOver, "_skinInfoProgressSlider", Add<UISlider>(Go("GameOverSkinProgress", skinInfo.transform)));
            Set(gameOver, "_taDebugPromo", Fade(Label("DebugPromo", t, null, "promo", 0f).gameObject, 0f, 1f, 0.3f));
            Set(gameOver, "_taDebugInterstetial", Fade(Label("DebugInterstitial", t, null, "interstitial", 0f).gameObject, 0f, 1f, 0.3f));

            // The hop cross-promo panel plays the other game's gates when it shows.
            GameObject hop = Panel("HopPanel", t, 0f, false);
            // Stored in _hopTween as well as given to GUIGameOver, so the debug console later
            // receives the same tween.
            _hopTween = Fade(hop, 0f, 1f, 0.3f);
            Set(gameOver, "_taPanelHop", _hopTween);
            BuildOtherGames(hop, gameOver, gui);

            GameObject ratePanel = Panel("RatePanel", t, 0f);
            Set(rate, "_taMain", Fade(ratePanel, 0f, 1f, 0.3f));
            UIWidget beforeRate = Widget("BeforeRate", ratePanel.transform);
            UIWidget afterRate = Widget("AfterRate", ratePanel.transform, 0f);
            Label("RateCaption", beforeRate.transform, "RATE_TITLE");
            // Five star toggles named "1Star" to "5Star". Each one's onChange calls
            // RateApp.SetStars, and the rate script also gets the toggle array.
            UIToggle[] stars = new UIToggle[5];
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i] = Sprite((i + 1) + "Star", beforeRate.transform, "star").gameObject.AddComponent<UIToggle>();
                stars[i].onChange.Add(On(rate, "SetStars"));
            }
            Button("RateNotNow", beforeRate.transform, "RATE_NOT_NOW", On(rate, "OnNotNow"));
            Label("RateThanks", afterRate.transform, "RATE_THANKS");
            Button("RateSubmit", afterRate.transform, "RATE_SUBMIT", On(rate, "OnSubbmitRate"));
            Set(rate, "_beforeRateWidget", beforeRate);
            Set(rate, "_afterRateWidget", afterRate);
            Set(rate, "_starToggles", stars);

            GameObject fbConnectPanel = Panel("FacebookConnectPanel", t, 0f);
            Set(fbConnect, "_taMain", Fade(fbConnectPanel, 0f, 1f, 0.3f));
            Label("FacebookConnectCaption", fbConnectPanel.transform, "FB_CONNECT");
            Button("FacebookConnect", fbConnectPanel.transform, "FB_CONNECT", On(fbConnect, "OnFacebookConnect"));
            Button("FacebookConnectCancel", fbConnectPanel.transform, null, On(fbConnect, "OnCancel"));

            GameObject fbPanel = Panel("FacebookRewardPanel", t, 0f);
            Set(fbReward, "_taMainPanel", Fade(fbPanel, 0f, 1f, 0.3f));
            // The Facebook reward panel has the same parts as the other offers: an earn button, a
            // price label, an "after" label, a wait widget and particles.
            Set(fbReward, "_gameobjectEarnButton", Button("FacebookReward", fbPanel.transform, "FB_CONNECT_REWARD", On(fbReward, "FBConnectReward")).gameObject);
            Set(fbReward, "_labelBeforePrice", Label("FacebookRewardPrice", fbPanel.transform, null));
            Set(fbReward, "_labelAfterPrice", RewardLabel("FacebookRewardAfter", fbPanel.transform));
            Set(fbReward, "_widgetAfterContainer", Widget("FacebookRewardWait", fbPanel.transform, 0f));
            Set(fbReward, "_particlesTransform", Particles("FacebookRewardParticles", fbPanel.transform));

            GameObject giftPanel = Panel("GiftPanel", t, 0f);
            Set(gift, "_taMainPanel", Fade(giftPanel, 0f, 1f, 0.3f));
            Label("GiftCaption", giftPanel.transform, "GIFT_TITLE");
            Set(gift, "_gameobjectEarnButton", Button("GiftGet", giftPanel.transform, "GET", On(gift, "RewardGift")).gameObject);
            // The gift's video button scales from 0 to 1 in 0.3 s. The gift script keeps its
            // transform, not its GameObject.
            UIButton giftVideo = Button("GiftVideo", giftPanel.transform, "WATCH_VIDEO", On(gift, "ShowVideoReward"));
            Scale(giftVideo.gameObject, Vector3.zero, Vector3.one, 0.3f);
            Set(gift, "_earnVideoButtonTransform", giftVideo.transform);
            Set(gift, "_labelAfterPrice", RewardLabel("GiftAfterPrice", giftPanel.transform));
            Set(gift, "_widgetAfterContainer", Widget("GiftWait", giftPanel.transform, 0f));
            Set(gift, "_widgetNoResult", NoResult("GiftNoResult", giftPanel.transform));
            Set(gift, "_particlesTransform", Particles("GiftParticles", giftPanel.transform));

            GameObject videoPanel = Panel("VideoPanel", t, 0f);
            Set(video, "_taMainPanel", Fade(videoPanel, 0f, 1f, 0.3f));
            // Video has two buttons calling the same handler. The first is stored as the earn
            // button, the second (scaling in from 0) as the rewatch button, and each has its own
            // price label.
            UIButton watch = Button("VideoWatch", videoPanel.transform, "WATCH_VIDEO", On(video, "ShowVideoReward"));
            Set(video, "_gameobjectEarnButton", watch.gameObject);
            Set(video, "_labelBeforePrice", Label("VideoPrice", watch.transform, null));
            UIButton rewatch = Button("VideoRewatch", videoPanel.transform, "WATCH_VIDEO", On(video, "ShowVideoReward"));
            Scale(rewatch.gameObject, Vector3.zero, Vector3.one, 0.3f);
            Set(video, "_earnVideoButtonTransform", rewatch.transform);
            Set(video, "_labelReBeforePrice", Label("VideoRewatchPrice", rewatch.transform, null));
            Set(video, "_labelAfterPrice", RewardLabel("VideoAfterPrice", videoPanel.transform));
            Set(video, "_widgetAfterContainer", Widget("VideoWait", videoPanel.transform, 0f));
            Set(video, "_widgetNoResult", NoResult("VideoNoResult", videoPanel.transform));
            Set(video, "_particlesTransform", Particles("VideoParticles", videoPanel.transform));

            BuildSpinner(t, spinner);

            GameObject shareRewardPanel = Panel("ShareRewardPanel", t, 0f);
            Set(shareReward, "_taMainPanel", Fade(shareRewardPanel, 0f, 1f, 0.3f));
            // The share-for-coins button and its caption are stored as the share "texture" and
            // "caption" objects, with the price label under the button.
            UIButton shareForCoins = Button("ShareForCoins", shareRewardPanel.transform, "SHARE_FOR_COINS", On(shareReward, "GetShareReward"));
            Set(shareReward, "_gameobjectShareTexture", shareForCoins.gameObject);
            Set(shareReward, "_gameobjectCaptionTexture", Label("ShareRewardCaption", shareRewardPanel.transform, "SHARE_FOR_COINS").gameObject);
            Set(shareReward, "_labelBeforePrice", Label("ShareRewardPrice", shareForCoins.transform, null));
            Set(shareReward, "_labelAfterPrice", RewardLabel("ShareRewardAfter", shareRewardPanel.transform));
            Set(shareReward, "_widgetAfterContainer", Widget("ShareRewardWait", shareRewardPanel.transform, 0f));
            Set(shareReward, "_particlesTransform", Particles("ShareRewardParticles", shareRewardPanel.transform));

            GameObject sharePanel = Panel("SharePanel", t, 0f);
            Set(shareSimple, "_taMainPanel", Fade(sharePanel, 0f, 1f, 0.3f));
            Set(shareSimple, "_gameobjectShareTexture", Button("Share", sharePanel.transform, "SHARE", On(shareSimple, "GetShareReward")).gameObject);
            Set(shareSimple, "_gameobjectCaptionTexture", Label("ShareCaption", sharePanel.transform, "SHARE").gameObject);

            GameObject newSkinPanel = Panel("NewSkinPanel", t, 0f);
            Set(newSkin, "_taMainPanel", Fade(newSkinPanel, 0f, 1f, 0.3f));
            Label("NewSkinCaption", newSkinPanel.transform, "NEW_SKIN");
            // The GET button calls the skin manager's OpenNewSkin, not a NewSkin method, so
            // unlocking goes through the skin manager.
            Set(newSkin, "_gameobjectEarnButton", Button("NewSkinGet", newSkinPanel.transform, "GET", On(skins, "OpenNewSkin")).gameObject);
            Set(newSkin, "_widgetResultContainer", Widget("NewSkinWait", newSkinPanel.transform, 0f));
            UIWidget newSkinAfter = Widget("NewSkinResult", newSkinPanel.transform, 0f);
            Label("NewSkinUnlocked", newSkinAfter.transform, "NEW_SKIN_UNLOCKED");
            Set(newSkin, "_widgetAfterContainer", newSkinAfter);
            UISprite newSkinSprite = Sprite("NewSkinSprite", newSkinAfter.transform, "");
            Scale(newSkinSprite.gameObject, new Vector3(0.5f, 0.5f, 1f), Vector3.one, 0.3f);
            Set(newSkin, "_newSkinSprite", newSkinSprite);
            UIButton shareNewSkin = Button("Btn_ShareNewSkin", newSkinAfter.transform, "SHARE", On(shareSimple, "GetFastShareReward"));
            // The share button fades between 1 and 0.3 over 0.4 s; NewSkin keeps this tween as its
            // blink.
            Set(newSkin, "_blinkShareButtonTweenAlpha", Fade(shareNewSkin.gameObject, 1f, 0.3f, 0.4f));
            Set(newSkin, "_particlesTransform", Particles("NewSkinParticles", newSkinPanel.transform));

            // The share screen hangs off the UI root, not the game-over panel, so it is not hidden
            // along with that panel.
            BuildShareScreen(root, gui, share);
        }

        /// <summary>
        /// A reward label starts at alpha 0. It scales from 0.5 to 1 in 0.3 s and has a fade from 1
        /// to 0 over 0.5 s, with 1 as the fifth argument.
        /// </summary>
        static UILabel RewardLabel(string name, Transform parent)
        {
            UILabel label = Label(name, parent, null, "", 0f);
            Scale(label.gameObject, new Vector3(0.5f, 0.5f, 1f), Vector3.one, 0.3f);
            Fade(label.gameObject, 1f, 0f, 0.5f, 1f);
            return label;
        }

        /// <summary>
        /// Returns the fade tween, not the label, because that tween is what the reward scripts
        /// receive as _widgetNoResult.
        /// </summary>
        static TweenAlpha NoResult(string name, Transform parent)
        {
            return Fade(Label(name, parent, "NO_RESULT", "", 0f).gameObject, 0f, 1f, 0.3f);
        }

        static void BuildSpinner(Transform parent, SpinnerVideoReward spinner)
        {
            GameObject panel = Panel("SpinnerPanel", parent, 0f);
            Set(spinner, "_taMainPanel", Fade(panel, 0f, 1f, 0.3f));
            // The first-spin and spin buttons both call ShowVideoReward. The respin button calls
            // Respin and starts inactive.
            Set(spinner, "_gameobjectFirstEarnButton", Button("SpinnerFirstSpin", panel.transform, "SPIN", On(spinner, "ShowVideoReward")).gameObject);
            Set(spinner, "_gameobjectEarnButton", Button("SpinnerSpin", panel.transform, "SPIN", On(spinner, "ShowVideoReward")).gameObject);
            GameObject respin = Button("SpinnerRespin", panel.transform, "RESPIN", On(spinner, "Respin")).gameObject;
            respin.SetActive(false);
            Set(spinner, "_gameobjectReEarnButton", respin);
            Set(spinner, "_labelAfterPrice", RewardLabel("SpinnerAfterPrice", panel.transform));
            Set(spinner, "_widgetNoResult", NoResult("SpinnerNoResult", panel.transform));
            Set(spinner, "_particlesTransform", Particles("SpinnerParticles", panel.transform));
            // Twelve sectors, each with a sprite and a price label. Sector colors follow (1 −
            // i/12, 0.5, i/12): i = 0 gives (1, 0.5, 0), i = 6 gives (0.5, 0.5, 0.5), and i = 11
            // gives about (0.083, 0.5, 0.917).
            UILabel[] labels = new UILabel[12];
            Color[] sectorColors = new Color[12];
            for (int i = 0; i < labels.Length; i++)
            {
                GameObject sector = Go("Sector" + i, panel.transform);
                Sprite("SectorSprite" + i, sector.transform, "sector");
                labels[i] = Label("SectorPrice" + i, sector.transform, null);
                sectorColors[i] = Rgb(1f - i / 12f, 0.5f, i / 12f);
            }
            Set(spinner, "_priceRevardLabels", labels);
            Set(spinner, "_spinnerSectorColors", sectorColors);
            // The pointer scales from 1 to 1.2 in 0.2 s. Both the pointer and its flicker child
            // start inactive.
            GameObject pointer = Sprite("SpinnerPointer", panel.transform, "pointer").gameObject;
            Scale(pointer, Vector3.one, new Vector3(1.2f, 1.2f, 1f), 0.2f);
            Sprite("SpinnerFlicker", pointer.transform, "flicker").gameObject.SetActive(false);
            pointer.SetActive(false);
            Set(spinner, "_spinnerTransform", pointer.transform);
            // Twelve reward amounts, from 10 to 100, one per sector label in the same order.
            Set(spinner, "_videoReward", new[] { 10, 15, 20, 25, 30, 35, 40, 45, 50, 60, 75, 100 });
        }

        /// <summary>
        /// Builds the cross-promo panel's content on the hop panel itself.
        /// </summary>
        static void BuildOtherGames(GameObject hop, GUIGameOver gameOver, GUIController gui)
        {
            OtherGames other = Add<OtherGames>(hop);
            Transform t = hop.transform;
            TweenPosition[] worlds = new TweenPosition[2];
            TweenPosition[] gates = new TweenPosition[3];
            // Two world sprites, each with a 0.6 s move. World 0 moves to y = 100 and world 1 to y
            // = 200.
            for (int i = 0; i < worlds.Length; i++)
            {
                worlds[i] = Tween<TweenPosition>(Sprite("World" + i, t, "world").gameObject, 0.6f);
                worlds[i].to = new Vector3(0f, 100f * (i + 1), 0f);
            }
            // Three gates slide in from x = −300 to x = 0 at heights 0, 50 and 100. Their third
            // Tween arguments are 0, 0.2 and 0.4, so each gate starts a step after the one before.
            for (int i = 0; i < gates.Length; i++)
            {
                gates[i] = Tween<TweenPosition>(Sprite("Gate" + i, t, "gate").gameObject, 0.5f, 0.2f * i);
                gates[i].from = new Vector3(-300f, 50f * i, 0f);
                gates[i].to = new Vector3(0f, 50f * i, 0f);
            }
            Set(other, "_worldsTweenPositions", worlds);
            Set(other, "_gatesTweenPositions", gates);
            Set(other, "_colors", new[] { Rgb(0.9f, 0.3f, 0.3f), Rgb(0.3f, 0.9f, 0.3f), Rgb(0.3f, 0.3f, 0.9f), Rgb(0.9f, 0.9f, 0.3f) });
            // Twelve tile sprites that OtherGames recolors from its four colors.
            UISprite[] colored = new UISprite[12];
            for (int i = 0; i < colored.Length; i++)
                colored[i] = Sprite("HopColored" + i, t, "tile");
            Set(other, "_colorizeSprites", colored);
            // Five audio sources on the hop panel, with clips "hop0" to "hop4".
            AudioSource[] sources = new AudioSource[5];
            for (int i = 0; i < sources.Length; i++)
            {
                sources[i] = Add<AudioSource>(hop);
                sources[i].clip = new AudioClip("hop" + i);
            }
            Set(other, "_audioSources", sources);
            // Ten ring fields, set by name. Substring(5) drops "_ring", so "_ring1_1" becomes the
            // sprite "Ring1_1".
            string[] rings = { "_ring1_1", "_ring1_2", "_ring2_1", "_ring2_2", "_ring3_1", "_ring3_2", "_ring4_1", "_ring4_2", "_ring5_1", "_ring5_2" };
            foreach (string ring in rings)
                Set(other, ring, Sprite("Ring" + ring.Substring(5), t, "ring"));
            Button("OpenHop", t, "OTHER_GAME", On(gameOver, "OnOpenHophophop"));
            UIButton no = Button("HopNo", t, "CONTINUE", On(gui, "OnResetAfterGameOver"));
            // The Continue button on the hop panel calls the same reset handler as the game-over
            // Continue. Its fade runs from 0 to 1 over 0.5 s, with 1 as the fifth argument.
            Set(other, "_taButtonNO", Fade(no.gameObject, 0f, 1f, 0.5f, 1f));
        }

        static void BuildShareScreen(Transform root, GUIController gui, ShareController share)
        {
            // The share fade panel runs from 1 to 0 in 0.4 s, and the main panel fades in over 0.3
            // s with 0.2 as the fifth argument.
            Set(share, "_taFadePanel", Fade(Panel("ShareFade", root, 0f), 1f, 0f, 0.4f));
            GameObject main = Panel("ShareMain", root, 0f);
            Set(share, "_taMainPanel", Fade(main, 0f, 1f, 0.3f, 0.2f));
            GameObject scorePanel = Panel("ShareScore", root, 0f);
            Set(share, "_taScorePanel", Fade(scorePanel, 0f, 1f, 0.3f));
            Set(gui, "_labelScoresForShare", Label("ShareScoreLabel", scorePanel.transform, null, "0"));
            // The close button starts inactive; ShareController holds it as its share button
            // object.
            GameObject close = Button("ShareClose", main.transform, null, On(share, "HideShare")).gameObject;
            close.SetActive(false);
            Set(share, "_gameobjectShareButton", close);
            GameObject container = Widget("ShareContainer", main.transform).gameObject;
            // The container's scale has its delay set to 0.2 directly. Its position (from y =
            // −200) and rotation (from −10°) tweens get 0.2 as their third argument, so all three
            // can start together.
            TweenScale containerScale = Scale(container, new Vector3(0.5f, 0.5f, 1f), Vector3.one, 0.3f);
            containerScale.delay = 0.2f;
            TweenPosition containerPosition = Tween<TweenPosition>(container, 0.3f, 0.2f);
            containerPosition.from = new Vector3(0f, -200f, 0f);
            TweenRotation containerRotation = Tween<TweenRotation>(container, 0.3f, 0.2f);
            containerRotation.from = new Vector3(0f, 0f, -10f);
            Set(share, "_tsContainerShareTexture", containerScale);
            Transform c = container.transform;
            Set(share, "_shareTexture", Add<UITexture>(Go("ShareTexture", c)));
            // Ten share sprites, all using the "share" sprite. Substring(6) drops "_share", so
            // "_shareSkinTrail" becomes the object "ShareSkinTrail".
            foreach (string field in new[] { "_shareBackground", "_shareForeground", "_shareForeground1", "_shareForeground2",
                "_shareBackgroundColor", "_shareBackgroundColor1", "_shareBackgroundColor2", "_shareSkin", "_shareSkinTrail", "_shareParticles" })
                Set(share, field, Sprite("Share" + field.Substring(6), c, "share"));
            Set(share, "_shareLabel", Label("ShareLabel", c, null, "", 0f));
        }

        /// <summary>
        /// Builds the debug panel, the speed label, the test-build label and the debug console, and
        /// gives the hero its speed label.
        /// </summary>
        static void BuildDebug(Transform root, GameObject managers, DebugSettings debug, Transform skinParent)
        {
            GameObject panel = Panel("DebugPanel", root, 1f);
            Transform t = panel.transform;
            Label("DebugTitle", t, "DEBUG_TITLE");
            // Each input calls its own DebugSettings setter. The script also keeps the inputs so
            // it can show the current values.
            Set(debug, "_speedNormalInput", Input("SpeedNormal", t, On(debug, "OnSetSpeedNormal")));
            Set(debug, "_speedMaxInput", Input("SpeedMax", t, On(debug, "OnSetSpeedMax")));
            Set(debug, "_speedToMaxInput", Input("SpeedToMax", t, On(debug, "OnSetSpeedToMax")));
            Set(debug, "_numberTurnsForUpSpeedInput", Input("TurnsForUpSpeed", t, On(debug, "OnSetTurnsForUpSpeed")));
            Set(debug, "_numberTurnsUpSpeedInput", Input("TurnsUpSpeed", t, On(debug, "OnSetTurnsUpSpeed")));
            // Only the Facebook toggle starts on; the other three start off.
            Set(debug, "_useDownSpeedToggle", Toggle("UseDownSpeed", t, null, false, On(debug, "OnOpenAdvancedSettings")));
            Set(debug, "_showSpeedLabelToggle", Toggle("ShowSpeedLabel", t, null, false, On(debug, "OnShowSpeedLabel")));
            Set(debug, "_facebookEnableToggle", Toggle("FacebookEnable", t, null, true, On(debug, "SetStateFacebook")));
            Set(debug, "_backgroundTiledToggle", Toggle("BackgroundTiled", t, null, false, On(debug, "OnEnableBackground")));
            Set(debug, "_lockSprite", Sprite("DownSpeedLock", t, "lock"));
            Button("AddCoins100", t, null, On(debug, "OnAddCoins"));
            Button("OpenAllSkins", t, null, On(debug, "OnOpenAllSkin"));
            Button("CloseAllSkins", t, null, On(debug, "OnCloseAllSkin"));
            Button("ResetToDefault", t, null, On(debug, "ResetToDefault"));
            Button("CloseDebug", t, null, On(debug, "OnCloseSettings"));
            Add<FPSDisplay>(Go("Fps", t));
            // The panel is turned off only after all its children are added. The Settings button's
            // OnOpenSettings handler is wired to DebugSettings.
            panel.SetActive(false);

            // The speed label shows the hero's speed; its second child the slow-down marker.
            UILabel speedLabel = Label("SpeedLabel", root, null, "", 0f);
            Label("SpeedLabelShadow", speedLabel.transform, null);
            Label("SpeedMaxLabel", speedLabel.transform, null, "MAX", 0f);
            Set(debug, "_speedLabel", speedLabel);
            // The hero and DebugSettings share one label. _hero must already be set by Build, or
            // this assignment has no hero to reach.
            Set(_hero, "_speedLabel", speedLabel);
            GameObject testBuild = Label("TestBuild", root, null, "TEST BUILD").gameObject;
            // Starts hidden; DebugSettings receives it, and the test-build flag was set on the
            // game controller in Build.
            testBuild.SetActive(false);
            Set(debug, "_testBuild", testBuild);

            GameObject console = Go("DebugConsole", null);
            MyDebugConsole debugConsole = Add<MyDebugConsole>(console);
            Set(debugConsole, "_skinParent", skinParent);
            // Reads the hop tween stored by BuildGameOver, so the console gets the same tween as
            // GUIGameOver.
            Set(debugConsole, "_taPanelHop", _hopTween);
        }
    }
}
