using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two levels, built in code with the objects, components and inspector values that the
/// editor's scenes would hold. Clips, sounds and sprites are blank placeholders with a name and a
/// length.
/// </summary>
public static class Levels
{
    public const int TreeLayer = 8, GroundLayer = 10, PlayerLayer = 11, AnimalLayer = 12;

    /// <summary>What a UI button's click does beside its message: NGUI's activate targets.</summary>
    public static readonly Dictionary<string, Action> OnClick = new Dictionary<string, Action>();

    public static void Register()
    {
        PlayerLoop.Register("Menu", Menu);
        PlayerLoop.Register("Game", Game);
    }

    static GameObject Obj(string name, Vector3 position, GameObject parent = null, int layer = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { layer = layer, tag = tag };
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = position;
        return g;
    }

    static GameObject Obj(string name, GameObject parent = null) { return Obj(name, Vector3.zero, parent); }

    static Animation Anim(GameObject g, params AnimationClip[] clips)
    {
        var a = g.AddComponent<Animation>();
        foreach (AnimationClip c in clips) a.AddClip(c);
        return a;
    }

    static AnimationClip Clip(string name, float length = 1) { return new AnimationClip(name, length); }
    static AudioClip Sound(string name, float length = 1) { return new AudioClip(name, length); }

    static T Widget<T>(string name, GameObject parent, Vector3 position = default(Vector3)) where T : Component
    {
        return Obj(name, position, parent).AddComponent<T>();
    }

    /// <summary>A UI button: its script and a UILabel with its caption, its name.</summary>
    static T Button<T>(string name, GameObject parent) where T : Component
    {
        var button = Widget<T>(name, parent);
        button.gameObject.AddComponent<UILabel>().text = name;
        return button;
    }

    static void Menu()
    {
        OnClick.Clear();
        Obj("Main Camera", new Vector3(0, 1, -10), tag: "MainCamera").AddComponent<Camera>();
        GameObject ui = Obj("UI");

        var init = Obj("Settings", ui).AddComponent<InitializationMenu>();
        init.Volume = Widget<UISlider>("Volume", ui);
        init.WailOn = Widget<UISprite>("WailOn", ui).gameObject;
        init.WailOff = Widget<UISprite>("WailOff", ui).gameObject;
        init.EffectOn = Widget<UISprite>("EffectOn", ui).gameObject;
        init.EffectOff = Widget<UISprite>("EffectOff", ui).gameObject;

        UILabel score = Widget<UILabel>("Score", ui);
        int price = 100;
        foreach (string upgrade in new[] { "Health", "Speed", "Attack" })
        {
            var buy = Widget<BUY>(upgrade, ui);
            buy.PlayerPrefsName = upgrade;
            buy.SpriteFon = Widget<UISprite>(upgrade + "Fill", buy.gameObject);
            buy.Score = score;
            buy.PriceLabel = Widget<UILabel>(upgrade + "Price", buy.gameObject);
            buy.Price = price;
            price += 50;
        }

        GameObject wolf = Obj("MenuWolf", new Vector3(-2, 0, 0));
        GameObject bear = Obj("MenuBear", new Vector3(2, 0, 0));
        Anim(wolf, Clip("idle1"), Clip("howl", 2));
        Anim(bear, Clip("idle"), Clip("Roar", 2));
        wolf.AddComponent<AudioSource>();
        bear.AddComponent<AudioSource>();
        var wolfAnim = wolf.AddComponent<AnimationWolf>();
        var bearAnim = bear.AddComponent<BEARAnim>();
        wolfAnim.idle1 = Clip("idle1");
        wolfAnim.howl = Clip("howl", 2);
        wolfAnim.Howl = Sound("Howl", 3);
        wolfAnim.BEAR = bearAnim;
        bearAnim.idle = Clip("idle");
        bearAnim.Roar = Clip("Roar", 2);
        bearAnim.RoarAudio = Sound("Roar", 2);
        bearAnim.Wolf = wolfAnim;

        GameObject ambient = Obj("Ambient");
        ambient.AddComponent<AudioSource>();
        ambient.AddComponent<BackGroundSound>().RandomSound = new[] { Sound("Wind", 4), Sound("Birds", 3), Sound("Owl", 2) };

        Obj("Ads").AddComponent<Reclama>();
        Button<ExitGame>("Quit", ui);
    }

    static void Game()
    {
        OnClick.Clear();
        GameObject terrain = Obj("Terrain", new Vector3(0, -2.5f, 0), layer: GroundLayer, tag: "Terrain");
        terrain.AddComponent<BoxCollider>().size = new Vector3(400, 5, 400);
        GameObject ramp = Obj("Ramp", new Vector3(20, 0, 40), layer: GroundLayer);
        ramp.transform.rotation = Quaternion.Euler(-15, 0, 0);
        ramp.AddComponent<BoxCollider>().size = new Vector3(10, 2, 20);
        Obj("Rock", new Vector3(-40, 6, 0)).AddComponent<BoxCollider>().size = new Vector3(6, 12, 6);

        // The wolf, its head and the body that the cameras see.
        GameObject wolf = Obj("Wolf", Vector3.zero, layer: PlayerLayer, tag: "Player");
        GameObject head = Obj("Head", new Vector3(0, 0.8f, 0.5f), wolf);
        Obj("WolfBody", new Vector3(0, 0.5f, 0), wolf).AddComponent<Renderer>().gameObject.AddComponent<VisibleCharacter>();
        var capsule = wolf.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0, 0.5f, 0);
        capsule.radius = 0.4f;
        capsule.height = 1;
        wolf.AddComponent<AudioSource>();
        Anim(wolf, Clip("idle"), Clip("walk"), Clip("run"), Clip("death", 1.5f), Clip("dead"), Clip("bite", 0.5f), Clip("howl", 2));
        wolf.AddComponent<CharacterControls>();
        var input = wolf.AddComponent<PlayerInputController>();
        var health = wolf.AddComponent<HealthWolf>();
        var wail = wolf.AddComponent<WailSound>();
        var animation = wolf.AddComponent<AnimationController>();
        var personal = wolf.AddComponent<PersonalAnimationWolf>();
        animation.idle = Clip("idle");
        animation.walk = Clip("walk");
        animation.run = Clip("run");
        animation.root = wolf.transform;

        // The cameras: the main one follows the wolf; the minimap looks down on it.
        GameObject cam = Obj("Main Camera", new Vector3(0, 5, -5), tag: "MainCamera");
        var mainCamera = cam.AddComponent<Camera>();
        cam.AddComponent<MotorCamera>();
        var world = cam.AddComponent<SetupWorld>();
        world.camera = mainCamera;
        world.TreeDistance = 60;
        GameObject minimap = Obj("Minimap", new Vector3(0, 40, 0), wolf);
        minimap.transform.localRotation = Quaternion.Euler(90, 0, 0);
        minimap.AddComponent<Camera>().farClipPlane = 45;
        var viewport = minimap.AddComponent<UIViewport>();
        viewport.topLeft = Obj("MapTopLeft", new Vector3(0.6f, 0.8f, 2), cam).transform;
        viewport.bottomRight = Obj("MapBottomRight", new Vector3(1.4f, 0.3f, 2), cam).transform;
        viewport.fullSize = 40;

        // The HUD.
        GameObject hud = Obj("HUD");
        var joy = Widget<VCAnalogJoystickBase>("Joystick", hud);
        input.joy = joy;
        var aButton = Widget<VCButtonBase>("A", hud);
        var timer = Widget<UISprite>("ATimer", aButton.gameObject).gameObject.AddComponent<ButtonTimer>();
        timer.TimerActiv = 1.5f;
        GameObject pause = Button<PauseOn>("Pause", hud).gameObject;
        GameObject pauseMenu = Obj("PauseMenu", hud);
        Button<PauseOff>("Resume", pauseMenu);
        Button<Restart>("Restart", pauseMenu);
        Button<Exit>("Exit", pauseMenu);
        pauseMenu.SetActive(false);
        OnClick["Pause"] = () => pauseMenu.SetActive(true);
        OnClick["Resume"] = () => pauseMenu.SetActive(false);
        GameObject deathScreen = Obj("DeathScreen", hud);
        Button<RestartDeath>("Again", deathScreen);
        Button<Exit>("Exit", deathScreen);
        deathScreen.SetActive(false);

        health.HealthUiFront = Widget<UISprite>("HealthBar", hud);
        health.HealthUiFront.width = 210;
        health.healthwolfLabel = Widget<UILabel>("HealthLabel", hud);
        health.HealthmaxLabel = Widget<UILabel>("HealthMax", hud);
        health.BloodImage = Widget<UISprite>("Blood", hud);
        health.AButton = aButton.gameObject;
        health.AnalogJoystick = joy.gameObject;
        health.Pause = pause;
        health.DeathSprite = deathScreen;
        health.from = 10;
        health.to = 210;
        health.DeathWolf = Clip("death", 1.5f);
        health.DeatWolf = Clip("dead");
        health.DeathSound = Sound("WolfDeath", 2);

        wail.Abutton = timer;
        wail.raycastLayers = 1 << AnimalLayer;
        wail.HubHead = head.transform;
        wail.Howl = Sound("Howl", 3);
        wail.Bite = Sound("Bite", 0.4f);
        wail.StandBite = Clip("bite", 0.5f);
        wail.rotationSpeed = 40;
        personal.Abutton = aButton;
        personal.HubHead = head.transform;
        personal.HowlWolf = Clip("howl", 2);
        personal.StandBite = Clip("bite", 0.5f);
        personal.RunBite = Clip("bite", 0.5f);
        personal.rotationSpeed = 40;
        personal.Howl = Sound("Howl", 3);
        personal.Bite = Sound("Bite", 0.4f);

        GameObject scoreLabel = Obj("Score", hud);
        scoreLabel.AddComponent<UILabel>();
        scoreLabel.AddComponent<AudioSource>();
        var score = scoreLabel.AddComponent<Score>();
        score.Bonus = Sound("Bonus", 1);

        GameObject questPanel = Obj("Quest", new Vector3(300, 0, 0), hud);
        var tween = questPanel.AddComponent<UITweener>();
        tween.from = new Vector3(300, 0, 0);
        tween.to = Vector3.zero;
        tween.duration = 0.5f;
        questPanel.AddComponent<QuestPos>().Tween = tween;
        var quest = questPanel.AddComponent<QuestControl>();
        quest.Num = Widget<UILabel>("QuestNumber", questPanel);
        quest.BonusLabel = Widget<UILabel>("QuestBonusAmount", questPanel);
        quest.AmountName1 = Widget<UILabel>("QuestAmount1", questPanel);
        quest.AmountName2 = Widget<UILabel>("QuestAmount2", questPanel);
        quest.QuestBonus = Widget<UILabel>("QuestBonus", questPanel);
        quest.Score = score;
        health.Quest = questPanel;

        GameObject enemyPanel = Obj("EnemyPanel", hud);
        var enemyUI = enemyPanel.AddComponent<HealthEnemyUI>();
        enemyUI.from = 10;
        enemyUI.to = 210;
        foreach (string sprite in new[] { "Health Enemy", "Back Enemy", "Front Enemy", "Enemy" })
            Widget<UISprite>(sprite, enemyPanel);
        wail.EnemyUI = enemyUI;

        // The animals, their spawn points and the agent-driven one.
        var life = Obj("LifeManager").AddComponent<LifeManager>();
        life.PrefabsBEAR = PlayerLoop.Prefab(() => Animal("BEAR", true));
        life.PrefabsBOAR = PlayerLoop.Prefab(() => Animal("BOAR", true));
        life.PrefabsFOX = PlayerLoop.Prefab(() => Animal("FOX", false));
        life.PrefabsRABBIT = PlayerLoop.Prefab(() => Animal("RABBIT", false));
        life.PrefabsSTAG = PlayerLoop.Prefab(() => Animal("STAG", false));
        life.BEARAmount = 2;
        life.BOARAmount = 2;
        life.FOXAmount = 3;
        life.RABBITAmount = 4;
        life.STAGAmount = 2;
        life.BonusBEAR = 300;
        life.BonusBOAR = 200;
        life.BonusFOX = 100;
        life.BonusRABBIT = 50;
        life.BonusSTAG = 150;
        life.Randomrange = 8;
        var points = new List<Transform>();
        for (int i = 0; i < 8; i++)
        {
            double a = i * Math.PI / 4;
            GameObject point = Obj("SpawnPoint" + i, new Vector3(50 * (float)Math.Sin(a), 0, 50 * (float)Math.Cos(a)));
            point.AddComponent<Renderer>();
            point.AddComponent<VisibleCharacter>();
            points.Add(point.transform);
        }
        life.SpawnPoint = points.ToArray();
        life.score = score;
        life.Quest = quest;

        GameObject proba = Obj("Wanderer", new Vector3(-30, 0, -30));
        proba.AddComponent<NavMeshAgent>();
        Rays(proba);
        var probaAI = proba.AddComponent<Proba>();
        probaAI.PositionOfset = true;
        probaAI.AttackDistans = 15;
        probaAI.ChaseDistans = 30;
        probaAI.groundedCheckOffset = 0;
        probaAI.DebugGizmos = false;

        GameObject tree = Obj("Tree", new Vector3(0, 0, 100), layer: TreeLayer);
        tree.AddComponent<Renderer>();
        tree.AddComponent<BillboardLaub>();
        GameObject lifeBar = Obj("LifeBar", new Vector3(5, 1, 5));
        lifeBar.AddComponent<Renderer>();
        lifeBar.AddComponent<Life>().Size = 0.5f;
    }

    /// <summary>The four ray children and the two slope scripts of an animal.</summary>
    static void Rays(GameObject animal)
    {
        var forward = animal.AddComponent<ForwardRay>();
        var sideways = animal.AddComponent<SidewaysRay>();
        forward.RaiFront = Obj("RayFront", new Vector3(0, 1, 0.5f), animal).transform;
        forward.RaiBack = Obj("RayBack", new Vector3(0, 1, -0.5f), animal).transform;
        sideways.RaiLeft = Obj("RayLeft", new Vector3(-0.3f, 1, 0), animal).transform;
        sideways.RaiRight = Obj("RayRight", new Vector3(0.3f, 1, 0), animal).transform;
        forward.raycastLayers = sideways.raycastLayers = 1 << GroundLayer;
        forward.turnSpeed = sideways.turnSpeed = 2;
        forward.showGizmos = sideways.showGizmos = false;
    }

    /// <summary>A prefab: an aggressive animal (AiEnemy, LifeMarker) or a prey (LoserAiEnemy,
    /// LifeMarkerLoser).</summary>
    static GameObject Animal(string kind, bool aggressive)
    {
        GameObject animal = Obj(kind, Vector3.zero, layer: AnimalLayer, tag: "Enemy");
        var capsule = animal.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0, 0.5f, 0);
        capsule.radius = 0.4f;
        capsule.height = 1;
        animal.AddComponent<CharacterControls>().speed = 4;
        animal.AddComponent<NavMeshAgent>();
        Anim(animal, Clip("idle"), Clip("walk"), Clip("run"), Clip("death", 1.5f), Clip("bite", 0.5f));
        animal.AddComponent<AudioSource>();
        var health = animal.AddComponent<HealthEnemy>();
        health.DeathEnemy = Clip("death", 1.5f);
        health.DeathSound = Sound(kind + "Death", 1);
        health.DamageFromAttack = 20;
        health.DelayTriggerOn = 2;
        var animation = animal.AddComponent<AnimationController>();
        animation.idle = Clip("idle");
        animation.walk = Clip("walk");
        animation.run = Clip("run");
        animation.root = animal.transform;
        Rays(animal);
        Obj(kind + "Body", new Vector3(0, 0.5f, 0), animal).AddComponent<Renderer>().gameObject.AddComponent<VisibleCharacter>();
        GameObject marker = Obj(kind + "Marker", new Vector3(0, 2, 0), animal);
        marker.AddComponent<Image>();
        if (aggressive)
        {
            var ai = animal.AddComponent<AiEnemy>();
            ai.AttackDistans = 10;
            ai.ChaseDistans = 20;
            ai.DistanceBite = 4;
            ai.DistanceWalk = 9;
            ai.DamagePlayer = 10;
            ai.BiteAnimation = new[] { Clip("bite", 0.5f) };
            ai.BiteAudio = new[] { Sound(kind + "Bite", 0.5f) };
            ai.RoarAudio = Sound(kind + "Roar", 1.5f);
            ai.raycastLayers = 1 << PlayerLayer;
            ai.DebugGizmos = false;
            var lifeMarker = marker.AddComponent<LifeMarker>();
            lifeMarker.DistansMarkerActiv = 30;
            lifeMarker.MarkerSprite = new Sprite("Marker");
            lifeMarker.HealthSprite = new Sprite("Health");
        }
        else
        {
            var ai = animal.AddComponent<LoserAiEnemy>();
            ai.EnemyName = kind;
            ai.AttackDistans = 8;
            ai.ChaseDistans = 20;
            ai.point2 = Obj("FleePoint", animal).transform;
            ai.DebugGizmos = false;
            var lifeMarker = marker.AddComponent<LifeMarkerLoser>();
            lifeMarker.DistansMarkerActiv = 30;
            lifeMarker.MarkerSprite = new Sprite("Marker");
            lifeMarker.HealthSprite = new Sprite("Health");
        }
        return animal;
    }
}
