/*
 * Builds the story scenes from code. The car crash scene holds only the car, a tree and the shared
 * story UI. The other three start from StoryPlayer, which adds the player with its interaction
 * components, the tagged cinematic objects and the UI, and then place their own objects. Positions
 * given by Around here are offsets from the origin, where the player stands.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static partial class Scenes
{
    static void CarCrashScene()
    {
        GameObject car = Make("Car", new Vector3(0, 0.75f, 0));
        car.AddComponent<CarCrash>();
        car.AddComponent<AudioSource>();
        car.AddComponent<Rigidbody>();
        Box(car, new Vector3(2, 1.5f, 4));
        // The tree's box starts at z 1.9, against the front of the car's 4-unit box at z 2.
        Box(Make("Tree", new Vector3(0, 2, 2.4f), null, "Tree"), new Vector3(1, 4, 1));
        StoryUI();
    }

    /// <summary>The car, its three parts and two notes stand around the player; the fence leads to the point before the hospital's exit door.</summary>
    static void CarFixScene()
    {
        // The player faces yaw 180, so the fuel at 180 degrees stands straight ahead and the car
        // at 0 stands behind.
        Transform hospital = StoryPlayer(180);
        // The car, parts and notes sit on CarLayer, PartsLayer and NotesLayer, each matching one
        // of the masks StoryPlayer gives the camera.
        Box(Make("Car", Around(0, 1), null, "Car", CarLayer), new Vector3(2, 1.5f, 1));
        Box(Make("Battery", Around(70, 1), null, "Part", PartsLayer), new Vector3(0.5f, 0.5f, 0.5f));
        Box(Make("Wheel", Around(130, 1), null, "Part", PartsLayer), new Vector3(0.5f, 0.5f, 0.5f));
        Box(Make("Fuel", Around(180, 1), null, "Part", PartsLayer), new Vector3(0.5f, 0.5f, 0.5f));
        MakeNote("Note", Around(230, 1), "Note");
        MakeNote("Newspaper", Around(270, 1), "Medlia Hospital Newspaper");
        Box(Make("Fence", Around(320, 1), null, "Hospital Fence"), new Vector3(1, 2, 0.2f));
        // It sits under the hospital root at the origin, so it stands at z 32.5, 2.5 units past
        // the Point at z 30.
        GameObject exitDoor = Make("Exit Door", new Vector3(0, 1.25f, 32.5f), hospital, "Exit Door");
        exitDoor.AddComponent<Animator>();
        Box(exitDoor, new Vector3(2, 2.5f, 0.2f));
    }

    static void HospitalScene()
    {
        Transform hospital = StoryPlayer(0);
        // The effect and the enemy line up ahead of the player, at z 5 and z 6.
        Make("Soul Sucker Effect", new Vector3(0, 1, 5), null, "Soul Sucker Effect").AddComponent<ParticleSystem>();
        GameObject enemy = Make("Enemy", new Vector3(0, 0, 6), null, "Enemy");
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        enemy.AddComponent<AudioSource>();
        // Around(0, 0) puts the frame at z 2.5, between the player and the enemy.
        GameObject frame = Make("Exit Door Frame", Around(0, 0), hospital);
        frame.AddComponent<Animator>();
        Box(Make("Exit Door", new Vector3(0, 1.25f, 0), frame.transform, "Exit Door"), new Vector3(2, 2.5f, 0.2f));
        // Made without a parent, then placed in world space 2.5 units to the right of the player,
        // who faces yaw 0.
        GameObject crowbar = MakeCrowbar(null, PickUpLayer);
        crowbar.transform.position = Around(90, 1);
    }

    static void FirstSymbolScene()
    {
        StoryPlayer(180);
        Box(Make("Symbol", new Vector3(0, 1, 6), null, "Symbol"), new Vector3(0.5f, 0.5f, 0.5f));
        Make("Load Level", Vector3.zero).AddComponent<LoadLevel>().time = 60;
    }

    /// <summary>The player of the story scenes, the objects its scripts find by tag, the cinematic camera and the UI; returns the hospital root.</summary>
    static Transform StoryPlayer(float yaw)
    {
        GameObject player = Make("Player", Vector3.zero, null, "Player");
        // The yaw is set on the player root; the camera child has no rotation of its own.
        player.transform.rotation = Quaternion.Euler(0, yaw, 0);
        player.AddComponent<CharacterController>();
        player.AddComponent<FirstPersonController>();
        GameObject cam = Make("Player Camera", new Vector3(0, 0.8f, 0), player.transform, "MainCamera");
        cam.AddComponent<Camera>();
        Interaction interaction = cam.AddComponent<Interaction>();
        // Each mask is one bit: car 1 << 11, pick-up 1 << 10, parts 1 << 12 and notes 1 << 13.
        interaction.realize = 1 << CarLayer;
        interaction.pickUp = 1 << PickUpLayer;
        cam.AddComponent<Realize>().mask = 1 << CarLayer;
        cam.AddComponent<PickUp>().mask = 1 << PartsLayer;
        cam.AddComponent<ReadPaper>().mask = 1 << NotesLayer;
        Make("Hold Point", new Vector3(0.3f, -0.3f, 0.6f), cam.transform, "Hold Point");

        Make("Footsteps 1", new Vector3(0, 0, 20), null, "Footsteps 1").AddComponent<AudioSource>();
        Make("Footsteps 2", new Vector3(0, 0, 20), null, "Footsteps 2").AddComponent<AudioSource>();
        // The footsteps at z 20 and the Point at z 30 lie straight ahead of the origin. The
        // cinematic camera starts 3 units behind it and 2 units up.
        Make("Point", new Vector3(0, 0, 30), null, "Point");
        GameObject cinematic = Make("Cinematic Camera", new Vector3(0, 2, -3), null, "Cinematic Camera");
        cinematic.AddComponent<Camera>();
        cinematic.AddComponent<Animator>();
        cinematic.AddComponent<AudioSource>();
        Make("Cinematic Manager", Vector3.zero).AddComponent<CinematicManager>();
        Transform canvas = StoryUI();
        GameObject objective = Label("Objective", canvas).gameObject;
        objective.AddComponent<Animator>();
        objective.AddComponent<Objective>();
        GameObject paper = Make("Paper", Vector3.zero, canvas, "Paper");
        paper.AddComponent<Image>();
        // The hospital root is made last and left empty; callers parent their exit door to it.
        return Make("Hospital", Vector3.zero, null, "Hospital").transform;
    }

    static Transform StoryUI()
    {
        Transform canvas = Make("Canvas", Vector3.zero).transform;
        Label("Dialogue", canvas).gameObject.AddComponent<Dialogue>();
        GameObject fade = Make("Fade", Vector3.zero, canvas);
        fade.AddComponent<Image>();
        fade.AddComponent<Animator>();
        fade.AddComponent<FadeImage>();
        return canvas;
    }

    static void MakeNote(string name, Vector3 position, string tag)
    {
        GameObject note = Make(name, position, null, tag, NotesLayer);
        Box(note, new Vector3(0.5f, 0.5f, 0.5f));
        // Each note carries a paper whose sprite is named after it, such as Newspaper Page for the
        // newspaper.
        note.AddComponent<PaperObjectHolder>().paper = new PaperObject { name = name, sprite = new Sprite { name = name + " Page" } };
    }
}
