/*
 * Builds the scene used for both House and Hospital from code and hands its parts to the
 * GameManager's fields, so the manager and the other scripts reach them through those references.
 * The player starts at the origin, among the Outside group's objects: the intro trigger, the
 * chaser template and the flashlight zone. The house's objects are placed around Spawn by Around,
 * each 2.5 units away at its own yaw. Templates are kept under the inactive Prefabs root. Several
 * objects, such as the enemy, the flashlight and the pause menu, are switched off once built.
 * Every object goes through Make, which places it relative to the parent given.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
    /// <summary>The player's spawn point inside the house; what the player uses stands 2.5 units around it.</summary>
    public static readonly Vector3 Spawn = new Vector3(0, 0, 40);

    /// <summary>
    /// House and Hospital: the player starts outside, walks into the intro trigger, and the chaser
    /// brings them into the house, where the round is played.
    /// </summary>
    static void Level()
    {
        GameObject prefabs = Make("Prefabs", Vector3.zero);
        // Deactivated before any children are added, so the chaser, symbols, crowbar and sound
        // parented here stay inactive as templates.
        prefabs.SetActive(false);
        GameObject house = Make("House", Vector3.zero);
        GameObject outside = Make("Outside", Vector3.zero);
        GameObject canvas = Make("Canvas", Vector3.zero);

        GameManager gm = Make("Game Manager", Vector3.zero).AddComponent<GameManager>();
        gm.house = house;
        gm.outside = outside;
        // The spawn point is a child of House, whose root is at the origin, so its world position
        // is Spawn itself.
        gm.playerSpawnpoint = Make("Player Spawnpoint", Spawn, house.transform).transform;

        // Player
        GameObject player = Make("Player", Vector3.zero, null, "Player");
        player.AddComponent<CharacterController>();
        gm.fpsController = player.AddComponent<FirstPersonController>();
        // Walk and run speed are the same, so running gives no extra speed.
        gm.fpsController.m_WalkSpeed = 3;
        gm.fpsController.m_RunSpeed = 3;
        player.AddComponent<PositionClamp>();
        player.AddComponent<MouseClamp>();
        JoystickMove joystickMove = player.AddComponent<JoystickMove>();
        GameObject cam = Make("Player Camera", new Vector3(0, 0.8f, 0), player.transform, "MainCamera");
        cam.AddComponent<Camera>();
        // The mask is 1 << 9 = 512, the single layer the Closet below is put on.
        cam.AddComponent<Hide>().mask = 1 << HideLayer;
        cam.AddComponent<Door>();
        Code code = cam.AddComponent<Code>();
        SymbolProperty symbolProperty = cam.AddComponent<SymbolProperty>();
        cam.AddComponent<ExitDoor>();
        ObjectPickUp objectPickUp = cam.AddComponent<ObjectPickUp>();
        // 1 << 10 = 1024 matches the layer of the crowbar template made by MakeCrowbar below.
        objectPickUp.pickUp = 1 << PickUpLayer;
        // Offset to the right, down and forward from the camera, in the camera's own space.
        objectPickUp.holdPoint = Make("Hold Point", new Vector3(0.3f, -0.3f, 0.6f), cam.transform).transform;
        cam.AddComponent<Plank>();
        cam.AddComponent<MobileInteractButton>();
        cam.AddComponent<AreaEffects>();
        cam.AddComponent<VignetteAndChromaticAberration>().intensity = 0.25f;
        gm.flashlight = Make("Flashlight", new Vector3(0.2f, 0.7f, 0), player.transform);
        gm.flashlight.AddComponent<Light>();
        gm.flashlight.AddComponent<FlashlightRotation>().cam = cam.transform;
        // Built inactive. ScreenPrinter does not print a new key whose value is hidden, so the
        // flashlight first appears in the output when shown.
        gm.flashlight.SetActive(false);

        // Lights, culling, effects
        gm.mainLight = Make("Main Light", new Vector3(0, 10, 0)).AddComponent<Light>();
        // The extra lights sit at z 40, the spawn point, and z 60, near the enemy's z 65.
        gm.lights = new[] { Make("Extra Light 1", new Vector3(0, 3, 40)), Make("Extra Light 2", new Vector3(0, 3, 60)) };
        foreach (GameObject light in gm.lights)
            light.AddComponent<Light>();
        // Outside and in the house alike, one mesh is near and one farther: the walls sit 5 and 20
        // units ahead of Spawn, and the trees at z 3 and 30.
        gm.allMeshes = new[]
        {
            Make("Tree", new Vector3(3, 1, 3), outside.transform).AddComponent<MeshRenderer>(),
            Make("Far Tree", new Vector3(0, 1, 30), outside.transform).AddComponent<MeshRenderer>(),
            Make("Wall", Spawn + new Vector3(0, 1, 5), house.transform).AddComponent<MeshRenderer>(),
            Make("Far Wall", Spawn + new Vector3(0, 1, 20), house.transform).AddComponent<MeshRenderer>(),
        };
        // The dust effects follow the same pattern, 2 and 30 units ahead of Spawn.
        gm.dustEffects = new[] { Make("Dust", Spawn + new Vector3(1, 1, 2), house.transform), Make("Far Dust", Spawn + new Vector3(0, 1, 30), house.transform) };
        foreach (GameObject dust in gm.dustEffects)
            dust.AddComponent<ParticleSystem>();
        // Both lists hold a single object, at the same point 20 units ahead of the origin.
        gm.fogLodObjects = new[] { Make("Fog LOD", new Vector3(0, 0, 20)) };
        gm.noFogLodObjects = new[] { Make("No Fog LOD", new Vector3(0, 0, 20)) };

        // Outside: the intro trigger with its chaser, and the flashlight zone
        EnemyStartTrigger trigger = Make("Enemy Start Trigger", new Vector3(0, 1, 5.5f), outside.transform).AddComponent<EnemyStartTrigger>();
        // The trigger box spans x -3 to 3 and z 4 to 7, so the player, starting at the origin,
        // walks about 4 units forward to enter it.
        Box(trigger.gameObject, new Vector3(6, 2, 3), true);
        // Parented to the inactive Prefabs root, so this is a template and not a live chaser.
        GameObject chaser = Make("Chaser", Vector3.zero, prefabs.transform);
        chaser.AddComponent<NavMeshAgent>();
        chaser.AddComponent<EnemyStartController>();
        chaser.AddComponent<CharacterAnimator>();
        Make("Chaser Model", Vector3.zero, chaser.transform).AddComponent<Animator>();
        trigger.enemy = chaser;
        // The chaser spawnpoint at z 16 lies past the trigger's far side at z 7.
        trigger.enemySpawnpoint = Make("Chaser Spawnpoint", new Vector3(0, 0, 16), outside.transform).transform;
        GameObject zone = Make("Flashlight Zone", new Vector3(0, 1, 0), outside.transform);
        zone.AddComponent<TurnOnFlashlightZone>();
        // The zone spans x and z -2 to 2, so the player starts inside it.
        Box(zone, new Vector3(4, 2, 4), true);

        // House: the exit door with its plank, a door, the wardrobe, the hiding place
        GameObject exitFrame = Make("Exit Door Frame", Spawn + Around(0, 0), house.transform);
        exitFrame.AddComponent<Animator>();
        GameObject exitDoor = Make("Exit Door", new Vector3(0, 1.25f, 0), exitFrame.transform, "Exit Door");
        exitDoor.AddComponent<OpenAndClose>();
        // The door's center is raised 1.25, so its 2.5-unit box reaches from the floor up to 2.5.
        Box(exitDoor, new Vector3(2, 2.5f, 0.2f));
        exitDoor.AddComponent<AudioSource>();
        // At z 42.3 and height 2.2 it lies 0.2 units in front of the exit door's center and within
        // its height. It is a sibling in House, not a child of the door.
        GameObject plank = Make("Plank", Spawn + new Vector3(0, 2.2f, 2.3f), house.transform, "Plank");
        Box(plank, new Vector3(2, 0.3f, 0.1f));
        // Kinematic, so physics does not move it, and the printer reports its body as kinematic.
        plank.AddComponent<Rigidbody>().isKinematic = true;

        // Around(45, 1) gives about (1.77, 1, 1.77) from Spawn. Door 2 stands at z 66, next to the
        // enemy's area at z 65.
        MakeDoor("Door", Spawn + Around(45, 1), house.transform);
        MakeDoor("Door 2", new Vector3(0, 1, 66), house.transform);

        GameObject wardrobe = Make("Wardrobe", Spawn + Around(90, 1), house.transform, "Wardrobe");
        Box(wardrobe, new Vector3(0.6f, 2, 1.2f));
        // The Code component on the camera gets the wardrobe door's animator and the key, both
        // children placed at the wardrobe's center.
        code.anim = Make("Wardrobe Door", Vector3.zero, wardrobe.transform).AddComponent<Animator>();
        code.key = Make("Key", Vector3.zero, wardrobe.transform);

        // The Hideable tag and HideLayer are what the camera's Hide mask above selects.
        GameObject closet = Make("Closet", Spawn + Around(135, 1), house.transform, "Hideable", HideLayer);
        Box(closet, new Vector3(1, 2, 1));
        // The closet's camera is built disabled.
        Make("Closet Camera", Vector3.zero, closet.transform).AddComponent<Camera>().enabled = false;

        // Symbols and the crowbar
        Symbols symbols = Make("Symbols", Vector3.zero, house.transform).AddComponent<Symbols>();
        // Symbol spawnpoints fill the back half of the circle, at 180, 225, 270 and 315 degrees.
        // The angles 0 to 135 are taken by the exit, the door, the wardrobe and the closet.
        foreach (float angle in new[] { 180f, 225, 270, 315 })
            symbols.spawnpointsList.Add(Make("Symbol Spawnpoint", Spawn + Around(angle, 1), symbols.transform).transform);
        // The symbol templates stay under Prefabs; only their references go to Symbols.
        symbols.NSymbol = MakeSymbol("N Symbol", prefabs.transform);
        symbols.ESymbol = MakeSymbol("E Symbol", prefabs.transform);
        symbols.LambdaSymbol = MakeSymbol("Lambda Symbol", prefabs.transform);
        symbolProperty.symbolCollectSound = Make("Symbol Collect Sound", Vector3.zero, prefabs.transform);
        // Set to play on awake, while kept as a template under the inactive Prefabs root.
        symbolProperty.symbolCollectSound.AddComponent<AudioSource>().playOnAwake = true;

        UsableObjectSpawner spawner = Make("Usable Object Spawner", Vector3.zero, house.transform).AddComponent<UsableObjectSpawner>();
        spawner.crowbar = MakeCrowbar(prefabs.transform, PickUpLayer);
        // The crowbar spawnpoints at 157.5 and 292.5 degrees fall between neighbouring points
        // already in use.
        spawner.spawnpoints = new[] { Make("Crowbar Spawnpoint", Spawn + Around(157.5f, 1), spawner.transform).transform, Make("Crowbar Spawnpoint", Spawn + Around(292.5f, 1), spawner.transform).transform };

        // The enemy, inactive until the intro ends
        GameObject enemy = Make("Enemy", new Vector3(0, 0, 65), house.transform);
        enemy.AddComponent<NavMeshAgent>();
        // The enemy's move spots lie 6 units to either side of it, at z 65.
        enemy.AddComponent<EnemyController>().moveSpots = new[] { Make("Move Spot", new Vector3(-6, 0, 65), house.transform).transform, Make("Move Spot", new Vector3(6, 0, 65), house.transform).transform };
        enemy.AddComponent<CharacterAnimator>();
        GameObject model = Make("Enemy Model", Vector3.zero, enemy.transform);
        model.AddComponent<Animator>();
        // The enemy model's skinned mesh is the only entry in allSkinedMeshes.
        gm.allSkinedMeshes = new[] { model.AddComponent<SkinnedMeshRenderer>() };
        GameObject see = Make("See Trigger", new Vector3(0, 1, 0), enemy.transform);
        see.AddComponent<SeeTrigger>();
        // An 8 by 2 by 8 trigger centred on the enemy, 1 unit up.
        Box(see, new Vector3(8, 2, 8), true);
        // Deactivated only after all its components and children are added, and handed to the
        // manager inactive.
        enemy.SetActive(false);
        gm.enemy = enemy;

        // UI
        gm.infoText = Label("Info Text", canvas.transform);
        gm.infoText.gameObject.AddComponent<Animator>();
        GameObject hideText = Label("Hide Text", canvas.transform).gameObject;
        // Tagged, and given its prompt text from the start.
        hideText.tag = "Hide Text";
        hideText.AddComponent<Animator>();
        hideText.GetComponent<Text>().text = "Press E to hide";
        Label("Dialogue", canvas.transform).gameObject.AddComponent<Dialogue>();
        Text clock = Label("Clock", canvas.transform);
        Timer timer = clock.gameObject.AddComponent<Timer>();
        timer.timer = clock;
        // The clock starts timing as soon as the scene is built.
        timer.isTiming = true;
        Make("High Score", Vector3.zero).AddComponent<HighScore>();
        Make("Unlock Manager", Vector3.zero).AddComponent<UnlockManager>();
        GameObject fade = Make("Fade", Vector3.zero, canvas.transform);
        fade.AddComponent<Image>();
        fade.AddComponent<Animator>();
        fade.AddComponent<FadeImage>();

        // Pause menu and settings
        PauseMenu pause = Make("Pause Manager", Vector3.zero).AddComponent<PauseMenu>();
        pause.pauseMenu = Make("Pause Menu", Vector3.zero, canvas.transform);
        // Inactive until opened. The controls below are its children, so they are hidden with it.
        pause.pauseMenu.SetActive(false);
        Transform panel = pause.pauseMenu.transform;
        // Plain mixers named Music and Sound, for the volume sliders.
        pause.musicMixer = new AudioMixer { name = "Music" };
        pause.soundMixer = new AudioMixer { name = "Sound" };
        pause.sensitivitySlider = Control<Slider>("Sensitivity", panel);
        pause.sensitivitySlider.onValueChanged.AddListener(pause.SetSensitivity);
        Control<Slider>("Music Volume", panel).onValueChanged.AddListener(pause.SetMusicVolume);
        Control<Slider>("Sound Volume", panel).onValueChanged.AddListener(pause.SetSoundVolume);
        gm.graphicsDropdown = Control<Dropdown>("Graphics", panel);
        gm.graphicsDropdown.onValueChanged.AddListener(pause.SetGraphics);
        pause.enviromentDetailDropdown = Control<Dropdown>("Environment Detail", panel);
        pause.enviromentDetailDropdown.onValueChanged.AddListener(pause.SetEnviromentDetail);
        // Three detail groups, all placed at Spawn in the house.
        pause.enviromentDetailGroups = new[] { Make("Low Detail", Spawn, house.transform), Make("Medium Detail", Spawn, house.transform), Make("High Detail", Spawn, house.transform) };
        gm.resolutionSlider = Control<Slider>("Resolution", panel);
        gm.resolutionSlider.onValueChanged.AddListener(pause.SetResolution);
        gm.fogSave = Control<Toggle>("Fog", panel);
        // The Fog toggle is wired to the GameManager rather than to the pause menu.
        gm.fogSave.onValueChanged.AddListener(gm.SetFog);
        UIButton("Resume", panel, pause.ResumeGame);
        UIButton("Main Menu", panel, pause.MainMenu);

        // Mobile controls
        gm.mobileInteractButton = UIButton("Interact Button", canvas.transform, cam.GetComponent<MobileInteractButton>().Interact).gameObject;
        gm.mobilePauseButton = UIButton("Pause Button", canvas.transform, pause.PauseGame).gameObject;
        gm.dropObjectButton = UIButton("Drop Button", canvas.transform, objectPickUp.Drop).gameObject;
        // Built directly with a RectTransform, unlike Make, so the casts to RectTransform below
        // hold.
        GameObject joystick = new GameObject("Joystick", typeof(RectTransform));
        joystick.transform.SetParent(canvas.transform, false);
        // Placed 150 units right and up within the canvas, with a 200 by 200 background.
        joystick.transform.localPosition = new Vector3(150, 150, 0);
        joystickMove.fixedJoystick = joystick.AddComponent<FixedJoystick>();
        joystickMove.fixedJoystick.background = (RectTransform)joystick.transform;
        joystickMove.fixedJoystick.background.sizeDelta = new Vector2(200, 200);
        GameObject handle = new GameObject("Handle", typeof(RectTransform));
        handle.transform.SetParent(joystick.transform, false);
        joystickMove.fixedJoystick.handle = (RectTransform)handle.transform;
        GameObject touchField = Make("Touch Field", Vector3.zero, canvas.transform);
        touchField.AddComponent<FixedTouchField>();
        // The joystick and the touch field are the mobile controls handed to the manager.
        gm.mobileControls = new[] { joystick, touchField };
    }

    /// <summary>A point 2.5 units from the spawn point at the given yaw, at the height given.</summary>
    static Vector3 Around(float yaw, float height)
    {
        // Yaw 0 gives (0, h, 2.5), yaw 90 about (2.5, h, 0) and yaw 180 about (0, h, -2.5). The
        // result is an offset: it is added to Spawn here and used as a point around the origin in
        // the story scenes.
        return Quaternion.Euler(0, yaw, 0) * new Vector3(0, 0, 2.5f) + new Vector3(0, height, 0);
    }

    static void MakeDoor(string name, Vector3 position, Transform parent)
    {
        // Each door is tagged Door and has a 1 by 2 by 0.2 box, an animator, a sound source and a
        // child smoke effect.
        GameObject door = Make(name, position, parent, "Door");
        door.AddComponent<OpenAndClose>();
        Box(door, new Vector3(1, 2, 0.2f));
        door.AddComponent<Animator>();
        door.AddComponent<AudioSource>();
        Make("Smoke", Vector3.zero, door.transform).AddComponent<ParticleSystem>();
    }

    static GameObject MakeSymbol(string name, Transform prefabs)
    {
        // Symbols share the Symbol tag and a half-unit box.
        GameObject symbol = Make(name, Vector3.zero, prefabs, "Symbol");
        Box(symbol, new Vector3(0.5f, 0.5f, 0.5f));
        return symbol;
    }

    static GameObject MakeCrowbar(Transform parent, int layer)
    {
        // A physics body, not kinematic, on the layer passed in, with an upright capsule 0.8 units
        // tall.
        GameObject crowbar = Make("Crowbar", Vector3.zero, parent, "Crowbar", layer);
        CapsuleCollider capsule = crowbar.AddComponent<CapsuleCollider>();
        capsule.radius = 0.1f;
        capsule.height = 0.8f;
        crowbar.AddComponent<Rigidbody>();
        return crowbar;
    }
}
