/*
 * Lists the game's scenes under their names and builds each one from code. Small helpers create,
 * place, tag and layer objects and attach colliders, labels, buttons and controls. Register adds
 * every builder to Host once, and the House and Hospital entries share one builder. The layer
 * numbers here are shared with the masks set in the level and story builders.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The build's scenes in build order, each built from code with the objects, tags, layers,
/// components and field values that its scripts look up. Prefabs sit under an inactive root.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Each layer gets its own number, so a mask of 1 &lt;&lt; layer selects exactly one of them.
    /// </summary>
    public const int HideLayer = 9;
    public const int PickUpLayer = 10;
    public const int CarLayer = 11;
    public const int PartsLayer = 12;
    public const int NotesLayer = 13;

    static bool registered;

    public static void Register()
    {
        // Main and Commands.Begin both call Register; the flag keeps the second call from adding
        // the scenes again.
        if (registered)
            return;
        registered = true;
        Host.AddScene("Main Menu", MainMenuScene);
        Host.AddScene("House", Level);
        Host.AddScene("Hospital", Level);
        Host.AddScene("Win", WinScene);
        Host.AddScene("Lose", LoseScene);
        Host.AddScene("Car Crash", CarCrashScene);
        Host.AddScene("Act 1 Car Fix", CarFixScene);
        Host.AddScene("Act 2 The Hospital", HospitalScene);
        Host.AddScene("Act 2 The First Symbol", FirstSymbolScene);
    }

    static void MainMenuScene()
    {
        MainMenu menu = Menu();
        GameObject cam = Make("Main Camera", Vector3.zero, null, "MainCamera");
        cam.AddComponent<Camera>();
        menu.cameraAnim = cam.AddComponent<Animator>();
        menu.music = Make("Music", Vector3.zero).AddComponent<AudioSource>();
        menu.music.playOnAwake = true;
        menu.transition = Make("Transition", Vector3.zero).AddComponent<AudioSource>();
        menu.ui = Make("UI", Vector3.zero);
        menu.loadingProgressSlider = Make("Loading Slider", Vector3.zero, menu.ui.transform).AddComponent<Slider>();
        menu.loadingProgressText = Label("Loading Text", menu.ui.transform);

        UIButton("House", menu.ui.transform, menu.House);
        Button hospital = UIButton("Hospital", menu.ui.transform, menu.Hospital);
        // Only the Hospital button carries an Image, which the printer reports as grey when its
        // red channel is below 1.
        hospital.gameObject.AddComponent<Image>();
        UIButton("Quit", menu.ui.transform, menu.QuitGame);

        UnlockManager unlock = Make("Unlock Manager", Vector3.zero).AddComponent<UnlockManager>();
        unlock.coinsText = Label("Coins", menu.ui.transform);
        unlock.hospitalButton = hospital;
        // The price label is a child of the hospital button.
        unlock.hospitalPrice = Label("Hospital Price", hospital.transform).gameObject;
        unlock.hospitalPrice.GetComponent<Text>().text = "50 Coins";
    }

    static void WinScene()
    {
        Menu();
        GameManager gm = Make("Game Manager", Vector3.zero).AddComponent<GameManager>();
        // These labels have no parent, so they sit at the scene root.
        gm.yourTimeText = Label("Your Time", null);
        gm.bestTimeText = Label("Best Time", null);
        Make("Unlock Manager", Vector3.zero).AddComponent<UnlockManager>().coinsText = Label("Coins", null);
    }

    static void LoseScene()
    {
        Menu();
    }

    /// <summary>The menu with the cursor on and the door that opens on the way out.</summary>
    static MainMenu Menu()
    {
        MainMenu menu = Make("Menu", Vector3.zero).AddComponent<MainMenu>();
        menu.cursor = true;
        GameObject door = Make("Door", Vector3.zero);
        menu.doorAnim = door.AddComponent<Animator>();
        menu.door = door.AddComponent<AudioSource>();
        return menu;
    }

    static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged", int layer = 0)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, so position is local to the parent, or a world
        // position when there is none.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        go.tag = tag;
        go.layer = layer;
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 size, bool isTrigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        // Solid by default; a trigger has to be asked for.
        box.isTrigger = isTrigger;
        return box;
    }

    static Text Label(string name, Transform parent)
    {
        return Make(name, Vector3.zero, parent).AddComponent<Text>();
    }

    static Button UIButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = Make(name, Vector3.zero, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Attaches any MonoBehaviour; here it is used for sliders, dropdowns and toggles.
    /// </summary>
    static T Control<T>(string name, Transform parent) where T : MonoBehaviour
    {
        return Make(name, Vector3.zero, parent).AddComponent<T>();
    }
}
