/*
 * Builds each scene in code. Start registers one builder per build index with the engine, wraps
 * each builder so it first empties Panels and Built, seeds Random and loads the chosen scene. The
 * builders create objects through Make, which records every object in Built, and through the
 * Panel, Text, Button and Clip helpers. They then set the references, inspector values and private
 * fields (through Engine.SetField) that the game scripts read. The components are attached while
 * Engine.LoadScene is loading, so they are woken only after the builder returns, and only those on
 * objects that are active by then.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scenes: builds each scene's objects by build index, with the components,
/// references and inspector values the scripts expect. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program uses this when no seed argument is given; Start passes it to Random.InitState.
    /// </summary>
    public const int DefaultSeed = 7;

    /// <summary>
    /// These are bit positions: the masks below shift 1 by them, so pickups and effigies together
    /// give (1 &lt;&lt; 6) | (1 &lt;&lt; 7) = 192.
    /// </summary>
    public const int PickupLayer = 6;
    public const int EffigyLayer = 7;
    public const int LampLayer = 8;

    /// <summary>The panels of the scene loaded last, for the status line.</summary>
    public static readonly List<GameObject> Panels = new List<GameObject>();

    /// <summary>Every object the scene loaded last was built with, for `show NAME`.</summary>
    public static readonly List<GameObject> Built = new List<GameObject>();

    /// <summary>Registers each scene's builder, which first empties Panels and Built, and loads the scene.</summary>
    public static void Start(int scene, int seed)
    {
        // The array position is the build index: 0 menu, 1 level, 2 intro, 3 end, 4 cryptic
        // screen.
        System.Action[] builders = { Menu, Level, Intro, End, Cryptic };
        for (int i = 0; i < builders.Length; i++)
        {
            // The local copy gives each lambda its own builder; a lambda that captured i would see
            // its final value, 5, and index past the array.
            System.Action build = builders[i];
            Engine.Register(i, () =>
            {
                Panels.Clear();
                Built.Clear();
                build();
            });
        }
        // Seeding before the load makes the random draws of building and running the scene start
        // from the same point for a given seed.
        Random.InitState(seed);
        Engine.LoadScene(scene);
    }

    static void Menu()
    {
        GameObject menu = Panel("Menu");
        MenuButtons buttons = menu.AddComponent<MenuButtons>();
        // Play goes to build index 2, the intro scene, and not straight to the level.
        Button("Play", menu, () => buttons.GotoLevel(2));
        Button("Quit", menu, buttons.QuitGame);

        GameObject splash = Make("Splash");
        splash.AddComponent<AudioSource>();
        SplashScreen splashScreen = splash.AddComponent<SplashScreen>();
        splashScreen.clip = Clip("splash", 5);
        splashScreen.loadPanel = menu;

        Settings settings = Make("Settings").AddComponent<Settings>();
        settings.master = new AudioMixer { name = "Master" };
        settings.masterVol = Make("Master Volume", menu).AddComponent<Slider>();
        settings.radioVol = Make("Radio Volume", menu).AddComponent<Slider>();
        settings.mouseS = Make("Mouse Sensitivity", menu).AddComponent<Slider>();
        // Only the sensitivity slider gets a range, 1 to 100; the volume sliders keep their
        // default range.
        settings.mouseS.minValue = 1;
        settings.mouseS.maxValue = 100;
        settings.fullscreen = Make("Fullscreen", menu).AddComponent<TMP_Dropdown>();
        settings.masterVol.onValueChanged.AddListener(settings.SetMasterVol);
        settings.radioVol.onValueChanged.AddListener(settings.SetRadioVol);
        settings.mouseS.onValueChanged.AddListener(settings.SetMouseSens);
        settings.fullscreen.onValueChanged.AddListener(settings.SetFullScreen);
    }

    static void Intro()
    {
        Make("Intro").AddComponent<GoToLevel>();
    }

    static void Level()
    {
        GameObject hud = Panel("HUD");
        Text("Health", hud, "").gameObject.AddComponent<HealthText>();
        Text("Health Boxes", hud, "").gameObject.AddComponent<HealthBoxesText>();
        Text("Glowsticks", hud, "").gameObject.AddComponent<GlowstickText>();
        Text("Effigies", hud, "").gameObject.AddComponent<EffigyCounter>();
        Slider staminaBar = Make("Stamina Bar", hud).AddComponent<Slider>();
        // The stamina bar starts hidden, and Stamina reaches it only through its private
        // staminaSlider field, set below.
        staminaBar.gameObject.SetActive(false);
        Slider fill = Make("Effigy Fill", hud).AddComponent<Slider>();

        GameObject player = Make("Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        Health health = player.AddComponent<Health>();
        health.clip = Clip("heal", 1);
        Stamina stamina = player.AddComponent<Stamina>();
        // SetField writes private fields by name and throws MissingFieldException if Stamina has
        // no field of that name.
        Engine.SetField(stamina, "sfx", Clip("exhausted", 2));
        Engine.SetField(stamina, "staminaSlider", staminaBar);
        player.AddComponent<HealthBox>();
        Glowstick glowstick = player.AddComponent<Glowstick>();
        glowstick.glowStick = GlowstickPrefab();
        glowstick.clip = Clip("glowstick crack", 1);
        player.AddComponent<PlayerLocomotion>().clip = new[] { Clip("step1", 0.3f), Clip("step2", 0.3f) };
        // The camera is a child 1.6 above the player's origin and is tagged MainCamera, which
        // Camera.main and the status line need; the radio and zippo sit at the same offset under
        // it, so they move with the view.
        GameObject eyes = Make("Main Camera", player, 0, 1.6f, 0);
        eyes.tag = "MainCamera";
        eyes.AddComponent<Camera>();
        Radio radio = Make("Radio", eyes, 0.3f, -0.3f, 0.5f).AddComponent<Radio>();
        radio.on = Color.green;
        radio.off = Color.red;
        Make("Radio Light", radio.gameObject).AddComponent<Light>();
        Zippo zippo = Make("Zippo", eyes, 0.3f, -0.3f, 0.5f).AddComponent<Zippo>();
        // The flame light starts off; from then on Zippo.Update sets it every frame from
        // ZippoManager.instance.IsOn.
        Make("Flame", zippo.gameObject).AddComponent<Light>().enabled = false;
        Make("Overlay Camera").AddComponent<Camera>().gameObject.AddComponent<SnapToMainCam>();

        GameObject inventory = Make("Inventory");
        AudioSource radioSound = inventory.AddComponent<AudioSource>();
        radioSound.clip = Clip("static", 10);
        radioSound.loop = true;
        // With playOnAwake off the static loop stays silent when the engine wakes the source; with
        // it on, Engine.Wake would start it at load.
        radioSound.playOnAwake = false;
        RadioManager radioManager = inventory.AddComponent<RadioManager>();
        radioManager.clips = new[] { Clip("broadcast1", 20), Clip("broadcast2", 30) };
        radioManager.button = Clip("click", 0.2f);
        inventory.AddComponent<ZippoManager>();
        inventory.AddComponent<InventoryManager>();

        GameObject interaction = Make("Interaction");
        interaction.AddComponent<AudioSource>();
        InteractionSettings settings = interaction.AddComponent<InteractionSettings>();
        settings.clip = Clip("pickup", 0.5f);
        settings.slider = fill;
        // Interaction uses a mask of pickups and effigies: 64 | 128 = 192.
        settings.layer = (1 << PickupLayer) | (1 << EffigyLayer);

        Lamp("Lamp A", null, 0, 0);
        Lamp("Lamp B", null, 0, 30);
        Lamp("Lamp C", null, -80, 0);
        // Each row holds a room's x and z. Each of the five rooms gets three hidden props, 2 apart
        // along its x.
        float[,] rooms = { { -100, -100 }, { -20, -140 }, { 60, -120 }, { -160, -40 }, { 0, -80 } };
        for (int i = 0; i < rooms.GetLength(0); i++)
        {
            GameObject room = Make("Room " + (i + 1), null, rooms[i, 0], 0, rooms[i, 1]);
            Room r = room.AddComponent<Room>();
            r.objects = new GameObject[3];
            for (int j = 0; j < 3; j++)
            {
                r.objects[j] = Make("Prop", room, j * 2, 0, 0);
                r.objects[j].SetActive(false);
            }
            // Room 5, at (0, -80), holds Lamp D. The other four get a disabled NavMeshObstacle, so
            // there are four lamps in all, with LampManager's activeLights set to 2.
            if (i == 4)
            {
                Lamp("Lamp D", room, 0, 0);
            }
            else
            {
                Make("Blocker", room).AddComponent<NavMeshObstacle>().enabled = false;
            }
        }
        Make("Lamp Manager").AddComponent<LampManager>().activeLights = 2;

        GameObject win = EndPanel("Win Screen", "You escaped", hud);
        GameObject death = EndPanel("Death Screen", "You died", hud);
        // The death screen goes to Health and the win screen to the effigy spawner; both end
        // panels get the HUD as uiOverlay.
        health.panelToActivate = death;
        Make("Menu Buttons").AddComponent<MenuButtons>();

        GameObject spawner = Make("Effigy Spawner");
        EffigySpawner effigySpawner = spawner.AddComponent<EffigySpawner>();
        // The spawner's mask covers effigies and lamps: 128 | 256 = 384.
        effigySpawner.layer = (1 << EffigyLayer) | (1 << LampLayer);
        effigySpawner.winScreen = win;
        GameObject pausePanel = Panel("Pause Panel", null, false);
        Text("Paused", pausePanel, "Paused");
        spawner.AddComponent<Pause>().pausePanel = pausePanel;
        float[,] effigies = { { 130, 0 }, { 155, 0 }, { 180, 0 }, { 130, 25 }, { 155, 25 }, { 180, 25 }, { 140, 10 }, { -40, 60 } };
        for (int i = 0; i < effigies.GetLength(0); i++)
        {
            Effigy(i + 1, effigies[i, 0], effigies[i, 1]);
        }

        // This makes 24 glowstick pickups along z = 20 from x = -36 to 33 and 15 health boxes
        // along z = -20 from -21 to 21, each 3 apart. The pickup script goes on the prompt's
        // parent, which is the pickup object itself.
        for (int i = 0; i < 24; i++)
        {
            GameObject prompt = Pickup("Glowsticks", i * 3 - 36, 20, "E: glowsticks");
            prompt.transform.parent.gameObject.AddComponent<GlowstickPickup>().selectable = prompt;
        }
        for (int i = 0; i < 15; i++)
        {
            GameObject prompt = Pickup("Health Box", i * 3 - 21, -20, "E: health box");
            prompt.transform.parent.gameObject.AddComponent<HealthPickup>().selectable = prompt;
        }
        Make("Pickup Manager").AddComponent<PickupManager>();

        // The first two ghosts stand at the positions of rooms 1 and 3. The third becomes the
        // prefab SpawnManager is given: it is taken out of the engine's lists before LoadScene
        // wakes anything, so it never wakes, but it stays in Built and still appears under `show
        // Yurei`.
        Ghost("Yurei", -100, -100);
        Ghost("Yurei", 60, -120);
        Yurei prefab = Ghost("Yurei", 0, 0);
        Engine.MakePrefab(prefab.gameObject);
        Make("Spawn Manager").AddComponent<SpawnManager>().yurei = prefab;

        GameObject hitOverlay = Panel("Hit Overlay", null, false);
        hitOverlay.AddComponent<Animator>();
        hitOverlay.AddComponent<HealthScreenUI>();

        GameObject loading = Panel("Loading");
        LoadingIn loadingIn = loading.AddComponent<LoadingIn>();
        loadingIn.panel = hud;
        // The skip text has no parent, so it is not hidden when the loading panel is.
        loadingIn.skipText = Text("Skip Text", null, "Press E to skip").gameObject;
        Text("Tip", loading, "").gameObject.AddComponent<LoadingTip>().tips = new[]
        {
            "Ghosts only make a sound while the radio is on.",
            "Stand in the light of a lamp to be safe for a while.",
            "Effigies only burn while the lighter is lit.",
        };
        Button("Start", loading, loadingIn.StartGame);

        GameObject body = Make("Hanging Body", null, -60, 0, -60);
        body.AddComponent<Animator>();
        BodyAnimatior swing = body.AddComponent<BodyAnimatior>();
        swing.canRotate = true;
        swing.clips = new[] { Clip("creak1", 2), Clip("creak2", 3) };
        Make("Rope", body).AddComponent<AudioSource>();

        GameObject winCamera = Make("Win Camera", null, 0, 10, 0);
        winCamera.AddComponent<NavMeshAgent>();
        winCamera.AddComponent<WinCamera>();
    }

    static void End()
    {
        GameObject eyes = Make("Main Camera", null, 0, 1.6f, 0);
        eyes.tag = "MainCamera";
        eyes.AddComponent<Camera>();
        eyes.AddComponent<MouseLook>();
        // The end panel starts hidden and goes to EndGameManager together with a waitTime of 5.
        GameObject panel = Panel("End Panel", null, false);
        Text("The End", panel, "The End");
        MenuButtons buttons = panel.AddComponent<MenuButtons>();
        Button("Menu", panel, () => buttons.GotoLevel(0));
        Button("Quit", panel, buttons.QuitGame);
        EndGameManager manager = Make("End Game Manager").AddComponent<EndGameManager>();
        manager.waitTime = 5;
        manager.endPanel = panel;
        manager.yureis = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Two end ghosts stand at x = -5 and 5, 20 ahead on z, each listed in manager.yureis.
            GameObject ghost = Make("End Ghost " + (i + 1), null, i * 10 - 5, 0, 20);
            ghost.AddComponent<NavMeshAgent>();
            ghost.AddComponent<EndGameGhost>();
            Make("Model", ghost).AddComponent<Animator>();
            manager.yureis[i] = ghost;
        }
    }

    static void Cryptic()
    {
        GameObject screen = Panel("Cryptic Screen");
        Text("Message", screen, "...");
        screen.AddComponent<CrypticScreen>();
        GameObject events = Make("Cryptic Events");
        CrypticScreenEvents crypticEvents = events.AddComponent<CrypticScreenEvents>();
        AudioSource whispers = events.AddComponent<AudioSource>();
        whispers.playOnAwake = false;
        // whispers does not play on wake, and CrypticScreenEvents reaches it only through its
        // private source field.
        Engine.SetField(crypticEvents, "source", whispers);
        crypticEvents.clip = Clip("whispers", 4);
        crypticEvents.panel = Panel("Fade Panel", null, false);
        // The Next button has no parent, so it stays outside both panels.
        Button("Next", null, crypticEvents.GoToNextLevel);
    }

    static void Lamp(string name, GameObject room, float x, float z)
    {
        // A lamp without a room is placed at world x and z; a lamp in a room sits at the room's
        // origin, and its x and z are ignored.
        GameObject lamp = Make(name, room, room == null ? x : 0, 0, room == null ? z : 0);
        lamp.layer = LampLayer;
        SphereCollider trigger = lamp.AddComponent<SphereCollider>();
        // Each lamp gets a radius-3 trigger sphere, and its SafeLamp gets the lamp's own
        // NavMeshObstacle through the private obstacle field.
        trigger.radius = 3;
        trigger.isTrigger = true;
        Engine.SetField(lamp.AddComponent<SafeLamp>(), "obstacle", lamp.AddComponent<NavMeshObstacle>());
    }

    static void Effigy(int number, float x, float z)
    {
        GameObject item = Make("Effigy " + number, null, x, 0, z);
        item.layer = EffigyLayer;
        // The radius-1 collider is on the effigy layer, which both the interaction mask and the
        // spawner mask include.
        item.AddComponent<SphereCollider>().radius = 1;
        AudioSource crackle = item.AddComponent<AudioSource>();
        crackle.clip = Clip("burning", 5);
        crackle.loop = true;
        Effigy effigy = item.AddComponent<Effigy>();
        // burning reuses the looping crackle clip, and the prompt starts hidden.
        effigy.burning = crackle.clip;
        effigy.screams = Clip("scream", 3);
        effigy.selectable = Text("Prompt", item, "Hold E to burn").gameObject;
        effigy.selectable.SetActive(false);
        Make("Fire", item).AddComponent<ParticleSystem>();
    }

    /// <summary>A pickup with its collider; returns its prompt, which the pickup's script hides.</summary>
    static GameObject Pickup(string name, float x, float z, string prompt)
    {
        GameObject pickup = Make(name, null, x, 0.5f, z);
        pickup.layer = PickupLayer;
        pickup.AddComponent<SphereCollider>();
        return Text("Prompt", pickup, prompt).gameObject;
    }

    /// <summary>A ghost: its agent, a sound with a real range, and a model with the animator and its events.</summary>
    static Yurei Ghost(string name, float x, float z)
    {
        GameObject ghost = Make(name, null, x, 0, z);
        ghost.AddComponent<NavMeshAgent>();
        AudioSource moan = ghost.AddComponent<AudioSource>();
        moan.clip = Clip("moan", 4);
        // The moan has a range of 10 units and starts disabled.
        moan.maxDistance = 10;
        moan.enabled = false;
        GameObject model = Make("Yurei Model", ghost);
        Animator anim = model.AddComponent<Animator>();
        model.AddComponent<AudioSource>();
        AnimationEvents events = model.AddComponent<AnimationEvents>();
        events.chop = new[] { Clip("chop1", 0.5f), Clip("chop2", 0.5f) };
        events.heartbeat = Clip("heartbeat", 0.8f);
        // While the Attack bool is true, Attack runs every second; while Walk is true, FootSteps
        // runs every 0.8 s.
        Engine.AddAnimationEvent(anim, "Attack", "Attack", 1);
        Engine.AddAnimationEvent(anim, "Walk", "FootSteps", 0.8f);
        return ghost.AddComponent<Yurei>();
    }

    static GameObject GlowstickPrefab()
    {
        GameObject stick = Make("Glowstick");
        stick.AddComponent<Rigidbody>();
        Make("Glow", stick).AddComponent<Light>().color = Color.green;
        // The glowstick is built and then made a prefab, so the object built here never wakes or
        // updates in the scene.
        return Engine.MakePrefab(stick);
    }

    static GameObject EndPanel(string name, string message, GameObject hud)
    {
        GameObject panel = Panel(name, null, false);
        Text("Message", panel, message);
        AudioSource music = panel.AddComponent<AudioSource>();
        music.clip = Clip("end music", 30);
        music.playOnAwake = false;
        EndScreen screen = panel.AddComponent<EndScreen>();
        // EndScreen gets its music only through the private source field, and the music does not
        // play on wake.
        Engine.SetField(screen, "source", music);
        screen.scream = Clip("death scream", 2);
        screen.uiOverlay = hud;
        Button("Continue", panel, screen.ChangeLevel);
        return panel;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        Built.Add(go);
        // The parent is set before localPosition, so the coordinates are relative to the parent;
        // with no parent they are world coordinates.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Panel(string name, GameObject parent = null, bool active = true)
    {
        GameObject panel = Make(name, parent);
        // An inactive panel keeps its components asleep at load, because LoadScene wakes only
        // components on active objects.
        panel.SetActive(active);
        Panels.Add(panel);
        return panel;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text)
    {
        TextMeshProUGUI label = Make(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static void Button(string name, GameObject parent, UnityAction onClick)
    {
        Make(name, parent).AddComponent<Button>().onClick.AddListener(onClick);
    }

    static AudioClip Clip(string name, float seconds)
    {
        // The clips are mono at 44.1 kHz, with seconds * 44100 samples truncated to an int, so a
        // 2-second clip has 88200 samples.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }
}
