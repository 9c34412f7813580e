// The scenes, built in code as Unity would load them from files: objects, components, the values set on them, and the UI's wiring.
using System;
using System.Collections.Generic;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static class Scenes
{
    // The UI controls of the loaded scene, by name, with what their click is wired to.
    public static readonly Dictionary<string, (GameObject control, Action<int> click)> Controls = new Dictionary<string, (GameObject, Action<int>)>();

    public static void Register()
    {
        Host.AddScene("Main_Menu", MainMenu);
        // All three level names share the Level builder, so each is built with the same objects.
        foreach (string level in new[] { "Intro", "DayLight", "Home_Cliff_Inside" }) Host.AddScene(level, Level);
    }

    static void MainMenu()
    {
        Controls.Clear();
        Obj("GameData_Saver").AddComponent<GameData_Saver>();
        Obj("EventSystem", tag: "EventSystem").AddComponent<EventSystem>();
        GameObject camera = Obj("Main Camera", 0, 5, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<PostProcessingBehaviour>().profile = new PostProcessingProfile();
        camera.AddComponent<Camera_Settings_Getter>();
        GameObject menu = Obj("Menu");
        var main = menu.AddComponent<Main_Menu>();
        GameObject panel = Obj("SettingsPanel", parent: menu);
        main.SettingsGroup = panel.AddComponent<Animator>();
        main.BlackScreen = Obj("BlackScreen", parent: menu).AddComponent<Animator>();
        // Continue becomes the first button to select; the menu tests expect it to be the selected
        // object once Main_Menu starts.
        main.FirstButtonToSelect = Button("Continue", menu, n => main.LoadLastChapter());
        Button("Settings", menu, n => main.OpenSettings());
        Button("ClearData", menu, n => main.ClearData());
        Button("Exit", menu, n => main.Exit());
        var settings = menu.AddComponent<Settings>();
        // The click flips isOn before UpdateCondition runs, so it sees the new state. The motion
        // blur toggle's control name is MotionBlur while its condition key is Motion.
        settings.SSAO = Toggle("SSAO", panel, () => settings.UpdateCondition("SSAO"));
        settings.MotionBlurTogle = Toggle("MotionBlur", panel, () => settings.UpdateCondition("Motion"));
        // SetLanguage is wired directly as the click action, so the number after "click Language"
        // reaches it as its argument; with no number it gets 0.
        Button("Language", panel, settings.SetLanguage);
    }

    // One level stands in for Intro, DayLight and Home_Cliff_Inside: the player walks along z, each object once.
    public static void Level()
    {
        Controls.Clear();
        // The ground's center is at y -0.5 with height 1, so its top lies at y 0. Its 300 length
        // centred on z 100 covers z -50 to 250, past every object placed below.
        Obj("Ground", 0, -0.5f, 100).AddComponent<BoxCollider>().size = new Vector3(60, 1, 300);
        Obj("EventSystem", tag: "EventSystem").AddComponent<EventSystem>();
        GameObject camera = Obj("Camera", 0, 8, -12, tag: "Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();
        camera.AddComponent<FreeLookCam>();
        camera.AddComponent<ProtectCameraFromWallClip>();
        camera.AddComponent<Camera_Follow>();
        Obj("UICamera", tag: "UICamera").AddComponent<Camera>().enabled = false;
        // Canvas hands back the NutCoin panel's CanvasGroup, which every Quest call below
        // receives.
        CanvasGroup nutCoin = Canvas();
        PauseMenu();
        // The wave is a prefab that gets a tag, a trigger sphere and SoundWave before the Pool is
        // told to use it.
        GameObject wave = Host.Prefab("SoundWave");
        wave.tag = "SoundWave";
        Sphere(wave, 0.5f);
        wave.AddComponent<SoundWave>();
        Obj("Pool", tag: "Pool").AddComponent<Object_Pool>().SoundWavePrefab = wave;
        Player();

        // The save point's 2-deep trigger box, centred on z -12, spans z -13 to -11, behind the
        // player's start at z 0, and marks chapter 1 part 1.
        var savePoint = Obj("SavePoint", 0, 2, -12).AddComponent<Data_PersistenceChecker>();
        Box(savePoint.gameObject, new Vector3(6, 4, 2), true);
        savePoint.Chapter = 1;
        savePoint.Chapter_Part = 1;
        // Solid, with its underside at y 6.5 across z -7 to -5, this is the overhead object the
        // stealth test stands beneath.
        Box(Obj("Ceiling", 0, 7, -6), new Vector3(4, 1, 2), false);
        // Spike at x -8 and Hazard at x 8 sit beside the start and are reached by walking along x
        // rather than z; SpikeTip is 2 above the spike's origin.
        GameObject spike = Obj("Spike", -8, 1, 0, tag: "Spike");
        Box(spike, new Vector3(2, 2, 2), true);
        Obj("SpikeTip", 0, 2, 0, spike);
        Box(Obj("Hazard", 8, 1, 0), new Vector3(2, 2, 2), true).gameObject.AddComponent<Hazard>();
        // For i from 1 to 3 the nuts stand at z 4, 6 and 8, with IDs Nut1 to Nut3.
        for (int i = 1; i <= 3; i++)
        {
            GameObject nut = Obj("Nut " + i, 0, 1, 2 + 2 * i);
            nut.AddComponent<Renderer>();
            nut.AddComponent<AudioSource>();
            Sphere(nut, 0.5f);
            var coin = nut.AddComponent<Gaika_Coin>();
            coin.ID = "Nut" + i;
            coin.CoinSound = Fx("Coin");
        }

        // The Lighter lies at z 14, and its sensor at z 20 asks for it plus one nut; the door at z
        // 26 is chained to that sensor through Node_Object.
        var sensor = Quest<Door_Sensor>(Obj("Door_Sensor", 0, 1, 20), "Sensor", Item<Lighter>("Lighter", 14), 1, nutCoin);
        Door("Door", 26).Node_Object = sensor;
        GameObject monorail = Obj("Monorail", 8, 2, 40);
        monorail.AddComponent<Animator>();
        GameObject leverObject = Obj("Monorail_Lever", 0, 1, 38);
        leverObject.AddComponent<Animator>();
        var lever = Quest<Monorail_Lever>(leverObject, "Lever", Item<CommonObject>("Gear", 32), 0, nutCoin);
        lever.Monorail = monorail.GetComponent<Animator>();
        // Train and the lever share the monorail's Animator.
        Switch<Train>("Train", 0, 44).Monorail_Animator = monorail.GetComponent<Animator>();
        var build = Quest<Buildable_Stuff>(Obj("Buildable_Stuff", 0, 1, 62), "Build", Item<CommonObject>("Plank", 56), 0, nutCoin);
        // The bridge is made inactive and kept in RefToObjectItself; the lift below then takes
        // this build quest as its Node_Object.
        build.RefToObjectItself = Obj("Bridge", 0, 1, 62);
        build.RefToObjectItself.SetActive(false);
        GameObject liftObject = Obj("Lift", 0, 0, 50);
        // Moving the box center up 3 makes the 6-tall trigger span y 0 to 6 on the lift instead of
        // y -3 to 3; the solid Platform child sits at its base.
        Box(liftObject, new Vector3(4, 6, 4), true).center = new Vector3(0, 3, 0);
        Box(Obj("Platform", 0, -0.5f, 0, liftObject), new Vector3(4, 1, 4), false);
        liftObject.AddComponent<Animator>();
        liftObject.AddComponent<AudioSource>();
        var lift = liftObject.AddComponent<LiftEvent>();
        lift.Node_Object = build;
        lift.Speed = 10;
        // LiftTop is 25 above LiftBottom at the same z of 50.
        lift.TopPos = Obj("LiftTop", 0, 25, 50).transform;
        lift.BotPos = Obj("LiftBottom", 0, 0, 50).transform;
        GameObject busObject = Obj("Bus", 0, 1, 76);
        busObject.AddComponent<Animator>();
        busObject.AddComponent<Particles_Director>();
        // As in Unity, the emission module is a view onto its particle system, so disabling it
        // through this local copy keeps the exhaust off; the bus's Particles_Director can turn it
        // back on.
        var exhaust = Obj("Exhaust", 0, 0, -2, busObject).AddComponent<ParticleSystem>().emission;
        exhaust.enabled = false;
        var bus = Quest<Bus>(busObject, "Bus", Item<CommonObject>("Battery", 68), 0, nutCoin);
        bus.TopPos = Obj("BusTop", 0, 10, 76).transform;
        bus.BotPos = Obj("BusBottom", 0, 1, 76).transform;
        bus.Speed = 5;
        GameObject chestObject = Obj("Chest", 0, 1, 88);
        chestObject.AddComponent<Animator>().AddEvent("Activate", 1, "LiftUpperPlate");
        // Lid, Sparks and Loot are placed relative to the chest; Loot starts inactive and becomes
        // the chest's LootInside.
        GameObject lid = Obj("Lid", 0, 1, 0, chestObject);
        lid.AddComponent<Rigidbody>().isKinematic = true;
        lid.AddComponent<BoxCollider>();
        lid.AddComponent<AudioSource>();
        Obj("Sparks", 0, 1, 0, chestObject).AddComponent<ParticleSystem>();
        GameObject loot = Obj("Loot", 0, 1, 0, chestObject);
        loot.SetActive(false);
        Quest<Chest_Object>(chestObject, "Chest", Item<CommonObject>("Key", 82), 0, nutCoin).LootInside = loot.transform;
        // Umbrella is an ordinary item at z 94 with Umbrella_Shield added; the tremble test
        // expects it to stay in hand.
        Item<CommonObject>("Umbrella", 94).gameObject.AddComponent<Umbrella_Shield>();

        GameObject aggregatorObject = Obj("Electro_Aggregator", 0, 1, 100);
        Sphere(aggregatorObject, 2);
        aggregatorObject.AddComponent<Animator>();
        aggregatorObject.AddComponent<AudioSource>();
        GameObject indicator = Obj("ElectroIndicator", 3, 2, 100);
        // ChangeEmissionColor reads the Renderer of its own object, so both go on
        // ElectroIndicator.
        indicator.AddComponent<Renderer>();
        indicator.AddComponent<ChangeEmissionColor>();
        var aggregator = aggregatorObject.AddComponent<Electro_Aggregator>();
        aggregator.Indicator = indicator.AddComponent<ElectroIndicator>();
        // ElectroDoor at z 108 takes the aggregator at z 100 as its source.
        Door("ElectroDoor", 108).ElectroSource = aggregator;
        Switch<SwitcherDoor>("SwitcherDoor", 0, 114);
        // The ButtonObject at x 0 is connected to a second SwitcherDoor at x 8 on the same z of
        // 120.
        Switch<ButtonObject>("ButtonObject", 0, 120).ConnectedObject = Switch<SwitcherDoor>("ConnectedDoor", 8, 120);
        GameObject cloth = Obj("Cloth", 0, 1, 126);
        Sphere(cloth, 2);
        cloth.AddComponent<AudioSource>();
        cloth.AddComponent<Cloth_Object>().Cloth_ID_Digit = 1;
        GameObject lootable = Obj("Lootable", 0, 1, 132);
        Sphere(lootable, 2);
        var found = Obj("Found", 0, 1, 0, lootable);
        found.SetActive(false);
        var lootableObject = lootable.AddComponent<Lootable_Object>();
        lootableObject.ID = "Lootable";
        lootableObject.ObjectsToLoot = found.transform;
        GameObject artifact = Obj("Symbol_Artifact", 0, 1, 138);
        Sphere(artifact, 2);
        artifact.AddComponent<Animator>();
        Obj("Glow", 0, 1, 0, artifact).AddComponent<ParticleSystem>();
        artifact.AddComponent<Symbol_Artifact>();
        GameObject benchObject = Obj("WorkBench", 0, 1, 144);
        Sphere(benchObject, 2);
        var bench = benchObject.AddComponent<WorkBench>();
        bench.V_Cam = Obj("BenchCamera", 0, 6, 150).AddComponent<CinemachineVirtualCamera>();
        // The seat's y of 4.31 matches the player's starting height.
        bench.PlayerPosition = Obj("BenchSeat", 0, 4.31f, 146).transform;
        // The bench's exit button hangs under a root BenchMenu object of its own and becomes a
        // clickable control named ExitBench.
        bench.Button = Button("ExitBench", Obj("BenchMenu"), n => bench.ExitBench());
        GameObject grass = Obj("Grass", 0, 1, 150);
        Box(grass, new Vector3(4, 2, 2), true);
        grass.AddComponent<Animator>();
        grass.AddComponent<Grass>();

        // The spray's trigger spans z 159 to 163, so the player's capsule of radius 1 reaches its
        // edge when its center is at z 158.
        GameObject spray = Obj("FlustulaSpray", 0, 1, 161);
        spray.AddComponent<ParticleSystem>();
        Box(spray, new Vector3(2, 2, 4), true);
        Box(Obj("Flustula", 0, 1, 165, tag: "Flustula"), new Vector3(2, 2, 2), true);
        GameObject path = Obj("FlustPath");
        // Points A and B are children of FlustPath at x -6 and 6, both on z 200, where the Flust
        // starts.
        Obj("Point A", -6, 1, 200, path);
        Obj("Point B", 6, 1, 200, path);
        GameObject flustObject = Obj("Flust", 0, 1, 200);
        flustObject.AddComponent<Animator>();
        flustObject.AddComponent<NavMeshAgent>().speed = 3;
        Sphere(flustObject, 1);
        var flust = flustObject.AddComponent<Flust>();
        flust.PathContainer = path.transform;
        flust.PauseTime = 1;
        flust.TimeOfAwarenes = 2;
        // CurState is a non-public field, so it is set by reflection; if it is renamed, GetField
        // returns null and this line throws.
        typeof(Flust).GetField("CurState", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(flust, AI_State.PATROL);
        GameObject detection = Obj("Detection", 0, 0, 0, flustObject);
        Sphere(detection, 3);
        // The Detection child has its own trigger sphere of radius 3, wider than the Flust's
        // radius of 1.
        detection.AddComponent<Detection_Sphere>();
    }

    static void Player()
    {
        // With the capsule's center 1.31 below the player and height 6, the collider spans world y
        // 0 to 6 at the start height of 4.31, so it rests on the ground's top.
        GameObject player = Obj("Player", 0, 4.31f, 0, tag: "Player");
        player.AddComponent<Rigidbody>();
        var capsule = player.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0, -1.31f, 0);
        capsule.height = 6;
        capsule.radius = 1;
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        GameObject ragdoll = Obj("Ragdoll", 0, 0, 0, player);
        ragdoll.AddComponent<Rigidbody>();
        ragdoll.AddComponent<BoxCollider>();
        var movement = player.AddComponent<Player_Movement>();
        movement.speed = 8;
        movement.ForceOfJump = 12;
        movement.LerpTime = 0.3f;
        // These points are local to the player: at rest Leg is at world y 0.81 and CeilingCaster
        // at 5.635.
        movement.LegPosition = Obj("Leg", 0, -3.5f, 0, player).transform;
        movement.CeilingCaster = Obj("CeilingCaster", 0, 1.325f, 0, player).transform;
        movement.HandHolderLeft = Obj("HandHolderLeft", -1.2f, 1, 0.8f, player).transform;
        Obj("Hand", 0, 0, 0, movement.HandHolderLeft.gameObject);
        movement.HandHolderRight = Obj("HandHolderRight", 1.2f, 1, 0.8f, player).transform;
        Obj("Hand", 0, 0, 0, movement.HandHolderRight.gameObject);
        // The sixth argument is the tag, so this child is tagged ElectroCharge; its trigger sphere
        // has a radius of 4 around the player.
        GameObject charger = Obj("Electro_Charge", 0, 0, 0, player, "ElectroCharge");
        Sphere(charger, 4);
        charger.AddComponent<AudioSource>();
        Obj("Sparks", 0, 0, 0, charger).AddComponent<ParticleSystem>();
        Obj("Glow", 0, 0, 0, charger).AddComponent<Light>();
        movement.Electro_Charge = charger.AddComponent<Electricity_Charger>();
        // DeathParticle is a prefab handed to Robot_Determinant, with a Particle_Diactivator Time
        // of 2.
        GameObject death = Host.Prefab("DeathParticle");
        death.AddComponent<ParticleSystem>();
        death.AddComponent<Particle_Diactivator>().Time = 2;
        player.AddComponent<Robot_Determinant>().DeathParticle = death;
        player.AddComponent<PlayerStats>();
        GameObject flegma = Obj("Flegma", 0, 0, 0, player);
        var flegmaController = flegma.AddComponent<Flegma_Controller>();
        // The ten blobs start inactive and are added to ListOfFlegm in order, Flegm 1 first.
        for (int i = 1; i <= 10; i++)
        {
            GameObject blob = Obj("Flegm " + i, 0, 0, 0, flegma);
            blob.AddComponent<Animator>();
            blob.AddComponent<AudioSource>();
            blob.AddComponent<Flegm>().SlimeSound = Fx("Slime");
            blob.SetActive(false);
            flegmaController.ListOfFlegm.Add(blob);
        }
        GameObject runFx = Obj("RunFX", 0, -4, 0, player);
        runFx.AddComponent<ParticleSystem>();
        runFx.AddComponent<FX_Anim_Sync>();
        GameObject skins = Obj("Skins", 0, 0, 0, player);
        // Two skin children go to the Cloth_Manager in index order, Skin 0 then Skin 1.
        skins.AddComponent<Cloth_Manager>().Skins = new[] { Obj("Skin 0", 0, 0, 0, skins), Obj("Skin 1", 0, 0, 0, skins) };
    }

    // The HUD: Canvas_Director reads its panels by field and by their order.
    static CanvasGroup Canvas()
    {
        GameObject canvas = Obj("MainCanvas", tag: "MainCanvas");
        GameObject coins = Obj("Coins", parent: canvas);
        // Each faded panel starts at alpha 0; HandsTip and ConditionTips get their groups further
        // down.
        coins.AddComponent<CanvasGroup>().alpha = 0;
        coins.AddComponent<Animator>();
        Obj("Count", parent: coins).AddComponent<Text>();
        GameObject tip = Obj("Tip", parent: canvas);
        tip.AddComponent<CanvasGroup>().alpha = 0;
        Obj("TipImage", parent: tip).AddComponent<Image>();
        GameObject hands = Obj("HandsTip", parent: canvas);
        GameObject black = Obj("BlackScreen", parent: canvas);
        black.AddComponent<CanvasGroup>().alpha = 0;
        Obj("GearLoad", parent: black).AddComponent<CanvasGroup>().alpha = 0;
        GameObject hazard = Obj("Biohazard", parent: canvas);
        Obj("HazardSlider", parent: hazard).AddComponent<Slider>();
        GameObject condition = Obj("ConditionTips", parent: canvas);
        GameObject handsFlegm = Obj("FlegmHands", parent: condition);
        GameObject nutCoin = Obj("NutCoin", parent: canvas);
        Obj("NutCount", parent: nutCoin).AddComponent<Text>();
        GameObject chapter = Obj("Chapter", parent: canvas);
        chapter.AddComponent<Text>();
        // Chapter and Part both carry Chapter_Part_Setter, and only the Chapter one sets its
        // Chapter flag.
        chapter.AddComponent<Chapter_Part_Setter>().Chapter = true;
        GameObject part = Obj("Part", parent: canvas);
        part.AddComponent<Text>();
        part.AddComponent<Chapter_Part_Setter>();
        var director = canvas.AddComponent<Canvas_Director>();
        director.CoinsPanel = coins.AddComponent<CanvasGroup_Manager>();
        director.TipsSprites = Array.ConvertAll(new[] { "E_Joystick", "E_Keyboard", "F_Joystick", "F_Keyboard", "L_Joystick", "R_Joystick", "L_Keyboard", "R_Keyboard" }, n => new Sprite { name = n });
        director.HandsGroup = hands.AddComponent<CanvasGroup>();
        director.HandsGroup.alpha = 0;
        director.LHandTip = Obj("LHand", parent: hands).AddComponent<Image>();
        director.RHandTip = Obj("RHand", parent: hands).AddComponent<Image>();
        director.BlackScreen = black.AddComponent<Animator>();
        director.BiohazardPanel = hazard.AddComponent<Animator>();
        director.ConditionTips = condition.AddComponent<CanvasGroup>();
        director.ConditionTips.alpha = 0;
        director.Hands = handsFlegm.AddComponent<Image>();
        // FlegmHands starts inactive under ConditionTips.
        handsFlegm.SetActive(false);
        director.SceneSkipper = Obj("SceneSkipper", parent: canvas).AddComponent<CanvasGroup>();
        director.DeathScreen = Obj("DeathScreen", parent: canvas).AddComponent<Animator>();
        director.SceneReloader = canvas.AddComponent<Scene_Loader>();
        // The NutCoin group is added last and returned for the quests to share.
        CanvasGroup nutGroup = nutCoin.AddComponent<CanvasGroup>();
        nutGroup.alpha = 0;
        return nutGroup;
    }

    static void PauseMenu()
    {
        GameObject pause = Obj("PauseMenu");
        // The pause menu starts hidden at alpha 0, with a second Main_Menu of its own. Its buttons
        // are children, so Click checks this CanvasGroup on the way up from them.
        pause.AddComponent<CanvasGroup>().alpha = 0;
        var menu = pause.AddComponent<Main_Menu>();
        menu.FirstButtonToSelect = Button("Resume", pause, n => menu.ClosePauseMenu());
        Button("MainMenu", pause, n => menu.GoToMainMenu());
    }

    /// <summary>
    /// Items lie at y 0.5, with a trigger sphere of radius 2 around a solid default BoxCollider and
    /// a Rigidbody. The ID equals the object name, which Quest copies into its requirement.
    /// </summary>
    static T Item<T>(string name, float z) where T : CommonObject, new()
    {
        GameObject item = Obj(name, 0, 0.5f, z);
        item.AddComponent<Rigidbody>();
        Sphere(item, 2);
        item.AddComponent<BoxCollider>();
        item.AddComponent<LensFlare>();
        item.AddComponent<AudioSource>();
        var common = item.AddComponent<T>();
        common.ID = name;
        common.Offset = new Vector3(0, 0, 0.5f);
        common.PlacedSound = Fx("Placed");
        return common;
    }

    /// <summary>
    /// Every quest needs exactly the one given item, matched by its ID, with a Ghost child 1 above
    /// the quest given as GhostOfObject.
    /// </summary>
    static T Quest<T>(GameObject quest, string id, CommonObject needs, int nuts, CanvasGroup nutCoin) where T : Quest_Object, new()
    {
        Sphere(quest, 2.5f);
        quest.AddComponent<AudioSource>();
        quest.AddComponent<Renderer>();
        GameObject ghost = Obj("Ghost", 0, 1, 0, quest);
        ghost.AddComponent<Renderer>();
        var q = quest.AddComponent<T>();
        q.ID = id;
        q.Requered_Nuts_Amount = nuts;
        q.NutCoin = nutCoin;
        q.Objects_Need = new[] { new Quest_Object.Requered_Object { Id = needs.ID, GhostOfObject = ghost.transform, Object_Reference = needs.transform } };
        return q;
    }

    static Door_Event Door(string name, float z)
    {
        GameObject door = Obj(name, 0, 3, z);
        Box(door, new Vector3(4, 6, 4), true);
        door.AddComponent<Animator>();
        door.AddComponent<AudioSource>();
        return door.AddComponent<Door_Event>();
    }

    static T Switch<T>(string name, float x, float z) where T : Switcher_Event, new()
    {
        GameObject switcher = Obj(name, x, 1, z);
        Sphere(switcher, 2);
        switcher.AddComponent<Animator>();
        return switcher.AddComponent<T>();
    }

    /// <summary>
    /// Click calls the stored action, not the Button component's own events, and passes it the
    /// command's number.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action<int> click)
    {
        GameObject button = Obj(name, parent: parent);
        button.AddComponent<Button>();
        Controls[name] = (button, click);
        return button;
    }

    static Toggle Toggle(string name, GameObject parent, Action changed)
    {
        var toggle = Obj(name, parent: parent).AddComponent<Toggle>();
        // The toggle's click ignores its argument.
        Controls[name] = (toggle.gameObject, n => { toggle.isOn = !toggle.isOn; changed(); });
        return toggle;
    }

    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        // SetParent with worldPositionStays false, followed by localPosition, makes x, y and z
        // relative to the parent; a null parent makes a root object.
        g.transform.SetParent(parent?.transform, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static SphereCollider Sphere(GameObject g, float radius)
    {
        var sphere = g.AddComponent<SphereCollider>();
        sphere.radius = radius;
        // Every sphere made here is a trigger, so none of them blocks movement.
        sphere.isTrigger = true;
        return sphere;
    }

    static BoxCollider Box(GameObject g, Vector3 size, bool trigger)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    // Art is not written: a named blank clip stands for each sound.
    static AudioFX Fx(string name) => new AudioFX { Clips = new[] { new AudioClip { name = name } } };

    /// <summary>
    /// Searches each root's tree depth first, parent before children, and returns the first match,
    /// so a repeated name such as Hand or Sparks gives only the first one found; returns null when
    /// none matches.
    /// </summary>
    public static GameObject Find(string name)
    {
        foreach (GameObject root in Host.Roots)
        {
            foreach (Transform t in Tree(root.transform))
            {
                if (t.name == name) return t.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Yields t itself first, then each child's whole subtree in child order, recursing once per
    /// level of depth.
    /// </summary>
    public static IEnumerable<Transform> Tree(Transform t)
    {
        yield return t;
        foreach (Transform child in t)
        {
            foreach (Transform d in Tree(child)) yield return d;
        }
    }
}
