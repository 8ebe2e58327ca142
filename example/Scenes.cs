// The game's scenes, built in code from blank placeholders (no art, no scene files), with the
// objects, names, layers and wiring that the scripts look up.
using System;
using System.Collections.Generic;
using CustomPhysicsCast;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Layer numbers used both for the names given below and for the bit masks built by layers();
    /// TrunkLayer 8 is the bit 1 &lt;&lt; 8 = 256.
    /// </summary>
    public const int TrunkLayer = 8, PlatformLayer = 9, IgnoredLayer = 10;

    public static void Register()
    {
        // Names the three layers, then maps each scene name to the method that builds that scene.
        Host.NameLayer(TrunkLayer, "Trunk");
        Host.NameLayer(PlatformLayer, "Platform");
        Host.NameLayer(IgnoredLayer, "Ignored");
        Host.RegisterScene("GameScene", gameScene);
        Host.RegisterScene("IAP", iapScene);
        Host.RegisterScene("CastSamples", castSamples);
        Host.RegisterScene("Prototypes", prototypes);
    }

    // ---- helpers ----
    public static GameObject make(string name, Transform parent, float x, float y, params Type[] types)
    {
        // Creates the object with the given component types and parents it first, then sets
        // position, so x and y are world coordinates and not offsets from the parent.
        GameObject go = new GameObject(name, types);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject ui(string name, Transform parent, float width, float height, float x = 0, float y = 0)
    {
        // The object is placed at world 0,0 by make; its visible spot comes from anchoredPosition
        // and its size from sizeDelta.
        GameObject go = make(name, parent, 0, 0, typeof(RectTransform));
        RectTransform rect = (RectTransform)go.transform;
        rect.sizeDelta = new Vector2(width, height);
        rect.anchoredPosition = new Vector2(x, y);
        return go;
    }

    static Text text(GameObject go, string value, float alpha = 1)
    {
        Text t = go.AddComponent<Text>();
        t.text = value;
        // Always white, so alpha alone decides visibility: alpha 0 gives a label that exists but
        // is hidden, such as ScoreText.
        t.color = new Color(1, 1, 1, alpha);
        return t;
    }

    static Button button(GameObject go, UnityEngine.Events.UnityAction onClick)
    {
        // An Image is added before the Button so that the button has a graphic; the click handler
        // is added as a listener.
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// Adds a component, lets the caller set its fields in the callback and returns it, so a
    /// configured component can be kept in a variable for later wiring.
    /// </summary>
    static T with<T>(GameObject go, Action<T> set) where T : Component
    {
        T c = go.AddComponent<T>();
        set(c);
        return c;
    }

    static LayerMask layers(params int[] list)
    {
        int mask = 0;
        // ORs one bit per layer: layers(0, TrunkLayer, PlatformLayer) is 1 + 256 + 512 = 769, and
        // an empty list gives 0.
        foreach (int layer in list) mask |= 1 << layer;
        return mask;
    }

    /// <summary>
    /// An object with only a BoxCollider2D of the given size, as a trigger or a solid, on the given
    /// layer (layer 0 by default).
    /// </summary>
    static GameObject box(string name, Transform parent, float x, float y, float width, float height, bool trigger, int layer = 0)
    {
        GameObject go = make(name, parent, x, y);
        go.layer = layer;
        with<BoxCollider2D>(go, c => { c.size = new Vector2(width, height); c.isTrigger = trigger; });
        return go;
    }

    /// <summary>
    /// Adds a Rigidbody2D; a gravity of 0 keeps the body from falling on its own.
    /// </summary>
    static GameObject body(GameObject go, float gravity = 1)
    {
        with<Rigidbody2D>(go, rb => rb.gravityScale = gravity);
        return go;
    }

    static GameObject wing(string name, Transform bird, float x)
    {
        // A child placed beside the bird at the same height in world terms: a bird at 0,0 with x =
        // -0.5 puts the wing at -0.5,0.
        return make(name, bird, bird.position.x + x, bird.position.y);
    }

    // ---- prefabs ----
    static GameObject sprite<T>(string name, float time) where T : GameSprite
    {
        GameObject go = make(name, null, 0, 0);
        go.AddComponent<SpriteRenderer>();
        // Both tutorial sprite types start white at scale one; the time argument becomes the blink
        // time for Tap, and for Hold the expand time with half of it as fade time, e.g. 1 gives a
        // fade of 0.5.
        GameSprite s = go.AddComponent<T>();
        s.startSpriteColor = Color.white;
        s.startScale = Vector3.one;
        if (s is Tap) { Tap tap = (Tap)s; tap.blinkTime = time; tap.expandScale = new Vector3(1.5f, 1.5f, 1); }
        if (s is Hold) { Hold hold = (Hold)s; hold.expandTime = time; hold.fadeTime = time / 2; hold.expandScale = new Vector3(1.5f, 1.5f, 1); }
        return Host.MakePrefab(go);
    }

    static CustomPhysicsRaycast2D ray(string name, GameObject origin, float x, float y, LayerMask mask)
    {
        // The target is a child of the origin placed at world x,y, and the cast gets one layer
        // mask.
        GameObject target = make(name + "Target", origin.transform, x, y);
        return new CustomPhysicsRaycast2D { Name = name, RayOrigin = origin, RayTarget = target, LayerMaskList = new List<LayerMask> { mask }, GizmoColor = Color.white };
    }

    public static GameObject birdPrefab()
    {
        GameObject bird = make("Bird", null, 0, 0);
        // The Player tag is what TriggerGameStart and TriggerPlayerDeath check for; gravity 0
        // keeps the bird in place at the start.
        bird.tag = "Player";
        body(bird, 0);
        with<CircleCollider2D>(bird, c => c.radius = 0.5f);
        bird.AddComponent<AudioSource>();
        // Solid ground for the downward casts is the default, trunk and platform layers; the
        // upward cast leaves out the default layer.
        LayerMask solid = layers(0, TrunkLayer, PlatformLayer);
        with<Bird>(bird, b =>
        {
            b.DownwardCast = ray("DownwardCast", bird, 0, -1.5f, solid);
            b.RelativeDownwardCast = ray("RelativeDownwardCast", bird, 0, -1.5f, solid);
            b.RelativeUpwardCast = ray("RelativeUpwardCast", bird, 0, 1.5f, layers(TrunkLayer, PlatformLayer));
            // Only RelativeDownwardCast is switched to local position; the other two casts keep
            // the default.
            b.RelativeDownwardCast.IsLocalPosition = true;
        });
        with<BirdMovementLogic>(bird, m =>
        {
            m.WingLeft = wing("WingLeft", bird.transform, -0.5f);
            m.WingRight = wing("WingRight", bird.transform, 0.5f);
            // The wing rotations mirror each other, with the left taking WingSpan and the right
            // its negation, read from the component as it is at this point.
            m.WingLeft.transform.localRotation = Quaternion.Euler(m.WingSpan);
            m.WingRight.transform.localRotation = Quaternion.Euler(m.WingSpan * -1);
            m.UpsideDownLowerLimit = 120;
            m.UpsideDownUpperLimit = 240;
        });
        bird.AddComponent<BirdMovementInput>();
        with<BirdSounds>(bird, s => s.chirpingClips = new[] { AudioClip.Create("Chirp1", 0.3f), AudioClip.Create("Chirp2", 0.3f), AudioClip.Create("Chirp3", 0.3f) });
        with<BirdStartScene>(bird, s => { s.forceStrength = 5; s.torqueStrength = 2; });
        with<TextTutorialGenerator>(bird, t =>
        {
            // The three arrays are read by index together, so Tap, Hold and Release each have
            // their own offset and wait time, and all three must stay the same length.
            t.tutorialTexts = new[] { sprite<Tap>("Tap", 0.5f), sprite<Hold>("Hold", 1f), sprite<Hold>("Release", 1f) };
            t.fixedPosOffsets = new[] { new Vector3(1.5f, 0.5f, 0), new Vector3(0, 1.5f, 0), new Vector3(0, 1.5f, 0) };
            t.waitTime = new[] { 1f, 1f, 1f };
        });
        return Host.MakePrefab(bird);
    }

    static GameObject rock(string name)
    {
        // A falling, Droppable-tagged body that PhysicsObject gives a 50 percent spawn chance.
        GameObject go = body(make(name, null, 0, 0));
        go.tag = "Droppable";
        with<CircleCollider2D>(go, c => c.radius = 0.3f);
        with<PhysicsObject>(go, p => p.spawnChance = 50);
        return Host.MakePrefab(go);
    }

    /// <summary>A platform: a RectTransform of a height with its ledge, trunk, revive point and spawn trigger.</summary>
    public static GameObject platform(string name, string tag, float height, bool obstacles, string folder)
    {
        // Children are placed from the height: with height 12 the revive point sits at y -4, the
        // spawn trigger at 5, the ledge at -5.5 and the trunk spans the full height at x 5.5.
        GameObject p = ui(name, null, 12, height);
        p.tag = tag;
        make("RevivePoint", p.transform, 0, -height / 2 + 2);
        box("SpawnTrigger", p.transform, 0, height / 2 - 1, 12, 1, true);
        box("Ledge", p.transform, -3, -height / 2 + 0.5f, 6, 1, false, PlatformLayer);
        box("Trunk", p.transform, 5.5f, 0, 1, height, false, TrunkLayer);
        if (obstacles)
        {
            // Only obstacle platforms get the controller, the rock spawner, the bush and the
            // branch; the start platform has none of them.
            p.AddComponent<ObstacleController>();
            GameObject spawner = make("Spawner", p.transform, 3, height / 2 - 2);
            spawner.tag = "Spawner";
            with<ShootGenerator>(spawner, g =>
            {
                // Two rock prefabs, one named Rock and one named Cone, each built by rock().
                g.stuff = new[] { rock("Rock"), rock("Cone") };
                g.coneAngles = new[] { -15f, 0f, 15f };
                g.waitTimeToSpawn = 3;
                g.impulseForce = 2;
                g.forceDirection = new Vector2(0.2f, 1);
            });
            GameObject holder = make("BushHolder", p.transform, -4, 0);
            // The bush is set at the same world point as its holder, -4,0, so it sits at the
            // holder's origin.
            GameObject bush = box("Bush", holder.transform, -4, 0, 2, 1, true);
            bush.tag = "Droppable";
            bush.AddComponent<Bush>();
            // The branch is on the platform layer, so the bird's solid casts find it;
            // BranchPhysics lets it lose friction under the bird and fall.
            box("Branch", p.transform, 0, 1, 3, 0.5f, false, PlatformLayer).AddComponent<BranchPhysics>();
        }
        return Host.MakePrefab(p, folder);
    }

    /// <summary>The DataController root of GameScene, IAP and Prototypes, built as one prefab would be.</summary>
    public static DataController dataController()
    {
        // Builds the bird prefab and the platform prefabs in the resource folders whose names
        // DataController holds, so those fields must already be set when this runs.
        DataController data = make("DataController", null, 0, 0).AddComponent<DataController>();
        data.playerBird = birdPrefab();
        data.difficultyIncreaseMinHeight = 50;
        data.difficultyIncreaseMaxHeight = 100;
        platform("StartPlatform", "StartPlatform", 12, false, data.startPlatformResourceFolder);
        for (int level = 0; level < data.levelsOfDifficulty; level++)
        {
            // Two platforms per difficulty level in a subfolder named by the level number: three
            // levels give six platforms, Platform0_0 to Platform2_1, in folders /0 to /2.
            for (int i = 0; i < 2; i++) platform("Platform" + level + "_" + i, "Platform", 12, true, data.platformResourceFolder + "/" + level);
        }
        return data;
    }

    // ---- GameScene ----
    static void gameScene()
    {
        // The DataController comes first; the managers, camera, triggers and UI follow it.
        dataController();

        GameObject managers = make("Managers", null, 0, 0);
        managers.AddComponent<ManagerController>().playBGM = AudioClip.Create("BGM", 60);
        GameObject camera = make("Camera", managers.transform, 0, 2);
        camera.tag = "MainCamera";
        with<Camera>(camera, c => c.orthographicSize = 8);
        camera.AddComponent<StartCamera>();
        // Only StartCamera is enabled on the camera at load; the play camera, the height score and
        // the high-score display start disabled.
        camera.AddComponent<PlayCamera>().enabled = false;
        camera.AddComponent<HeightScore>().enabled = false;
        with<DisplayHighScoreEvent>(camera, d => { d.scoreDisplayInterval = 20; d.enabled = false; });
        GameObject bgm = make("BGM", managers.transform, 0, 0, typeof(AudioSource));
        SoundManager sound = bgm.AddComponent<SoundManager>();
        make("Advertisement", managers.transform, 0, 0, typeof(AdManager));
        make("Input", managers.transform, 0, 0, typeof(KeyboardInput), typeof(MobileInput), typeof(StartGameEvent), typeof(restartGame));
        with<NewPlatformGenerator>(make("PlatformGenerator", managers.transform, 0, 0), g => g.destroyHeight = 20);
        // The platform generator is looked up by its child name so that NewGeneratorEvent sits on
        // the same object as NewPlatformGenerator.
        managers.transform.Find("PlatformGenerator").gameObject.AddComponent<NewGeneratorEvent>();

        make("StartPoint", null, 0, 2).AddComponent<StartPoint>();
        box("TriggerGameStart", null, 0, -3, 12, 2, true).AddComponent<TriggerGameStart>();
        box("EnterShop", null, -4.5f, 3, 2, 2, true).AddComponent<EnterShop>();
        GameObject deathPlane = box("PlayerCameraDeathPlane", null, 0, -7, 20, 2, true);
        // Both death planes start with their colliders disabled and the camera assigned; the
        // physics plane is solid, not a trigger, and lies 2 units below the player plane.
        deathPlane.GetComponent<BoxCollider2D>().enabled = false;
        PlayerCameraDeathPlane playerDeath = with<PlayerCameraDeathPlane>(deathPlane, d => d.mainCamObject = camera);
        GameObject physicsPlane = box("PhysicsCameraDeathPlane", null, 0, -9, 20, 2, false);
        physicsPlane.GetComponent<BoxCollider2D>().enabled = false;
        with<PhysicsCameraDeathPlane>(physicsPlane, d => { d.mainCamObject = camera; d.deathPlaneOffset = -2; });

        // The UI needs the camera's HeightScore, the player death plane for resetting revives and
        // the sound manager for the mute buttons.
        gameUI(camera.GetComponent<HeightScore>(), playerDeath, sound);
    }

    /// <summary>
    /// Panels that slide in are parked at anchored y -1920, below the 1920-high canvas, and are
    /// given the positions their tweens move to.
    /// </summary>
    static void gameUI(HeightScore heightScore, PlayerCameraDeathPlane playerDeath, SoundManager sound)
    {
        Transform canvas = ui("UI", null, 1080, 1920).transform;

        GameObject score = ui("Score", canvas, 400, 100, 0, 800);
        text(score, "0");
        // The SCORE caption starts at alpha 0, hidden under the score.
        text(ui("ScoreText", score.transform, 400, 50, 0, -60), "SCORE", 0);
        score.AddComponent<ScoreUIElement>();

        GameObject highScore = ui("HighScore", canvas, 400, 100, 0, 650);
        text(highScore, "0");
        ui("NewBest", highScore.transform, 200, 50, 0, -60).SetActive(false);

        GameObject restart = ui("Restart", canvas, 1080, 300, 0, -1920);
        with<RestartUIElement>(restart, r => r.moveUpTweenEndValue = new Vector2(0, -600));
        // Restarting calls resetRevived on the death plane before restarting the map, as the pause
        // panel's Restart_UI button does too.
        button(ui("RestartButton", restart.transform, 300, 100), () => { playerDeath.resetRevived(); restart.GetComponent<RestartUIElement>().restartCurrentMap(0.5f); });
        // The restart panel must exist before this line, because its RestartUIElement becomes the
        // high score's death menu.
        with<HighScoreUIElement>(highScore, h => { h.newBest = highScore.transform.Find("NewBest").gameObject; h.heightScore = heightScore; h.deathMenu = restart.GetComponent<RestartUIElement>(); });

        GameObject revive = ui("Revive", canvas, 500, 150, -270, -1920);
        text(ui("ReviveText", revive.transform, 500, 100), "Revive (5 eggots)");
        // The egg revive moves between y -250 when shown and -1920 when hidden, on the left at x
        // -270; the ad revive mirrors it at x 270.
        ReviveUIElement eggRevive = with<ReviveUIElement>(revive, r => { r.moveUpTweenEndValue = new Vector2(-270, -250); r.moveDownTweenEndValue = new Vector2(-270, -1920); });
        button(revive, () => eggRevive.reviveCondition(1f));

        GameObject adRevive = ui("AdRevive", canvas, 500, 150, 270, -1920);
        text(ui("ReviveText", adRevive.transform, 500, 100), "Revive (Watch an ad!)");
        ReviveUIAdElement adElement = with<ReviveUIAdElement>(adRevive, r => { r.moveUpTweenEndValue = new Vector2(270, -250); r.moveDownTweenEndValue = new Vector2(270, -1920); });
        button(adRevive, () => adElement.reviveCondition(1f));

        GameObject menu = ui("ReviveMenu", canvas, 1080, 400, 0, -1920);
        text(ui("ReviveText", menu.transform, 600, 100, 0, 100), "Revive?");
        ReviveMenuUIElement menuElement = with<ReviveMenuUIElement>(menu, r => r.moveDownTweenEndValue = new Vector2(0, -1920));
        // The revive menu offers the egg and the ad revive, each through its own handler.
        button(ui("ReviveEggButton", menu.transform, 300, 100, -200, -50), () => menuElement.reviveCondition(1f));
        button(ui("ReviveAdButton", menu.transform, 300, 100, 200, -50), () => menuElement.reviveAdCondition(1f));

        GameObject reviveButton = ui("ReviveButton", canvas, 300, 100, 0, -450);
        button(reviveButton, () => eggRevive.reviveCondition(1f));
        // The revive button starts the same egg revive as the Revive panel and gets a NoEggs image
        // child.
        with<ReviveButton>(reviveButton, r => r.noEggs = ui("NoEggs", reviveButton.transform, 100, 100).AddComponent<Image>());

        GameObject countdown = ui("Countdown", canvas, 200, 200, 0, -100);
        text(countdown, "10");
        // Skipping the countdown sends all three revive panels down at once.
        Button skip = button(ui("SkipButton", countdown.transform, 200, 80, 0, -150), () =>
        {
            eggRevive.moveDownUIElement();
            adElement.moveDownUIElement();
            menuElement.moveDownUIElement();
        });
        with<countdownUI>(countdown, c => c.skipButton = skip);

        GameObject playPanel = ui("PlayPanel", canvas, 1080, 1920);
        GameObject pausePanel = ui("PausePanel", canvas, 1080, 1920);
        GameObject pauseButton = ui("PauseButton", playPanel.transform, 100, 100, 450, 850);
        PauseUIElement pause = with<PauseUIElement>(pauseButton, p => { p.playUI = playPanel; p.pauseUI = pausePanel; });
        // The click handler is bound to this PauseUIElement instance, so the component must be
        // added before the button.
        button(pauseButton, pause.displayPause);
        GameObject playButton = ui("PlayButton", pausePanel.transform, 300, 100, 0, 100);
        PlayUIElement play = with<PlayUIElement>(playButton, p => { p.playUI = playPanel; p.pauseUI = pausePanel; });
        button(playButton, play.playGame);
        button(ui("PauseRestartButton", pausePanel.transform, 300, 100, 0, -50), play.restart);
        GameObject restartUI = ui("Restart_UI", pausePanel.transform, 600, 300, 0, -300);
        RestartGameUIElement restartGame = restartUI.AddComponent<RestartGameUIElement>();
        button(restartUI, () => { playerDeath.resetRevived(); restartGame.rotate(0.5f); restartGame.restartCurrentMap(0.5f); });
        // The pause panel starts inactive, so only the play panel with the pause button shows at
        // load.
        pausePanel.SetActive(false);

        GameObject tutorial = ui("Tutorial", canvas, 1080, 400, 0, -600);
        GameObject left = ui("TutorialLeft", tutorial.transform, 500, 400, -270, 0);
        GameObject right = ui("TutorialRight", tutorial.transform, 500, 400, 270, 0);
        // Both tutorial sides get the same image at alpha 0.3 and the same "Tap" text before
        // TutorialManager is given them.
        foreach (GameObject side in new[] { left, right })
        {
            side.AddComponent<Image>();
            text(ui("TutorialText", side.transform, 400, 100), "Tap");
            with<TutorialUIElement>(side, t => { t.startImageColor = new Color(1, 1, 1, 0.3f); t.startTextColor = new Color(1, 1, 1, 1); });
        }
        with<TutorialManager>(tutorial, t => { t.left = left; t.right = right; });

        button(ui("MuteChirpButton", canvas, 100, 100, -450, 850), sound.muteChirping);
        button(ui("MuteBGMButton", canvas, 100, 100, -330, 850), sound.muteBGM);

        // The white screen is added last, as the canvas's last child, over the whole 1080 by 1920
        // area.
        GameObject white = ui("WhiteScreen", canvas, 1080, 1920);
        white.AddComponent<Image>();
        white.AddComponent<GameWhiteTransition>();
    }

    // ---- IAP ----
    static void iapScene()
    {
        // The canvas is moved to 540,960, half of its 1080 by 1920 size.
        dataController();
        Transform canvas = ui("IAPUI", null, 1080, 1920).transform;
        canvas.position = new Vector3(540, 960, 0);

        GameObject scroll = ui("IAPScroll", canvas, 1080, 800);
        IAPScroll scrollElement = scroll.AddComponent<IAPScroll>();
        GameObject content = ui("Content", scroll.transform, 1080, 400);
        content.AddComponent<HorizontalLayoutGroup>();
        ContentController controller = content.AddComponent<ContentController>();
        for (int i = 0; i < 3; i++)
        {
            // Options are spaced 360 apart, at x 0, 360 and 720.
            GameObject option = ui("Option" + i, content.transform, 300, 300, i * 360, 0);
            GameObject mark = ui("Target", option.transform, 320, 320);
            mark.SetActive(false);
            GameObject locked = ui("Lock", option.transform, 100, 100);
            locked.AddComponent<Lock>();
            GameObject price = ui("EggPrice", option.transform, 200, 60, 0, -120);
            text(price, "1 egg");
            price.AddComponent<BuyEgg>();
            Option o = with<Option>(option, x => { x.target = mark; x.locked = locked; x.eggPrice = price; x.birdImage = ui("BirdImage", option.transform, 200, 200); });
            // A copy per pass is needed because C# shares the for variable among all passes, so
            // lambdas capturing i would all see 3 after the loop.
            int index = i;
            button(option, () => { controller.swapActive(index); o.touch(); });
        }

        GameObject egg = ui("ChanceEgg", canvas, 1080, 800);
        text(ui("Roll", egg.transform, 300, 100, 0, 200), "Roll");
        GameObject eggPrice = ui("ChanceEggPrice", egg.transform, 200, 60, 0, -200);
        text(eggPrice, "10 eggots");
        GameObject timer = ui("Timer", egg.transform, 300, 100);
        text(ui("Time", timer.transform, 300, 100), "00:00:00");
        timer.AddComponent<Timer>();
        GameObject confirmation = ui("Confirmation", egg.transform, 600, 300);
        ChanceEgg chance = with<ChanceEgg>(egg, c => { c.eggPrice = eggPrice; c.timer = timer; c.confirmation = confirmation; });
        button(ui("ChanceEggButton", egg.transform, 400, 400), chance.tap);
        button(ui("YesButton", confirmation.transform, 200, 100, -150, -100), chance.yes);
        button(ui("NoButton", confirmation.transform, 200, 100, 150, -100), chance.no);
        // The confirmation starts at zero scale and inactive, and the whole egg panel is inactive,
        // so the scroll view shows first.
        confirmation.transform.localScale = new Vector3(0, 0, 1);
        confirmation.SetActive(false);
        egg.SetActive(false);

        GameObject scrollButton = ui("ScrollButton", canvas, 400, 150, -270, -850);
        GameObject eggButton = ui("EggButton", canvas, 400, 150, 270, -850);
        LowerButtons toScroll = scrollButton.AddComponent<LowerButtons>();
        LowerButtons toEgg = eggButton.AddComponent<LowerButtons>();
        // Each lower button disables itself for 0.5 and the other for 1, then one panel moves away
        // and the other moves in.
        button(scrollButton, () => { toScroll.disableWhileMoving(0.5f); toEgg.disableWhileMoving(1f); chance.moveAndDisable(); scrollElement.moveAndEnable(); });
        button(eggButton, () => { toEgg.disableWhileMoving(0.5f); toScroll.disableWhileMoving(1f); scrollElement.moveAndDisable(); chance.moveAndEnable(); });

        GameObject white = ui("WhiteScreen", canvas, 1080, 1920);
        white.AddComponent<Image>();
        white.AddComponent<ShopWhiteTransition>();

        GameObject back = ui("BackButton", canvas, 150, 150, -450, 850);
        BackToGame backToGame = back.AddComponent<BackToGame>();
        // The back button returns to the game with 0.5 as its argument.
        button(back, () => backToGame.backToGame(0.5f));
    }

    // ---- CastSamples ----
    static GameObject sampleObject(string name, float x, float y)
    {
        // A 1 by 1 solid box on the default layer with a gravity-free body, used as a cast origin.
        GameObject go = body(box(name, null, x, y, 1, 1, false), 0);
        return go;
    }

    static void castSamples()
    {
        // Targets on the default, trunk and ignored layers stand in a column at x 5, with one more
        // on the platform layer at 8,-4.
        box("TargetDefault", null, 5, 4, 1, 1, false);
        box("TargetTrunk", null, 5, 0, 1, 1, false, TrunkLayer);
        box("TargetIgnored", null, 5, -4, 1, 1, false, IgnoredLayer);
        box("TargetPlatform", null, 8, -4, 1, 1, false, PlatformLayer);
        GameObject far = make("FarPoint", null, 10, 4);

        GameObject boxSample = sampleObject("BoxSample", 0, 4);
        // The box cast aims at FarPoint and holds two masks, one for the default layer and one for
        // the trunk layer.
        with<Sample2DBoxcast>(boxSample, s => s.CustomBoxcast2DList.Add(new CustomPhysicsBoxcast2D
        {
            Name = "SampleBoxcast", BoxOrigin = boxSample, BoxTarget = far, BoxSize = new Vector3(1, 1, 0),
            LayerMaskList = new List<LayerMask> { layers(0), layers(TrunkLayer) }, GizmoColor = Color.white
        }));

        GameObject circleSample = sampleObject("CircleSample", 0, 0);
        // The circle's target is a child at world 10,0, and this cast alone sets IsLocalPosition.
        GameObject circleTarget = make("CircleTarget", circleSample.transform, 10, 0);
        with<Sample2DCirclecast>(circleSample, s => s.CustomCirclecast2DList.Add(new CustomPhysicsCirclecast2D
        {
            Name = "CentreCircle", IsLocalPosition = true, CircleOrigin = circleSample, CircleTarget = circleTarget, CircleRadius = 0.5f,
            LayerMaskList = new List<LayerMask> { layers(0), layers(TrunkLayer) }, GizmoColor = Color.white
        }));

        GameObject capsuleSample = sampleObject("CapsuleSample", 0, -4);
        GameObject capsuleTarget = make("CapsuleTarget", null, 10, -4);
        // This cast sets IsIgnoreLayers and holds only the ignored layer's mask.
        with<Sample2DCapsulecast>(capsuleSample, s => s.CustomCapsulecast2DList.Add(new CustomPhysicsCapsulecast2D
        {
            Name = "SampleCapsulecast", IsIgnoreLayers = true, CapsuleOrigin = capsuleSample, CapsuleTarget = capsuleTarget,
            CapsuleDir2D = CapsuleDirection2D.Vertical, CapsuleMesh = new Mesh(), CapsuleSize = new Vector3(0.5f, 1, 0), CapsuleDistance = 1,
            LayerMaskList = new List<LayerMask> { layers(IgnoredLayer) }, GizmoColor = Color.white
        }));
    }

    // ---- Prototypes ----
    static void prototypes()
    {
        // Reuses the game's DataController but replaces its playerBird below.
        DataController data = dataController();
        // Solid ground on the default layer under both birds.
        box("ground", null, 0, -4, 20, 1, false);

        // The player's bird, which DataController spawns and cameraCtrl follows.
        GameObject keyboardBird = body(make("KeyboardBird", null, -3, 0));
        with<CircleCollider2D>(keyboardBird, c => c.radius = 0.5f);
        with<birdKeyboard2>(keyboardBird, b => { b.wingLeft = wing("WingLeft", keyboardBird.transform, -0.5f); b.wingRight = wing("WingRight", keyboardBird.transform, 0.5f); });
        data.playerBird = Host.MakePrefab(keyboardBird);

        // The second bird is placed in the scene directly, with birdDebug added to it.
        GameObject ctrl = body(make("CtrlBird", null, 3, 0));
        with<CircleCollider2D>(ctrl, c => c.radius = 0.5f);
        with<ctrlBird>(ctrl, b => { b.wingLeft = wing("WingLeft", ctrl.transform, -0.5f); b.wingRight = wing("WingRight", ctrl.transform, 0.5f); });
        ctrl.AddComponent<birdDebug>();

        box("leftButton", null, -4, 3, 2, 2, false).AddComponent<leftButton>();

        GameObject camera = make("Camera", null, 0, 0);
        camera.tag = "MainCamera";
        with<Camera>(camera, c => c.orthographicSize = 8);
        // The camera is tagged MainCamera and carries cameraCtrl.
        camera.AddComponent<cameraCtrl>();
    }
}
