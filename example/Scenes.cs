// The host's part of the scene files: builds the objects of each scene when it loads, named and
// wired as the scripts look them up, with inspector fields and button clicks set.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Vuforia;

public static class Scenes
{
    /// <summary>
    /// Array position is the scene index used by LoadLevel(int) and loadedLevel: Menu is 0 and
    /// loads first, Level1 is 5, ArScene 10 and End 11.
    /// </summary>
    public static readonly string[] BuildList = {
        "Menu", "Aquarium", "Wiki", "Cutscene1", "Cutscene2", "Level1", "Level2", "Level3", "Level4", "Level5", "ArScene", "End"
    };

    public static void Build(string scene)
    {
        // Scenes with no case here (Cutscene1, Cutscene2, Level2 to Level5) load with nothing but
        // the objects that persist from the last scene.
        switch (scene)
        {
            case "Menu": Menu(); break;
            case "Aquarium": Aquarium(); break;
            case "Wiki": Wiki(); break;
            case "Level1": Level1(); break;
            case "ArScene": ArScene(); break;
            case "End": End(); break;
        }
    }

    /// <summary>
    /// Reads from a "data" folder beside the executable at scene build time. A missing file throws
    /// there and stops the scene from being built.
    /// </summary>
    static TextAsset Data(string file) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", file)));

    /// <summary>
    /// x and y are local to the parent, or world coordinates when there is none; z is always 0.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    /// <summary>
    /// The listener added here is what the "click" command invokes through onClick.
    /// </summary>
    static GameObject Button(string name, GameObject parent, UnityAction onClick)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    /// <summary>A trigger volume whose sprite is shown in the editor only.</summary>
    static GameObject Trigger(string name, float x, float y, GameObject parent = null)
    {
        // Having a Collider already means Engine.Trigger finds one instead of adding it.
        GameObject g = Obj(name, parent, x, y);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Collider>();
        return g;
    }

    /// <summary>
    /// The extra types go on first and T last, so the extras come earlier in the object's component
    /// order, which is the order Engine sends messages in.
    /// </summary>
    static T With<T>(GameObject g, params Type[] more) where T : Component
    {
        foreach (Type t in more) g.AddComponent(t);
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Engine wakes scripts only after Build returns, so every field set in these builders is in
    /// place before any Awake runs.
    /// </summary>
    static void Menu()
    {
        GameObject g = Obj("DataController");
        DataController dc = g.AddComponent<DataController>();
        dc.StringAssets = Data("Strings.json");
        // Four separate sources on one object; Program.Show reads them through these fields, not
        // by their order on the object.
        dc.adventureMusic = g.AddComponent<AudioSource>();
        dc.hubMusic = g.AddComponent<AudioSource>();
        dc.jingle = g.AddComponent<AudioSource>();
        dc.endMusic = g.AddComponent<AudioSource>();
    }

    static void Aquarium()
    {
        // Rect(-2, -1, 4, 2) spans x from -2 to 2 and y from -1 to 1.
        Obj("AquariumController").AddComponent<AquariumController>().bounds = new Rect(-2, -1, 4, 2);
        GameObject food = Obj("Food");
        Obj("FoodFlake1", food, 1, 0.5f);
        Obj("FoodFlake2", food, -1.5f, -0.5f);
        foreach (string name in new[] { "Fish1", "Fish2" })
        {
            // Fish1 starts at x = -1 and Fish2 at x = 1.
            GameObject fish = Obj(name, null, name == "Fish1" ? -1 : 1, 0);
            // With drag 1, Engine.Frame scales velocity by 1 - 1 × dt, so a 1/30 s frame keeps
            // about 0.967 of it.
            fish.AddComponent<Rigidbody>().drag = 1;
            fish.AddComponent<HungerBehaviour>();
            fish.AddComponent<BreatheBehaviour>();
            fish.AddComponent<AquariumBehaviour>();
        }
        With<GemGift>(Obj("GemGift", null, 0, 1), typeof(SpriteRenderer), typeof(AudioSource));
        With<GemCounterAquarium>(Obj("GemCounter"), typeof(Text));
    }

    static void Wiki()
    {
        GameObject g = Obj("WikiController");
        g.AddComponent<AudioSource>();
        WikiController wiki = g.AddComponent<WikiController>();
        wiki.wikiText = Data("Wiki.json");
        // Label returns the Text, but the controller's fields hold GameObjects, hence .gameObject.
        wiki.dayTitle = Label("DayTitle", null).gameObject;
        wiki.title = Label("Title", null).gameObject;
        wiki.text = Label("WikiText", null).gameObject;
        wiki.heroImage = Obj("HeroImage");
        wiki.heroImage.AddComponent<Image>();
        // Each method group binds to this WikiController instance, so a click calls that
        // instance's method.
        wiki.arButton = Button("ArButton", null, wiki.StartArScene);
        wiki.buttonNext = Button("NextButton", null, wiki.nextPage);
        wiki.buttonPrev = Button("PrevButton", null, wiki.prevPage);
        wiki.buttonUnlock = Button("UnlockButton", null, wiki.unlockSection);
        // The text sits on a child of the unlock button, not on the button itself.
        Label("UnlockText", wiki.buttonUnlock);
        Button("BackButton", null, wiki.goToMenu);
        Button("WebsiteButton", null, wiki.visitWebsite);
    }

    static void ArScene()
    {
        GameObject camera = Obj("ARCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<BackgroundPlaneBehaviour>();
        camera.AddComponent<HideExcessAreaBehaviour>();
        camera.AddComponent<ComponentFactoryStarterBehaviour>();
        Obj("ImageTarget").AddComponent<ImageTargetBehaviour>();
        Obj("CylinderTarget").AddComponent<CylinderTargetBehaviour>();
        Obj("CloudRecognition").AddComponent<CloudRecoBehaviour>();
    }

    static void End()
    {
        // Starts at (25, 78) with _acceleration 2; no other field is set.
        GameObject dragon = Obj("EndDragon", null, 25, 78);
        dragon.AddComponent<Rigidbody>().drag = 1;
        dragon.AddComponent<EndSceneDragonMovement>()._acceleration = 2;
    }

    static void Level1()
    {
        GameController gameController = With<GameController>(Obj("GameController"), typeof(AudioSource));

        GameObject cameraRig = Obj("CameraController");
        Obj("Main Camera", cameraRig).AddComponent<Camera>();

        GameObject dragon = Obj("Dragon");
        dragon.layer = 10;
        Rigidbody body = dragon.AddComponent<Rigidbody>();
        // The stub's AddForce divides by mass, so a force of 1 over one 0.02 s step adds 1 × 0.02
        // / 0.1 = 0.2 to the velocity.
        body.mass = 0.1f;
        body.drag = 1;
        dragon.AddComponent<Collider>();
        dragon.AddComponent<AudioSource>();
        // The 10 lives here match ui.maxLives set in Canvas.
        dragon.AddComponent<DragonController>()._maxLives = 10;
        dragon.AddComponent<PlayerMovement>();
        dragon.AddComponent<AnimationController>();
        dragon.AddComponent<Appearance>();
        // The model is a child at the dragon's origin. Its Animator and SkinnedMeshRenderer live
        // there, and TouchInput gets it as _DragonModel.
        GameObject model = Obj("DragonModel", dragon);
        model.AddComponent<Animator>();
        model.AddComponent<SkinnedMeshRenderer>();

        GameObject spawns = Obj("SpawnController");
        spawns.AddComponent<SpawnController>();
        // One pair of materials is shared by both spawns, so both point at the same Material
        // objects.
        Material active = new Material { name = "ActiveSpawn" }, inactive = new Material { name = "InactiveSpawn" };
        for (int id = 0; id < 2; id++)
        {
            // Spawn0 sits at x = 0 and Spawn1 at x = 10, both children of SpawnController; each
            // _id equals its loop index.
            Spawn spawn = Trigger("Spawn" + id, id * 10, 0, spawns).AddComponent<Spawn>();
            spawn._id = id;
            spawn._Dragon = dragon;
            spawn.cameraZoom = -2;
            spawn.activeSpawnMaterial = active;
            spawn.inactiveSpawnMaterial = inactive;
        }

        Canvas(dragon, model, gameController);
        Pickups();
        Enemies(dragon);
        Triggers(gameController);
    }

    static void Canvas(GameObject dragon, GameObject model, GameController gameController)
    {
        GameObject canvas = Obj("Canvas");
        GameObject dialogObject = Obj("DialogController");
        DialogController dialog = dialogObject.AddComponent<DialogController>();
        dialog.soundCorrect = dialogObject.AddComponent<AudioSource>();
        dialog.soundIncorrect = dialogObject.AddComponent<AudioSource>();
        // Each file's name picks its slot, so "7.json" fills index 7 and slots with no file stay
        // null. A name that is not a number, or is 51 or more, throws while the scene builds.
        dialog._JsonFiles = new TextAsset[51];
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data", "Dialogs")))
            dialog._JsonFiles[int.Parse(Path.GetFileNameWithoutExtension(file))] = new TextAsset(File.ReadAllText(file));
        dialog._DialogPanel = Obj("DialogPanel", canvas);
        dialog._TextLayout = Obj("TextLayout", dialog._DialogPanel);
        dialog._TextContainer = Label("DialogText", dialog._TextLayout).gameObject;
        dialog._DialogImageObject = Obj("DialogImage", dialog._TextLayout);
        dialog._DialogImageObject.AddComponent<Image>();
        dialog._ButtonNext = Button("NextButton", dialog._TextLayout, dialog.next);
        dialog._CustomOK = Button("CustomOK", dialog._TextLayout, dialog.OkPressed);
        Label("CustomOkText", dialog._CustomOK);
        dialog._CustomCancel = Button("CustomCancel", dialog._TextLayout, dialog.CancelPressed);
        Label("CustomCancelText", dialog._CustomCancel);
        dialog._QuestionLayout = Obj("QuestionLayout", dialog._DialogPanel);
        dialog._QuestionContainer = Label("QuestionText", dialog._QuestionLayout).gameObject;
        dialog._QuestionImageObject = Obj("QuestionImage", dialog._QuestionLayout);
        dialog._QuestionImageObject.AddComponent<Image>();
        GameObject[] answers = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Copying i gives each lambda its own index 0 to 3. Capturing the shared loop variable
            // instead would make every answer report 4.
            int answer = i;
            answers[i] = Button("Answer" + "ABCD"[i], dialog._QuestionLayout, () => dialog.answer(answer));
            // Here the Text sits on the button itself; the quiz answers further down get child
            // labels instead.
            answers[i].AddComponent<Text>();
        }
        (dialog._AnswerContainerA, dialog._AnswerContainerB, dialog._AnswerContainerC, dialog._AnswerContainerD) = (answers[0], answers[1], answers[2], answers[3]);
        dialog._CloseButton = Button("CloseButton", dialog._DialogPanel, dialog.finishConversation);

        UIController ui = Obj("UIController", canvas).AddComponent<UIController>();
        ui.maxLives = 10;
        ui.maxOxygen = 300;
        ui._healthBar = Obj("HealthBar", canvas);
        With<RectTransform>(ui._healthBar, typeof(Image));
        ui._oxygenBar = Obj("OxygenBar", canvas);
        With<RectTransform>(ui._oxygenBar, typeof(Image), typeof(Flash));
        ui._gemCounter = Label("GemCounter", canvas).gameObject;
        ui._foodCounter = Label("FoodCounter", canvas).gameObject;
        // menu starts as null so the lambda can refer to it. It holds the MenuButton by the time
        // anyone clicks, so the click reaches that component; dash below works the same way.
        MenuButton menu = null;
        menu = Button("MenuButton", canvas, () => menu.Click()).AddComponent<MenuButton>();

        TouchInput input = Obj("InputController").AddComponent<TouchInput>();
        input._dragon = dragon;
        input._DragonModel = model;
        input.maxControlMovement = 100;
        input.minControlMovement = 5;
        input._dashRechargeTime = 2;
        GameObject controls = Obj("Controls", canvas);
        // The on-screen controls start fully transparent.
        controls.AddComponent<CanvasGroup>().alpha = 0;
        GameObject stick = Obj("ControlStick", controls);
        Obj("Stick_base", stick);
        Obj("Stick_top", stick);
        // This builds four buttons, Dash_L, Bash_L, Dash_R and Bash_R, with both sides wired to
        // the same two TouchInput methods.
        foreach (string side in new[] { "L", "R" })
        {
            Button("Dash_" + side, canvas, input.dashClicked);
            Button("Bash_" + side, canvas, input.bashClicked);
        }
        DashButton dash = null;
        dash = Button("DashButton", canvas, () => dash.dash()).AddComponent<DashButton>();

        GameObject fade = Obj("Fade", canvas);
        // Fade holds an Image, FadeFromBlack and then FadeToBlack; Program.Show prints this
        // Image's alpha.
        With<FadeToBlack>(fade, typeof(Image), typeof(FadeFromBlack));
        // sizeDelta 1280 × 120 gives a rect from (-640, -60) to (640, 60); Show prints it as
        // "size".
        Obj("BlinderTop", canvas).AddComponent<RectTransform>().sizeDelta = new Vector2(1280, 120);
        Obj("BlinderBottom", canvas).AddComponent<RectTransform>().sizeDelta = new Vector2(1280, 120);
        With<ShowFrameRate>(Obj("FrameRate", canvas), typeof(Text));
        Obj("ScreenSetup").AddComponent<SetScreenParams>();
        Obj("PlayerInput").AddComponent<PlayerInput>();

        QuizController quiz = Obj("QuizController").AddComponent<QuizController>();
        quiz._QuizJSON = Data("Quiz.json");
        quiz._GameController = gameController.gameObject;
        quiz._QuizPanel = Obj("QuizPanel", canvas);
        quiz._TextLayout = Obj("QuizTextLayout", quiz._QuizPanel);
        quiz._TextContainer = Label("QuizText", quiz._TextLayout).gameObject;
        Button("QuizNext", quiz._TextLayout, quiz.advanceSequence);
        quiz._QuestionLayout = Obj("QuizQuestionLayout", quiz._QuizPanel);
        quiz._QuestionContainer = Label("QuizQuestion", quiz._QuestionLayout).gameObject;
        for (int i = 0; i < 4; i++)
        {
            int answer = i;
            // This reuses the dialog's array. Its fields were already copied from it above, so
            // overwriting the slots leaves the dialog's answers unchanged.
            answers[i] = Button("QuizAnswer" + "ABCD"[i], quiz._QuestionLayout, () => quiz.answerQuestion(answer));
            Label("QuizAnswerText" + "ABCD"[i], answers[i]);
        }
        (quiz._AnswerContainerA, quiz._AnswerContainerB, quiz._AnswerContainerC, quiz._AnswerContainerD) = (answers[0], answers[1], answers[2], answers[3]);
    }

    static void Pickups()
    {
        // Pickups sit along y = 0 at x = 2, 3 and 4 with ids 1, 2 and 3.
        With<GemPickup>(Trigger("GemPickup", 2, 0), typeof(AudioSource)).id = 1;
        With<FoodPickup>(Trigger("FoodPickup", 3, 0), typeof(AudioSource)).id = 2;
        With<HealthPickup>(Trigger("HealthPickup", 4, 0), typeof(AudioSource)).id = 3;
        With<OxyFountain>(Trigger("OxyFountain", 5, 0), typeof(AudioSource));
    }

    static void Enemies(GameObject dragon)
    {
        With<Enemy>(Obj("Enemy", null, 6, 0), typeof(Collider));
        GameObject monster = Obj("MonsterFish", null, 7, 2);
        With<MonsterFish>(monster, typeof(Animator));
        // The lure is a child of Jaw, which is a child of MonsterFish, so (0, -0.5) is an offset
        // from the jaw.
        Trigger("Lure", 0, -0.5f, Obj("Jaw", monster)).AddComponent<MonsterLure>();
        SpecialMonsterfish special = With<SpecialMonsterfish>(Obj("SpecialMonsterfish", null, 8, 3), typeof(Rigidbody), typeof(Animator), typeof(Collider));
        special.speed = 1;
        special.goal = Obj("MonsterGoal", null, 12, 3);
        With<Puffer>(Obj("Puffer", null, 6, -2), typeof(Rigidbody), typeof(Animator));
        GameObject spiky = Obj("SpikyPuffer", null, 7, -2);
        spiky.AddComponent<Rigidbody>();
        spiky.AddComponent<Animator>();
        Obj("Spikes", spiky).AddComponent<PufferSpikes>();
        With<SeaUrchin>(Obj("SeaUrchin", null, 5, -2), typeof(Animator), typeof(AudioSource));
        GameObject tentacles = Trigger("EnableChildren", 9, 0);
        tentacles.AddComponent<EnableChildren>();
        With<Tentacle>(Obj("Tentacle", tentacles, 0, 1), typeof(Animator), typeof(AudioSource));
        EnableObject enabler = Trigger("EnableObject", 8, 0).AddComponent<EnableObject>();
        // After a 0.5 s delay the enabler acts on the SpecialMonsterfish object only.
        enabler.objectsToTrigger = new List<GameObject> { special.gameObject };
        enabler.delay = 0.5f;

        GameObject fish = Obj("PatrolFish", null, 0, 3);
        // Local waypoints: i = 0 at (0, 0), i = 1 at (1, 0), i = 2 at (1, 1). That is three,
        // matching _numberOfWaypoints.
        for (int i = 0; i < 3; i++) Obj("Waypoint_" + i, fish, i == 0 ? 0 : 1, i == 2 ? 1 : 0);
        WaypointMovement patrol = fish.AddComponent<WaypointMovement>();
        patrol._waypointBehaviour = WaypointMovement._behaviourEnum.Return;
        patrol._numberOfWaypoints = 3;
        patrol._followPlayer = true;
        patrol._rotationSpeed = 10;
        patrol.wakeOnStart = false;
        Trigger("EnableParent", 0, 0, fish).AddComponent<EnableParent>();
    }

    static void Triggers(GameController gameController)
    {
        Trigger("LightTrigger", 10, 0).AddComponent<LightTrigger>();
        Obj("LightBuddy", null, 10, 1).AddComponent<LightBuddy>();
        ZoomCameraTo zoom = Trigger("ZoomCameraTo", 11, 0).AddComponent<ZoomCameraTo>();
        zoom.ZoomAToB = -3;
        PlayerWaypoint path = Trigger("PlayerWaypoint", 12, 0).AddComponent<PlayerWaypoint>();
        path.waypoints = new List<GameObject> { Obj("PathPoint1", null, 13, 0), Obj("PathPoint2", null, 14, 0) };
        // The chained assignment sets both flags to true.
        path.closeBlinders = path.openBlinders = true;
        EnableDisableObject sign = Obj("OldSign", null, 1, 1).AddComponent<EnableDisableObject>();
        sign.disableAfterLevel = 2;
        Trigger("EndTrigger", 15, 0).AddComponent<EndTrigger>();
        Trigger("TriggerTester", 16, 0).AddComponent<triggerTester>();
        ExitTrigger exit = Trigger("ExitTrigger", 20, 0).AddComponent<ExitTrigger>();
        // Leaving through this trigger targets the Aquarium scene at spawn 1.
        exit.scene = "Aquarium";
        exit.spawnInScene = 1;
        exit.gameController = gameController.gameObject;
    }
}
