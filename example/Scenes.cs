// The host's part: builds the game's scenes from its own classes, wired as the scripts expect, as a
// Unity scene file would. Art is blank; texts and names are short placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// This sets the size of the character slots, image arrays and names on the home screen, and
    /// the number of character children under the player.
    /// </summary>
    public const int Characters = 3;

    /// <summary>Registers both scenes and the segment prefabs under Resources "Prefabs/Objects".</summary>
    public static void Register()
    {
        // A scene is registered as a builder under its name. The splash scene is one object with a
        // SplashScreen component, while the start scene is built by BuildStartScreen.
        Host.RegisterScene("SplashScreen", () => Add<SplashScreen>(Obj("SplashScreen")));
        Host.RegisterScene("StartScreen", BuildStartScreen);
        // This registers 26 segment prefabs, Segment0 to Segment25, under one resource path. Of
        // these, the 13 with odd indexes carry spikes.
        for (int i = 0; i < 26; i++) Resources.Register("Prefabs/Objects", Segment(i));
    }

    // ---- shapes ----

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool ui = false, bool active = true)
    {
        var go = new GameObject(name, ui);
        // The parent is set before localPosition, so x and y are relative to the parent, or world
        // values when parent is null. Activation is set last.
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    static GameObject Ui(string name, Transform parent, float x = 0, float y = 0, bool active = true) => Obj(name, parent, x, y, true, active);
    static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();
    /// <summary>
    /// This makes a UI object carrying a Text that shows the given text, or empty text when none is
    /// given.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "") { var t = Add<Text>(Ui(name, parent)); t.text = text; return t; }
    static Image Picture(string name, Transform parent, float x = 0, float y = 0) => Add<Image>(Ui(name, parent, x, y));
    static Animator Animated(string name, Transform parent) => Add<Animator>(Ui(name, parent));

    /// <summary>
    /// The offset moves the box centre from the object's origin. For example, the ground box with w
    /// 50, h 1 and offset (25, -0.5) spans x 0 to 50 and y -1 to 0, so its top lies at the origin's
    /// height.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float w, float h, float ox, float oy, bool trigger = false)
    {
        var box = Add<BoxCollider2D>(go);
        box.size = new Vector2(w, h);
        box.offset = new Vector2(ox, oy);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Prefab(string name) => Host.MakePrefab(Obj(name));

    /// <summary>
    /// Every dialog is added to the given list and gets an Animator before T. Callers then fetch
    /// that Animator with GetComponent to fill the dialog's animation field.
    /// </summary>
    static T Dialog<T>(List<GameObject> list, string name, Transform parent) where T : MyDialog, new()
    {
        var go = Ui(name, parent);
        list.Add(go);
        Add<Animator>(go);
        return Add<T>(go);
    }

    /// <summary>
    /// A star is a 1 by 1 trigger box centred on the star, with a PointStar whose Effect is a child
    /// object of the star.
    /// </summary>
    static GameObject Star(Transform parent, float x, float y)
    {
        var star = Obj("Star", parent, x, y);
        Box(star, 1, 1, 0, 0, true);
        Add<PointStar>(star).Effect = Obj("StarEffect", star.transform);
        return star;
    }

    /// <summary>A 50-long stretch of ground with a star; every odd one has spikes too.</summary>
    static GameObject Segment(int i)
    {
        // The segment's ground top is at y 0. The star at (20, 1) spans y 0.5 to 1.5, just above
        // the ground.
        var segment = Prefab("Segment" + i);
        Add<MyObject>(segment);
        Box(Obj("Ground", segment.transform), 50, 1, 25, -0.5f);
        Star(segment.transform, 20, 1);
        // On odd segments, the spikes at (35, 0.5) have a 1 by 1 trigger box spanning y 0 to 1, so
        // they stand on the ground.
        if (i % 2 == 1)
        {
            var spikes = Obj("Spikes", segment.transform, 35, 0.5f);
            Box(spikes, 1, 1, 0, 0, true);
            Add<InstaKill>(spikes);
        }
        return segment;
    }

    static void Settings(List<GameObject> dialogs, Transform parent)
    {
        // Both the home screen and the run screen build their own Settings dialog through this
        // method. Its SwipeMode and ButtonMode toggles are its children.
        var settings = Dialog<PlayerControl_Settings>(dialogs, "Settings", parent);
        settings.mPanel_Animator = settings.GetComponent<Animator>();
        settings.mSwipeMode = Toggle("SwipeMode", settings.transform);
        settings.mButtonMode = Toggle("ButtonMode", settings.transform);
    }

    static GameObject Toggle(string name, Transform parent)
    {
        var go = Ui(name, parent);
        Add<Image>(go);
        // Each toggle gets an Image and a sprite state whose pressed and disabled sprites are
        // named "pressed" and "off".
        Add<Toggle>(go).spriteState = new SpriteState { pressedSprite = new Sprite { name = "pressed" }, disabledSprite = new Sprite { name = "off" } };
        return go;
    }

    static void Promo(List<GameObject> dialogs, Transform parent)
    {
        // Both screens build their own Promo dialog, with its title, text and image as children.
        var promo = Dialog<PromoDialog>(dialogs, "Promo", parent);
        promo.PromoPanelAnimation = promo.GetComponent<Animator>();
        promo.Promo_Title_Text = Label("PromoTitle", promo.transform);
        promo.Promo_Description_Text = Label("PromoText", promo.transform);
        promo.Promo_Image = Picture("PromoImage", promo.transform);
    }

    // ---- StartScreen ----

    static void BuildStartScreen()
    {
        Add<PlayerPrefManager>(Obj("PlayerPrefManager"));
        Add<PointsManager>(Obj("PointsManager"));
        Add<PluginManager>(Obj("PluginManager"));
        Add<GooglePlayWrapper>(Obj("GooglePlayWrapper"));
        Add<GoogleMobileAdsWrapper>(Obj("GoogleMobileAdsWrapper"));
        Add<UnityAdWrapper>(Obj("UnityAdWrapper"));
        Add<FBWrapper>(Obj("FBWrapper"));
        var soundObject = Obj("SoundManager");
        // Each of the seven sound fields gets its own AudioSource, all on the one SoundManager
        // object.
        var sound = Add<SoundManager>(soundObject);
        sound.JumpAudio = Add<AudioSource>(soundObject);
        sound.HighJumpAudio = Add<AudioSource>(soundObject);
        sound.DieAudio = Add<AudioSource>(soundObject);
        sound.PickUpStarAudio = Add<AudioSource>(soundObject);
        sound.PlayerUnlockAudio = Add<AudioSource>(soundObject);
        sound.ButtonClickAudio = Add<AudioSource>(soundObject);
        sound.BG_Sound = Add<AudioSource>(soundObject);
        var colors = Add<ColorManager>(Obj("ColorManager"));
        colors.Background_Material = new Material { name = "Background" };
        // ColorList and DummyColorList hold the same list object, so a change made through one
        // field shows through the other.
        colors.ColorList = colors.DummyColorList = new List<Color> { new Color(0.2f, 0.6f, 0.9f), new Color(0.9f, 0.5f, 0.2f), new Color(0.4f, 0.8f, 0.4f) };
        Add<TakeScreenShot>(Obj("TakeScreenShot"));
        // Both screens are built here as root objects and handed to GameSceneManager.
        var scenes = Add<GameSceneManager>(Obj("GameSceneManager"));
        scenes.homeScreen = BuildHomeScreen();
        scenes.runScreen = BuildRunScreen();
    }

    static GameObject BuildHomeScreen()
    {
        // The home screen is a UI root with no parent. Its UI manager and a Fading component sit
        // on the same object.
        var home = Ui("homeScreen", null);
        var ui = Add<HomeScreenUIManager>(home);
        Add<Fading>(home);
        ui.TotalJemsText = Label("TotalJems", home.transform);

        var screen = Ui("ChoosePlayerScreen", home.transform);
        // ChoosePlayerScreen is the only screen in the home manager's screen list.
        ui.m_UIScreenList.Add(screen);
        var snap = Add<ChoosePlayerSnap>(screen);
        // These casts need Ui to give its object a RectTransform, or they throw
        // InvalidCastException.
        snap.CentrePanel = (RectTransform)Ui("CentrePanel", screen.transform).transform;
        snap.Panel = (RectTransform)Ui("Panel", screen.transform).transform;
        snap.PlayerList = new Image[Characters];
        snap.UnlockPlayerList = new Image[Characters];
        snap.PlayerNames = new string[Characters];
        for (int i = 0; i < Characters; i++)
        {
            // The slots sit 400 apart along the panel: Slot0 at x 0, Slot1 at 400 and Slot2 at
            // 800. Each slot holds a character image and a lock image, and the characters are
            // named "Runner 0" to "Runner 2".
            var slot = Ui("Slot" + i, snap.Panel, 400 * i);
            snap.PlayerList[i] = Picture("Character" + i, slot.transform);
            snap.UnlockPlayerList[i] = Picture("Locked" + i, slot.transform);
            snap.PlayerNames[i] = "Runner " + i;
        }
        snap.PlayerNameText = Label("PlayerName", screen.transform);

        // PlayerManager and MusicToggleButton share ChoosePlayerScreen's object with
        // ChoosePlayerSnap, while their buttons are separate children.
        var players = Add<PlayerManager>(screen);
        players.PlayButton = Ui("Play", screen.transform);
        players.UnlockButton = Ui("Unlock", screen.transform);
        players.Effect = Ui("UnlockEffect", screen.transform);
        var music = Add<MusicToggleButton>(screen);
        music.musicButton_ON = Ui("MusicOn", screen.transform);
        music.musicButton_OFF = Ui("MusicOff", screen.transform);
        var freeJems = Add<FreeJemHandler>(Ui("FreeJemsButton", screen.transform));
        freeJems.freeJemMask = Ui("FreeJemsMask", freeJems.transform);
        freeJems.freeJemAnimator = freeJems.gameObject.AddComponent<Animator>();

        // The home dialog list ends up holding eight dialogs, in this order: Settings, Promo,
        // NoJemsToUnlock, UnlockPreviousChar, RateDialog, FreeJemsWatchVideo, CollectFreeJems and
        // GameExit.
        var dialogs = ui.m_UIDialogList;
        Settings(dialogs, home.transform);
        Promo(dialogs, home.transform);
        var noJems = Dialog<UI_NoJemsToUnlockPlayer>(dialogs, "NoJemsToUnlock", home.transform);
        noJems.NoJemsToUnlockPlayerPanelAnimation = noJems.GetComponent<Animator>();
        var previous = Dialog<UI_UnLockPreviousChar>(dialogs, "UnlockPreviousChar", home.transform);
        previous.UnlockPreviousPlayerPanelAnimation = previous.GetComponent<Animator>();
        var rate = Dialog<HomeScreeUI_RateDialog>(dialogs, "RateDialog", home.transform);
        rate.UnlockPreviousPlayerPanelAnimation = rate.GetComponent<Animator>();
        var watch = Dialog<HomeScreenUI_FreeJemsWatchVideo>(dialogs, "FreeJemsWatchVideo", home.transform);
        watch.FreeJemsWatchVideoAnimation = watch.GetComponent<Animator>();
        var collect = Dialog<HomeScreeUI_CollectFreeJems>(dialogs, "CollectFreeJems", home.transform);
        collect.WatchOverCollectFreeJemsAnimation = collect.GetComponent<Animator>();
        collect.MoveOut_TotalJems_Text = Label("CollectTotalJems", collect.transform);
        // The gem starts at y -200 and its target is at y 300, 500 units above. The run screen's
        // UseJemsToPlayAgain dialog places them the other way round.
        collect.MoveInGem_A = Ui("Gem", collect.transform, 0, -200);
        collect.DestinationPoint_B = Ui("GemTarget", collect.transform, 0, 300);
        var exit = Dialog<HomeScreenUI_GameExit>(dialogs, "GameExit", home.transform);
        exit.UnlockPreviousPlayerPanelAnimation = exit.GetComponent<Animator>();
        return home;
    }

    static GameObject BuildRunScreen()
    {
        // The run screen root is a plain object, and only its UI branch is built from UI objects.
        var run = Obj("runScreen");
        var game = Add<GameManager>(Obj("GameManager", run.transform));
        game.m_SpwanEffect1 = Prefab("SpawnEffect1");
        game.m_SpwanEffect2 = Prefab("SpawnEffect2");

        // The player stands at (1, 2) and is tagged "Player". Its 1 by 2 box, offset up by 1,
        // spans y 2 to 4, so the object's origin is at its feet.
        var playerObject = Obj("Player", run.transform, 1, 2);
        playerObject.tag = "Player";
        Box(playerObject, 1, 2, 0, 1);
        // The box goes on before the controller, whose Awake fetches the BoxCollider2D of its
        // object.
        var controller = Add<CharacterController2D>(playerObject);
        var player = Add<Player>(playerObject);
        for (int i = 0; i < Characters; i++)
        {
            var character = Obj("Character" + i, playerObject.transform);
            Add<Animator>(character);
            // Each character child has a smaller box with its bottom at the child's origin. The
            // controller ignores colliders whose parent is the player, so these boxes never block
            // its moves.
            Box(character, 0.8f, 1.8f, 0, 0.9f);
            player.Player_List.Add(character);
        }
        player.StarCollectEffect = Obj("StarCollectEffect", playerObject.transform);

        // The camera starts at (3, 4) and is given the player's transform to follow.
        var camera = Add<PlayerFollower>(Obj("Main Camera", run.transform, 3, 4));
        camera.mTargetToFollow = playerObject.transform;
        Add<CheckPoint>(Obj("CheckPoint", run.transform, 3, 0));
        Star(run.transform, 6, 1);
        var start = Add<StartObjectEnable>(Obj("StartObjects", run.transform));
        // StartSign starts inactive. Each of the two start sets holds one star, at (8, 1) and at
        // (9, 2.5).
        start.ObjectList = new[] { Obj("StartSign", run.transform, 2, 3, active: false) };
        start.StartSetList = new[] { Obj("StartSet0", run.transform), Obj("StartSet1", run.transform) };
        Star(start.StartSetList[0].transform, 8, 1);
        Star(start.StartSetList[1].transform, 9, 2.5f);

        // The wall's box spans x -1 to 0 and y 0 to 10, a barrier just left of the player's start.
        var wall = Obj("Wall", run.transform);
        Box(wall, 1, 10, -0.5f, 5);
        var blocks = Add<BlockManager>(Obj("BlockManager", run.transform));
        blocks.m_Block_Set = new List<MyBlock>();
        for (int i = 0; i < 2; i++)
        {
            // Each block is 20 long, and its box, offset by 10, spans x 0 to 20 with its top at y
            // 0, matching length.
            var block = Add<MyBlock>(Prefab("Block" + i));
            block.length = 20;
            Box(block.gameObject, 20, 1, 10, -0.5f);
            blocks.m_Block_Set.Add(block);
        }
        Add<ObjectManager>(Obj("ObjectManager", run.transform));

        // The shield pickup is a trigger at (12, 2.5) and gets the player's controller directly,
        // not through a lookup.
        var shield = Obj("ShieldPower", run.transform, 12, 2.5f);
        Box(shield, 1, 1, 0, 0, true);
        var power = Add<ShieldPower>(shield);
        power.Effect = Prefab("ShieldEffect");
        power._controller = controller;
        // The jump platform's box spans x 17 to 19 with its top at y 0. Landing on it is what
        // makes the controller call the platform.
        var pad = Obj("JumpPlatform", run.transform, 18, 0);
        Box(pad, 2, 0.5f, 0, -0.25f);
        Add<JumpPlatform>(pad);
        var spikes = Obj("Spikes", run.transform, 34, 0.5f);
        Box(spikes, 1, 1, 0, 0, true);
        Add<InstaKill>(spikes);

        // The spawner at (40, 8) aims at (50, 8). At speed 5 a projectile covers those 10 units in
        // 2 seconds, and PathedProjectile destroys it on arrival.
        var spawner = Add<PathedProjectileSpawner>(Obj("ProjectileSpawner", run.transform, 40, 8));
        spawner.Destination = Obj("ProjectileDestination", run.transform, 50, 8).transform;
        spawner.ProjectilePrefab = Prefab("Projectile");
        // The projectile prefab gets its mover, a 0.5 by 0.5 trigger box and InstaKill, so
        // touching it kills.
        Add<PathedProjectile>(spawner.ProjectilePrefab);
        Box(spawner.ProjectilePrefab, 0.5f, 0.5f, 0, 0, true);
        Add<InstaKill>(spawner.ProjectilePrefab);
        spawner.Speed = 5;
        spawner.FireRate = 3;
        Add<RotateBlade>(Obj("Blade", run.transform, 50, 6));
        Add<SwingPend>(Obj("Pendulum", run.transform, 55, 6));
        var path = Add<PathDefinition>(Obj("Path", run.transform, 60, 4));
        // Because the parent is set first, Point0 to Point2 land at world x 60, 63 and 66, with y
        // 4.
        path.Points = new[] { 0, 1, 2 }.Select(i => Obj("Point" + i, path.transform, 3 * i, 0).transform).ToArray();

        BuildRunUI(run.transform);
        return run;
    }

    static void BuildRunUI(Transform run)
    {
        // The UI manager's canvas list ends up, in order: GameOver, Controls, Pause and Start.
        var manager = Add<UI_Manager>(Ui("UI", run));
        var canvases = manager.m_UICanvasList;

        var gameOver = Ui("GameOverCanvas", manager.transform);
        canvases.Add(gameOver);
        var animation = Add<UI_GameOverAnimationController>(gameOver);
        animation.UI_GameOverTopPanel = Animated("TopPanel", gameOver.transform).gameObject;
        animation.UI_GameOverCenterPanel = Animated("CenterPanel", gameOver.transform).gameObject;
        animation.UI_GameOverBottomPanel = Animated("BottomPanel", gameOver.transform).gameObject;
        animation.UI_FreeJem_Panel = Ui("FreeJemsPanel", gameOver.transform);
        var score = Add<UI_ScoreDisplayController>(gameOver);
        score.Score_Text = Label("Score", gameOver.transform);
        score.Star_Text = Label("Stars", gameOver.transform);
        score.Distance_Text = Label("Distance", gameOver.transform);
        score.TotalJems_Text = Label("TotalJems", gameOver.transform);
        score.MoveIn_TotalJems_Text = Label("MoveInTotalJems", gameOver.transform);
        score.MoveOut_TotalJems_Text = Label("MoveOutTotalJems", gameOver.transform);
        score.BestScore_Text = Label("BestScore", gameOver.transform);
        score.BestScore_StampImage = Ui("BestScoreStamp", gameOver.transform);

        var controls = Ui("ControlsCanvas", manager.transform);
        canvases.Add(controls);
        var panels = Add<PlayerUIController>(controls);
        panels.mButton_Panel = Ui("ButtonPanel", controls.transform);
        panels.mSwipe_Panel = Ui("SwipePanel", controls.transform);
        Add<PlayerMoveController>(Ui("Knob", panels.mSwipe_Panel.transform, 200, 200));
        var swipe = Ui("SwipeTutorial", panels.mSwipe_Panel.transform, 150, 400);
        Add<Image>(swipe);
        // The swipe direction image is a sibling of the tutorial under the swipe panel, not its
        // child.
        Add<Swipe_Tutorials>(swipe).Swipe_Direction_Image = Picture("SwipeDirection", panels.mSwipe_Panel.transform, 150, 500);
        var tap = Ui("TapTutorial", panels.mSwipe_Panel.transform, 550, 400);
        Add<Image>(tap);
        Add<Tap_Tutorials>(tap).frames = new[] { new Sprite { name = "tap0" }, new Sprite { name = "tap1" } };

        var pause = Ui("PauseCanvas", manager.transform);
        canvases.Add(pause);
        var pauseAnimation = Add<UI_GamePauseAnimationController>(pause);
        pauseAnimation.UI_GamePauseTextPanel = Animated("PauseText", pause.transform).gameObject;
        pauseAnimation.UI_GamePauseButtonPanel = Animated("PauseButtons", pause.transform).gameObject;

        var startCanvas = Ui("StartCanvas", manager.transform);
        canvases.Add(startCanvas);
        // The fade group is a CanvasGroup on the start canvas itself.
        Add<StartFadeOut>(startCanvas).FadeOutGroup = Add<CanvasGroup>(startCanvas);
        Add<RotateLoadingImage>(Ui("LoadingImage", startCanvas.transform));

        var dialogs = manager.m_UIDialogList;
        Settings(dialogs, manager.transform);
        var useJems = Dialog<UI_UseJemsToPlayAgainController>(dialogs, "UseJemsToPlayAgain", manager.transform);
        useJems.UseJemsToPlayAgainAnimation = useJems.GetComponent<Animator>();
        useJems.requiredJemCount = Label("RequiredJems", useJems.transform);
        useJems.MoveInGem_A = Ui("Gem", useJems.transform, 0, 300);
        useJems.DestinationPoint_B = Ui("GemTarget", useJems.transform, 0, -200);
        var noJems = Dialog<UI_NoJems_WatchVideoOrWait>(dialogs, "NoJems_WatchVideoOrWait", manager.transform);
        noJems.NoJems_WatchVideoOrWaitPanelAnimation = noJems.GetComponent<Animator>();
        noJems.NoJems_StillWaitForAMinPanel = Ui("StillWaitPanel", noJems.transform);
        // The wait timer's text is a child of the still-wait panel that carries the timer.
        Add<UI_WaitForAMinTimer>(noJems.NoJems_StillWaitForAMinPanel).WaitTimerText = Label("WaitTimer", noJems.NoJems_StillWaitForAMinPanel.transform);
        noJems.NoJems_WaitOverPlayAgainPanel = Ui("PlayAgainPanel", noJems.transform);
        var collect = Dialog<UI_WatchOverCollectJems>(dialogs, "WatchOverCollectJems", manager.transform);
        collect.WatchOverCollectJemsAnimation = collect.GetComponent<Animator>();
        collect.MoveOut_TotalJems_Text = Label("CollectTotalJems", collect.transform);
        collect.MoveInGem_A = Ui("Gem", collect.transform, 0, -200);
        collect.DestinationPoint_B = Ui("GemTarget", collect.transform, 0, 300);
        Promo(dialogs, manager.transform);
        var story = Dialog<TypeWriter>(dialogs, "StoryBoard", manager.transform);
        // The storyboard dialog's two texts start out with short placeholder lines.
        story.textComp = Label("Story1", story.transform, "Run far.");
        story.textComp1 = Label("Story2", story.transform, "Jump!");
        var watch = Dialog<UI_GameOverWatchFreeJems>(dialogs, "GameOverWatchFreeJems", manager.transform);
        watch.FreeJemsWatchVideoAnimation = watch.GetComponent<Animator>();
    }
}
