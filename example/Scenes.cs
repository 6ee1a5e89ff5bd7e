/*
 * Builds the three scenes in code. Register hands Engine one builder per scene name, and each
 * builder creates GameObjects, adds components and fills their public fields as a scene file
 * would. The small helpers (Make, Label, Source, Square, Target, Machine) keep the object
 * construction uniform. Clip caches every AudioClip by name in Clips, which Commands.Argument also
 * reads, so a click command can pass a clip by its name. Register may be called more than once:
 * the scenes are registered again each time, but the swipe printer is subscribed only once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// The three scenes, built in code as the scene files would place their objects.
/// </summary>
public static class Scenes
{
    /// <summary>The sound files, each a placeholder clip with a name and a length.</summary>
    public static readonly Dictionary<string, AudioClip> Clips = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Set by the first Register call. It stops later calls from adding the swipe printer to the
    /// static event again, which would print each swipe twice.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        // These names are the ones the load command uses, and "MainMenu" is also the levelName
        // given to BackKeyLoadLevel in Game.
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("Game", Game);
        // What a swipe reports goes to whoever listens: the start prints it.
        if (!registered) TouchManager.Swipe += direction => Console.WriteLine("[touch] swipe " + direction);
        registered = true;
    }

    static AudioClip Clip(string name, float length = 1f)
    {
        // The first call for a name fixes its length, and later calls return that same clip
        // whatever length they pass. The two "inn_cassette" requests share one clip, as do the
        // lever and button sounds of all three slot machines.
        if (!Clips.ContainsKey(name)) Clips[name] = new AudioClip(name, length);
        return Clips[name];
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        // Every object has its active state set explicitly. Those made with active: false (the
        // panels and the popup) are left out by show and refused by click until something
        // activates them.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent = null)
    {
        // Returns the Text component rather than the object, so callers reach the object through
        // .gameObject.
        return Make(name, parent).AddComponent<Text>();
    }

    static AudioSource Source(GameObject go, string clip, float length = 1f, bool loop = false)
    {
        // Each call adds a new AudioSource. Its clip comes from Clip, so sources asking for the
        // same name share one clip.
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = Clip(clip, length);
        source.loop = loop;
        return source;
    }

    // A square that taps reach: a box collider at (x, y) on the board, a screen point too.
    static GameObject Square(string name, GameObject parent, float x, float y)
    {
        GameObject go = Make(name, parent);
        go.transform.position = new Vector3(x, y, 0f);
        go.transform.localScale = new Vector3(80f, 80f, 1f);
        go.AddComponent<Collider>();
        go.AddComponent<Renderer>();
        return go;
    }

    static GameObject Target(string name)
    {
        GameObject go = Make(name);
        // Every target built here carries an ImageTargetBehaviour, which is what the found and
        // lost commands look for through TrackableBehaviour.
        go.AddComponent<ImageTargetBehaviour>();
        return go;
    }

    static void Splash()
    {
        GameObject cam = Make("Main Camera", tag: "MainCamera");
        cam.AddComponent<Camera>();
        AdjustThisCameraToResolution adjust = cam.AddComponent<AdjustThisCameraToResolution>();
        // Two aspect ratios, each with a size: 3:4 with 4.8 and 9:16 with 6.4.
        adjust.targetResolution = new Vector2(3f, 4f);
        adjust.targetSize = 4.8f;
        adjust.biggerResolution = new Vector2(9f, 16f);
        adjust.biggertSize = 6.4f;

        Text version = Label("Version");
        // SplashManager sits on the same object as the Text it is given.
        version.gameObject.AddComponent<SplashManager>().version = version;

        GameObject save = Make("SaveData");
        // Starts from a new GameData, so nothing saved before is used here.
        save.AddComponent<SaveData>().data = new SaveData.GameData();
        save.AddComponent<EventManager>();
    }

    static void MainMenu()
    {
        GameObject master = Make("GameMaster");
        GameMaster gameMaster = master.AddComponent<GameMaster>();
        // The music is a 120-second looping clip and the button sound a one-second one, each on
        // its own child of GameMaster.
        gameMaster.music = Source(Make("Music", master), "menu_music", 120f, true);
        gameMaster.buttonSfx = Source(Make("ButtonSfx", master), "button");
        master.AddComponent<DoNotDestroyThisObjectOnLoad>();

        Make("KeyInputManager").AddComponent<KeyInputManager>();

        // LoadingPanel is made inactive before Menu so that UIEventHandler can be given a
        // reference to the hidden panel.
        GameObject loading = Make("LoadingPanel", active: false);
        GameObject menu = Make("Menu");
        menu.AddComponent<UIEventHandler>().LoadingPanel = loading;
        menu.AddComponent<BackKeyExitApplication>();
        menu.AddComponent<Vibrate>();
        Label("VersionText", menu).gameObject.AddComponent<UpdateTextWithVersionNumber>();
        Label("FPSText", menu).gameObject.AddComponent<FPSDisplay>();
        GameObject logo = Make("Logo", menu);
        // ExitButton is a plain object whose reference is stored in btnExit and used again in
        // GoArray below.
        gameMaster.btnExit = Make("ExitButton", menu);

        // The popup is a root object, inactive, with the four switch objects and CloseButton as
        // its children.
        GameObject popup = Make("SettingsPopup", active: false);
        SettingsController settings = popup.AddComponent<SettingsController>();
        settings.btnVibrateSi = Make("VibrateOn", popup);
        settings.btnVibrateNo = Make("VibrateOff", popup);
        settings.btnMusicSi = Make("MusicOn", popup);
        settings.btnMusicNo = Make("MusicOff", popup);
        // These two are clips, not sources: the controller is given sounds to play, not objects
        // that play them.
        settings.soundVibration = Clip("vibration_switch");
        settings.soundSound = Clip("music_switch");
        popup.AddComponent<BackKeyClosePopup>();
        Make("CloseButton", popup).AddComponent<ClosePopup>();

        GameObjectUtilty utility = Make("Utility").AddComponent<GameObjectUtilty>();
        // The logo is referenced three times: as the object to resize (by 2), as the first entry
        // of GoArray and as intro.
        utility.GameObjectTOResize = logo;
        utility.AmounToResize = 2;
        utility.GoArray = new[] { logo, gameMaster.btnExit };
        utility.intro = logo;
    }

    static void Game()
    {
        // The "Controller" tag and the scanner's fields below are set on this one object. Its
        // AudioSource has no clip.
        GameObject controller = Make("Controller", tag: "Controller");
        controller.AddComponent<AudioSource>();
        ScannerController scanner = controller.AddComponent<ScannerController>();
        controller.AddComponent<MiniSoundManager>().buttonBack = Clip("back_button");
        controller.AddComponent<KeyInputManager>();
        controller.AddComponent<BackKeyLoadLevel>().levelName = "MainMenu";

        // Only the pre-scan panel carries a tag of its own. The loading panel starts inactive, and
        // the rest start active.
        scanner.preScannerPanel = Make("PreScanPanel", tag: "PreScanPanel");
        scanner.scannerPanel = Make("ScannerPanel");
        scanner.loadingPanel = Make("LoadingPanel", active: false);
        scanner.scannerTarget = Make("ScannerTarget");
        scanner.backButton = Make("BackButton");

        // The name must be exactly "ARCamera": Commands.Report looks it up by that name, and found
        // and lost do nothing while it is missing or inactive.
        GameObject ar = Make("ARCamera", tag: "MainCamera");
        ar.transform.position = new Vector3(0f, 0f, -10f);
        ar.AddComponent<Camera>();
        ar.AddComponent<FocusConfiguration>();
        ar.AddComponent<TouchScan>();
        // The swipe text is a root label, not a child of the camera, and its Text is handed to
        // TouchManager.
        ar.AddComponent<TouchManager>().text = Label("SwipeText");
        ar.AddComponent<DigitalEyewearBehaviour>();
        ar.AddComponent<DeviceTrackerBehaviour>();
        ar.AddComponent<HideExcessAreaBehaviour>();
        ar.AddComponent<CloudRecoBehaviour>();
        Make("BackgroundPlane", ar).AddComponent<BackgroundPlaneBehaviour>();
        Make("CylinderTarget").AddComponent<CylinderTargetBehaviour>();
        scanner.ARCamera = ar;

        // The inn: found, it animates, plays its cassette and repeats its song; tapped, a penalty.
        GameObject inn = Target("InnTarget");
        // The inn target holds the trackable handler and the sounds, while the tapped square is
        // its child at (100, 100).
        inn.AddComponent<DefaultTrackableEventHandler>();
        inn.AddComponent<Cassette>().sound = Clip("inn_cassette", 3f);
        Source(inn, "inn_song", 2f);
        PlaySoundOnAnimation song = inn.AddComponent<PlaySoundOnAnimation>();
        // The song plays at the start, then again every 3 seconds, with time also 3.
        song.time = 3f;
        song.timeToRePlay = 3f;
        song.playAtTheStart = true;
        inn.AddComponent<FocusChecker>();
        GameObject innSquare = Square("InnSquare", inn, 100f, 100f);
        innSquare.AddComponent<Animator>();
        // The square gets the same cached "inn_cassette" clip as its target.
        innSquare.AddComponent<Cassette>().sound = Clip("inn_cassette", 3f);
        // The panel is a root object, inactive. Its message label and its close button are its
        // children, and the square's handler refers to it.
        GameObject innPanel = Make("InnPanel", active: false);
        PosadaHandler innHandler = innSquare.AddComponent<PosadaHandler>();
        innHandler.panel = innPanel;
        innHandler.controller = scanner;
        innHandler.msg = Label("InnMessage", innPanel);
        Make("InnClose", innPanel).AddComponent<CloseParent>();

        // The wedding: a message with its sub-text, and a bell after a while in focus.
        GameObject wedding = Target("TempPrefabMatrimonio");
        // The wedding target is itself tappable: unlike the inn, it has its own position, scale
        // and collider instead of a child Square.
        wedding.transform.position = new Vector3(300f, 100f, 0f);
        wedding.transform.localScale = new Vector3(80f, 80f, 1f);
        wedding.AddComponent<Collider>();
        wedding.AddComponent<Animator>();
        wedding.AddComponent<DefaultTrackableEventHandler>();
        wedding.AddComponent<Cassette>().sound = Clip("wedding_cassette", 3f);
        Source(wedding, "wedding_bells", 2f);
        // The bell clip is 2 seconds long, and the wait before it plays is also 2 seconds.
        wedding.AddComponent<FocusCheckerAudio>().timeToPlaySound = 2f;
        GameObject weddingPanel = Make("WeddingPanel", active: false);
        // The panel holds a 2-second delay and is given both the message and the sub-text labels.
        weddingPanel.AddComponent<TouchAndClosePanel>().delay = 2f;
        PosadaHandlerBulkText weddingHandler = wedding.AddComponent<PosadaHandlerBulkText>();
        weddingHandler.panel = weddingPanel;
        weddingHandler.controller = scanner;
        weddingHandler.msg = Label("WeddingMessage", weddingPanel);
        weddingHandler.SubText = Label("WeddingSubText", weddingPanel);
        // Five messages and five sub-texts, listed in the same order.
        weddingHandler.txts = new[] { "Boda en la posada.", "Boda sorpresa.", "Los novios invitan.", "Boda con baile.", "Boda a escondidas." };
        weddingHandler.subText = new[] { "Avanza dos casillas.", "Todos brindan contigo.", "Pierdes un turno.", "Tira otra vez.", "Vuelve a la salida." };

        // The dice: thrown copies of d1 and d2, a landing sound, the sum of the faces up.
        GameObject dice = Target("DiceTarget");
        dice.transform.position = new Vector3(500f, 100f, 0f);
        dice.transform.localScale = new Vector3(80f, 80f, 1f);
        dice.AddComponent<Collider>();
        // The dice start 20 units left and right of the target's x of 500.
        GameObject d1 = Square("d1", dice, 480f, 100f);
        GameObject d2 = Square("d2", dice, 520f, 100f);
        foreach (GameObject die in new[] { d1, d2 })
        {
            // This overrides the 80 x 80 x 1 scale that Square gave, making each die 10 on every
            // side.
            die.transform.localScale = new Vector3(10f, 10f, 10f);
            die.AddComponent<Rigidbody>();
            die.AddComponent<RandomRoll>();
        }
        // The floor is a child of the dice target with its own collider. Its PlaySFX plays the
        // landing sound once and is what ThrowDices gets as soundTrigger.
        GameObject floor = Make("DiceFloor", dice);
        floor.AddComponent<Collider>();
        PlaySFX landing = floor.AddComponent<PlaySFX>();
        landing.sfx = Source(floor, "dice_landing");
        landing.playOnce = true;
        ThrowDices throwDices = dice.AddComponent<ThrowDices>();
        throwDices.d1 = d1;
        throwDices.d2 = d2;
        throwDices.panel = Make("DicePanel", active: false);
        throwDices.soundTrigger = landing;
        // The dice target uses its own trackable handler, which is given the ThrowDices component,
        // instead of the default one.
        dice.AddComponent<DiceTrackableEventHandler>().dices = throwDices;
        FaceResolver faces = Make("DiceResult").AddComponent<FaceResolver>();
        faces.dice1 = d1;
        faces.dice2 = d2;
        // The result Text goes on the same root object as FaceResolver, after it.
        faces.txt = faces.gameObject.AddComponent<Text>();

        // The goose talks while it is seen.
        GameObject goose = Target("GooseTarget");
        GameObject gooseBody = Make("Goose", goose);
        gooseBody.AddComponent<Renderer>();
        // The animator is on the goose body, a child with a renderer, and the handler on the
        // target is given it.
        goose.AddComponent<GooseTrackableEventHandler>().anim = gooseBody.AddComponent<Animator>();

        // The wheel: a tap spins it, and the waiting square opens its panel when it stops.
        GameObject wheelTarget = Target("WheelTarget");
        wheelTarget.AddComponent<DefaultTrackableEventHandler>();
        // The waiting square is made with Make, not Square, so it has no collider. The tap goes to
        // the wheel at (700, 100), and TurnWheel is given this square's handler.
        GameObject wheelSquare = Make("WheelSquare", wheelTarget);
        GameObject wheelPanel = Make("WheelPanel", active: false);
        PosadaHandler wheelHandler = wheelSquare.AddComponent<PosadaHandler>();
        wheelHandler.panel = wheelPanel;
        wheelHandler.controller = scanner;
        wheelHandler.msg = Label("WheelMessage", wheelPanel);
        GameObject wheel = Square("Wheel", wheelTarget, 700f, 100f);
        wheel.AddComponent<Rigidbody>();
        Source(wheel, "wheel_spin", 10f);
        wheel.AddComponent<TurnWheel>().waitingObject = wheelHandler;

        // The slot machine: the mini-game under its own camera, where a swipe spins it.
        GameObject miniCamera = Make("MiniGameCamera");
        miniCamera.AddComponent<Camera>();
        // A swipe must cover at least 100 in y.
        miniCamera.AddComponent<Swipe>().minSwipeDistY = 100f;
        // The mini-game starts inactive under its own camera, so the machine built inside it is
        // also inactive in the hierarchy.
        GameObject miniGame = Make("MiniGame", miniCamera, false);
        scanner.miniGameCamera = miniCamera;
        scanner.miniGame = miniGame;
        scanner.miniGameMachine = Machine("SlotMachine", miniGame, "SlotResult").gameObject;

        GameObject slotTarget = Target("SlotTarget");
        slotTarget.AddComponent<DefaultTrackableEventHandler>();
        GameObject slotSquare = Square("SlotSquare", slotTarget, 100f, 300f);
        slotSquare.AddComponent<Cassette>().sound = Clip("slot_cassette", 2f);
        TragaperrasOnTouchEvent slotHandler = slotSquare.AddComponent<TragaperrasOnTouchEvent>();
        slotHandler.controller = scanner;
        slotHandler.miniGameCamera = miniCamera;

        // A square whose machine spins when it is found (it holds its own coin).
        GameObject focusTarget = Target("SlotFocusTarget");
        // This machine gets coin = true, and TragaperrasOnFocusEvent is given its object.
        SlotMachineProgram focusMachine = Machine("FocusMachine", focusTarget, "FocusResult");
        focusMachine.coin = true;
        focusTarget.AddComponent<TragaperrasOnFocusEvent>().TragaPerras = focusMachine.gameObject;

        // A square whose tap puts a coin in the machine it holds and spins it.
        GameObject childTarget = Target("SlotChildTarget");
        childTarget.AddComponent<DefaultTrackableEventHandler>();
        GameObject childSquare = Square("SlotChildSquare", childTarget, 300f, 300f);
        childSquare.AddComponent<Cassette>().sound = Clip("slot_cassette", 2f);
        SlotMachineProgram childMachine = Machine("ChildMachine", childSquare, "ChildResult");
        TragaperrasOnMininiGameStarts childHandler = childSquare.AddComponent<TragaperrasOnMininiGameStarts>();
        childHandler.controller = scanner;
        // This is the result panel that Machine made under childSquare, shared by the machine and
        // the tap handler.
        childHandler.panel = childMachine.panel;

        // The list holds all eight Target-made objects, in the order they were built.
        scanner.targets = new[] { inn, wedding, dice, goose, wheelTarget, focusTarget, slotTarget, childTarget };

        // The sound helpers, each on an object of its own.
        GameObject clickCassette = Square("ClickAndCassette", null, 100f, 500f);
        clickCassette.AddComponent<Cassette>().sound = Clip("click_cassette");
        clickCassette.AddComponent<ClickAndCassette>();
        GameObject awakeCassette = Make("CasseteOnAwake");
        awakeCassette.AddComponent<Cassette>().sound = Clip("awake_cassette");
        awakeCassette.AddComponent<PlayCasseteOnAwake>();
        PlayClipOnMiniSoundControlelr onController = Make("ClipOnController").AddComponent<PlayClipOnMiniSoundControlelr>();
        onController.Clip = Clip("controller_clip");
        onController.playOnAwake = true;
        GameObject onCamera = Make("PlayOnCamera");
        Source(onCamera, "camera_clip");
        onCamera.AddComponent<PlayOnCamera>();
        GameObject buttonOnCamera = Make("ButtonPlayOnCamera");
        Source(buttonOnCamera, "button_clip");
        // The default clip is separate from the one on the object's own source.
        buttonOnCamera.AddComponent<ButtonPlayOnCamera>().defaultClip = Clip("default_clip");
        GameObject preloaded = Make("PreloadedSound");
        Source(preloaded, "preloaded_clip");
        preloaded.AddComponent<PlayPreloadedSoundFX>();
        GameObject preloadedOnClick = Square("PreloadedSoundOnClick", null, 300f, 500f);
        Source(preloadedOnClick, "preloaded_click_clip");
        preloadedOnClick.AddComponent<PlayPreloadedSoundFXOnClick>();
        // The sound helper is given the AR camera's transform.
        Make("SoundFX").AddComponent<PlaySoundFX>().camerapos = ar.transform;

        // A sphere seen from inside: a quad's normals and winding to turn over.
        GameObject sphere = Make("Sphere");
        sphere.transform.position = new Vector3(0f, 0f, 1000f);
        // The two triangles (0, 1, 2) and (2, 3, 0) share the edge from 0 to 2 and together cover
        // the quad's four corners, each corner with an upward normal.
        var mesh = new Mesh { name = "Sphere", normals = new[] { Vector3.up, Vector3.up, Vector3.up, Vector3.up } };
        mesh.SetTriangles(new[] { 0, 1, 2, 2, 3, 0 }, 0);
        sphere.AddComponent<MeshFilter>().sharedMesh = mesh;
        sphere.AddComponent<MeshCollider>();
        sphere.AddComponent<ReverseNormals>();
    }

    // A slot machine with the parts that its Start looks up by name, and its result panel.
    static SlotMachineProgram Machine(string name, GameObject parent, string result)
    {
        // The machine is a child of parent, and the parts below are children of the machine.
        GameObject go = Make(name, parent);
        go.AddComponent<Animation>();
        go.AddComponent<AudioSource>();
        foreach (string part in new[] { "arrow_board", "button_1", "button_2", "button_3", "nr_board" })
            Make(part, go);
        for (int i = 1; i <= 4; i++)
            Make("nr_" + i, go).transform.position = new Vector3(0f, i, 0f);
        foreach (string part in new[] { "flashLight", "roll_1", "roll_2", "roll_3", "slotM_back" })
            Make(part, go).AddComponent<Renderer>();
        for (int i = 1; i <= 3; i++)
        {
            // Each of speed_1 to speed_3 has a renderer and a SlotSpeedFlow.
            GameObject speed = Make("speed_" + i, go);
            speed.AddComponent<Renderer>();
            speed.AddComponent<SlotSpeedFlow>();
        }
        SlotMachineProgram machine = go.AddComponent<SlotMachineProgram>();
        // The panel goes under parent, not under the machine, and starts inactive. For result
        // "SlotResult" it is "SlotResultPanel", with the label "SlotResult" inside it.
        machine.panel = Make(result + "Panel", parent, false);
        machine.text = Label(result, machine.panel);
        machine.leverPullClip = Clip("lever_pull");
        machine.buttonPress1Clip = Clip("button_press_1");
        machine.buttonPress2Clip = Clip("button_press_2");
        machine.rollStopClip = Clip("roll_stop");
        machine.lose1Clip = Clip("lose_1");
        machine.lose2Clip = Clip("lose_2");
        machine.freeGameClip = Clip("free_game");
        machine.winClip = Clip("win");
        machine.resetMachineClip = Clip("reset_machine");
        return machine;
    }
}
