// The game's scenes, built in code from the real scripts (no scene files, no art), with the
// indices that Scenemanager and GameManger load.
using System.Collections.Generic;
using System.Reflection;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Each builder runs when Host loads its index and creates every object of that scene from plain
/// GameObjects, with fields filled either directly, by name through Inspect, or through private
/// fields.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Indices 1, 2 and 4 all build the same match. They differ only in the manager and
        // analytics component types passed in, with index 4 using TornamentManager instead of
        // GameManger.
        Host.AddScene(0, "MainMenu", Menu);
        Host.AddScene(1, "QuickMatch", () => Match(typeof(GameManger), typeof(GAQuickMatch)));
        Host.AddScene(2, "Tournament", () => Match(typeof(GameManger), typeof(GATournament)));
        Host.AddScene(3, "Sandbox", Sandbox);
        Host.AddScene(4, "TournamentManager", () => Match(typeof(TornamentManager), typeof(GATournament)));
    }

    /// <summary>
    /// Position is set after the parent, and transform.position is the world position. That is why
    /// callers give children world coordinates, such as a wheel at x + 8 under a car at x 8.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Each call creates a new GameObject of that name holding just T, under the given parent.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A panel is a GameObject with an Image; passing false builds it inactive, so its children are
    /// inactive in the hierarchy too.
    /// </summary>
    static GameObject Panel(string name, Transform parent, bool active = true)
    {
        var panel = Add<Image>(name, parent).gameObject;
        panel.SetActive(active);
        return panel;
    }

    // As the inspector sets a component's public fields by name: one hidden from it stays unset.
    static void Inspect(Component target, Dictionary<string, object> parts)
    {
        // GetFields returns only public fields. Dictionary entries that name no field of the type
        // are ignored, so one dictionary can serve both manager types. A value whose type does not
        // fit the field makes SetValue throw.
        foreach (var field in target.GetType().GetFields())
            if (parts.TryGetValue(field.Name, out object part) && !field.IsDefined(typeof(HideInInspector), false)) field.SetValue(target, part);
    }

    static void SetPrivate(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static void Menu()
    {
        // The MainCamera tag is what Camera.main searches for.
        var camera = Make("Main Camera", null, 0, 2, -8, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<RCCCarChange>();
        var showroom = Make("Showroom Car").AddComponent<ObjectRotation>();
        showroom.y = true;
        showroom.speed = 30;

        var canvas = Make("Canvas").transform;
        var main = Panel("MainPanel", canvas);
        var mode = Panel("ModePanel", canvas);
        var tournaments = Panel("TournamentPanel", mode.transform, false);
        var ui = Make("UIManger").AddComponent<UIManger>();
        ui.mainPanel = main;
        ui.ModePanel = mode;
        ui.DiffucultySlider = Add<Slider>("DifficultySlider", main.transform);
        ui.DiffucultySlider.value = 1;
        ui.dText = Label("DifficultyText", main.transform, "Easy");
        ui.roundsText = Add<InputField>("GoalsInput", main.transform);
        ui.splashPanel = Panel("SplashPanel", canvas);
        ui.WinTornametsImage = Add<Image>("LockedCarNotice", canvas);
        // A clear colour keeps the image present but invisible at the start.
        ui.WinTornametsImage.color = Color.clear;

        var scenes = Make("Scenemanager").AddComponent<Scenemanager>();
        scenes.ModeSelection = Panel("ModeSelection", mode.transform);
        scenes.QuickMatchPanel = Panel("QuickMatchPanel", mode.transform, false);
        scenes.tornamentSelectionPanel = tournaments;
        // The button sits under the tournament panel, which is built inactive, so it starts out
        // inactive in the hierarchy.
        scenes.tornament2 = Add<Button>("Tournament2Button", tournaments.transform);
        scenes.loading = Panel("LoadingPanel", canvas, false);
        scenes.goals = 2;
        scenes.matches = 2;
        Make("GA").AddComponent<GAMainMenu>();
    }

    // Goal1 takes the enemies' goals at one end, Goal2 the player's at the other.
    static void Match(System.Type manager, System.Type analytics)
    {
        // The field is centred on z -155.9. The floor box spans x -30 to 30 and z -205.9 to
        // -105.9, with its top at y 0. The camera stands 25 up, behind the Goal1 end.
        var camera = Make("Main Camera", null, 0, 25, -200, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<RCCCarCamera>();
        camera.AddComponent<CameraShaker>();
        // The floor has no Rigidbody, so it serves only as a static surface that bodies land on.
        Make("Floor", null, 0, -0.5f, -155.9f).AddComponent<BoxCollider>().size = new Vector3(60, 1, 100);

        var ball = Make("Ball", null, 0, 13.97f, -155.9f, "Ball");
        // The cross hair lies on the floor at the ball's x and z, 0.5 up.
        ball.AddComponent<BallScript>().CrossHair = Make("CrossHair", null, 0, 0.5f, -155.9f);
        ball.AddComponent<Rigidbody>().mass = 0.2f;
        // A radius of 1 leaves the ball at rest with its centre at y 1 on the floor's top at 0,
        // after falling from 13.97.
        ball.AddComponent<SphereCollider>().radius = 1;
        ball.AddComponent<MeshRenderer>();
        ball.AddComponent<AudioSource>();
        // Each goal lies 40 units from the centre, at z -195.9 and z -115.9.
        MakeGoal("Goal1", 2, -195.9f);
        MakeGoal("Goal2", 1, -115.9f);
        // These effects are reached through their tags, which Make sets at creation.
        Make("GoalEffect", tag: "GoalEffect").AddComponent<ParticleSystem>();
        Make("ResetEffect", tag: "ResetEffect").AddComponent<ParticleSystem>();

        var canvas = Make("Canvas").transform;
        var goals = Make("GoalManager", tag: "GoalManager").AddComponent<GoalManager>();
        goals.PlayerScores = Label("PlayerScore", canvas, "0");
        goals.EnemyScores = Label("EnemyScore", canvas, "0");

        var resetPanel = Panel("ResetPanel", canvas);
        var restart = Add<Button>("RestartButton", resetPanel.transform);
        var next = Add<Button>("NextMatchButton", resetPanel.transform);
        next.gameObject.SetActive(false);
        var pause = Add<Button>("PauseButton", canvas);
        var loading = Panel("LoadingPanel", canvas, false);
        var parts = new Dictionary<string, object>
        {
            ["resetPanel"] = resetPanel, ["playerCar"] = new[] { Car(0), Car(1), Car(2) },
            ["winningImage"] = new Sprite { name = "Win" }, ["LossingImage"] = new Sprite { name = "Loss" },
            ["pauseImage"] = new Sprite { name = "Pause" }, ["pauseButton"] = pause, ["PuaseBn"] = pause,
            ["resumeButton"] = Add<Button>("ResumeButton", canvas), ["countDownText"] = Label("CountDown", canvas),
            ["GoalsToDo"] = Label("GoalsToDo", canvas), ["nextMatchBn"] = next, ["restartBn"] = restart,
            ["restartButton"] = restart, ["menuBn"] = Add<Button>("MenuButton", resetPanel.transform),
            ["loading"] = loading, ["Add"] = Panel("AdPanel", canvas, false), ["MatchText"] = Label("MatchText", canvas),
        };
        // Deactivated only after its three buttons were added; NextMatchButton was already
        // switched off on its own.
        resetPanel.SetActive(false);
        var managers = Make("Managers");
        // AddComponent(Type) gives the new manager, and Inspect fills it from the dictionary
        // before the analytics and other managers are added beside it.
        Inspect(managers.AddComponent(manager), parts);
        managers.AddComponent(analytics);

        var enemies = managers.AddComponent<EnemyManager>();
        enemies.enemyPrefabs = Enemy();
        // The spawns lie at z -140 and -130, between the ball at -155.9 and Goal2 at -115.9, at x
        // -20, 20 and 0.
        enemies.eneySpawnPos = new[] { Make("Spawn1", null, -20, 0.5f, -140).transform,
            Make("Spawn2", null, 20, 0.5f, -140).transform, Make("Spawn3", null, 0, 0.5f, -130).transform };
        var carUI = managers.AddComponent<CarUIHandler>();
        carUI.goalImage = Add<Image>("GoalBanner", canvas);
        carUI.goalImage.color = Color.clear;
        carUI.boostFill = Add<Image>("BoostFill", canvas);
        var scenes = managers.AddComponent<Scenemanager>();
        // This Scenemanager shares the loading panel that the dictionary hands to the match
        // manager.
        scenes.loading = loading;
        scenes.goals = 2;
        scenes.matches = 2;

        // A 1.5 cube centred at y 0.75 rests on the floor's top at 0. With no Rigidbody it never
        // moves, and it meets only bodies.
        var barrel = Make("Barrel", null, 20, 0.75f, -170);
        barrel.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1.5f);
        barrel.AddComponent<MeshRenderer>();
        barrel.AddComponent<BarrelScript>().barrelBlast = Make("BarrelBlast").AddComponent<ParticleSystem>();
    }

    static void MakeGoal(string name, int goalID, float z)
    {
        // The tag is the goal's name, so Goal1 and Goal2 are also found by tag.
        var goal = Make(name, null, 0, 1, z, name);
        // Goal1 gets goalID 2 and Goal2 gets goalID 1.
        goal.AddComponent<Goal>().goalID = goalID;
        var box = goal.AddComponent<BoxCollider>();
        box.size = new Vector3(60, 20, 2);
        box.isTrigger = true;
    }

    // The player's car, facing Goal2 behind the ball.
    static GameObject Car(int index)
    {
        var car = Host.Prefab("Car" + index);
        car.tag = "Player";
        car.transform.position = new Vector3(8, 0.5f, -165.9f);
        // Torque rises by 300 a car: 1500, 1800 and 2100 for indices 0, 1 and 2.
        car.AddComponent<RCCCarControllerV2>().engineTorque = 1500 + 300 * index;
        var boost = car.AddComponent<BoostManager>();
        boost.boostTorque = 4000;
        boost.maxBlur = 1;
        boost.minFov = 60;
        boost.speedParticals = Add<ParticleSystem>("SpeedParticles", car.transform);
        car.AddComponent<CarHealth>();
        // A 2 by 1 by 4 box centred at y 0.5 puts the car's bottom on the floor's top at 0.
        car.AddComponent<Rigidbody>().mass = 1500;
        car.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
        // The four wheel offsets are ±1 in x and ±1.5 in z. They are added to the car's own x 8
        // and z -165.9 because Make takes world positions, so moving the car means changing both.
        foreach (var (x, z) in new[] { (-1f, 1.5f), (1f, 1.5f), (-1f, -1.5f), (1f, -1.5f) })
        {
            var wheel = Make("Wheel", car.transform, x + 8, 0.3f, z - 165.9f);
            wheel.AddComponent<WheelCollider>();
            var skid = wheel.AddComponent<SkidFriction>();
            skid.skidTrail = Make("SkidTrail", wheel.transform);
            // The skid trail exists from the start but stays hidden.
            skid.skidTrail.SetActive(false);
            skid.skidSmoke = Add<ParticleSystem>("SkidSmoke", wheel.transform);
        }
        // The arrow floats 2 above the car's centre.
        Make("Arrow", car.transform, 8, 2, -165.9f).AddComponent<BallPointer>();
        return car;
    }

    static GameObject Enemy()
    {
        // The result goes to EnemyManager as its enemyPrefabs.
        var enemy = Host.Prefab("Enemy");
        enemy.tag = "Enemy";
        // Inspect then fills the four wheel fields by name, skipping any marked HideInInspector.
        var ai = enemy.AddComponent<CarAi>();
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Rigidbody>().mass = 1000;
        enemy.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
        Inspect(ai, new Dictionary<string, object>
        {
            ["WheelFL"] = Make("WheelFL", enemy.transform, -1, -0.2f, 1.5f).transform,
            ["WheelFR"] = Make("WheelFR", enemy.transform, 1, -0.2f, 1.5f).transform,
            ["WheelRL"] = Make("WheelRL", enemy.transform, -1, -0.2f, -1.5f).transform,
            ["WheelRR"] = Make("WheelRR", enemy.transform, 1, -0.2f, -1.5f).transform,
        });
        Make("Front", enemy.transform, 0, 0, 2.1f).AddComponent<AiBallCheck>();
        return enemy;
    }

    static void Sandbox()
    {
        Make("Main Camera", null, 0, 0, -10, "MainCamera").AddComponent<Camera>();
        var clicker = Make("Clicker", tag: "Clicker");
        // Kinematic, the clicker does not fall or move on its own, but as a body it still forms
        // overlap pairs with the static buttons.
        clicker.AddComponent<Clicker>().movValue = 5;
        clicker.AddComponent<BoxCollider>().isTrigger = true;
        clicker.AddComponent<Rigidbody>().isKinematic = true;
        // Each button keeps the default unit BoxCollider and no Rigidbody, at x 3 and x -6.
        foreach (var (name, x) in new[] { ("NearButton", 3f), ("FarButton", -6f) })
        {
            var button = Make(name, null, x);
            button.AddComponent<BoxCollider>();
            button.AddComponent<ButtonScripts>();
        }

        var follow = Make("Follow Camera", null, 0, 5, -10);
        follow.AddComponent<Camera>();
        var smooth = follow.AddComponent<SmoothFollow>();
        // These SmoothFollow fields are non-public, so they are written through reflection; the
        // target is the clicker.
        SetPrivate(smooth, "target", clicker.transform);
        SetPrivate(smooth, "rotationDamping", 3f);
        SetPrivate(smooth, "heightDamping", 2f);
        var top = Make("Top Camera", null, 0, 20);
        top.AddComponent<Camera>();
        // Only the follow camera starts active; the menu holds both cameras in the order follow,
        // then top.
        top.SetActive(false);
        var cameras = Make("CameraMenu").AddComponent<SimpleActivatorMenu>();
        // The switch button's GUIText lives on the menu's own object.
        cameras.camSwitchButton = cameras.gameObject.AddComponent<GUIText>();
        cameras.objects = new[] { follow, top };

        var banner = Make("Banner");
        banner.SetActive(false);
        var activator = Make("Activator").AddComponent<TimedObjectActivator>();
        // Its single entry points at the inactive banner with a delay of 2.
        activator.entries.entries = new[] { new TimedObjectActivator.Entry { target = banner, delay = 2 } };
        Make("Debris").AddComponent<TimedObjectDestructor>();
    }
}
