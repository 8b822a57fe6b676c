/*
 * Turns each typed line into one action on the running scene. Run splits the line into words and
 * picks the command by its first word, then reads any trailing numbers with Number and the object
 * name before them with Name. Objects are looked up among Host.Objects by exact name, and only
 * while active in the hierarchy. Every command but wait ends with one Host.Step; wait hands its
 * number to Host.Run instead. Touch and drag remember the last position for each object in
 * pointers, so a later drag or lift on that object continues from it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The typed commands: key, hold, look, click, set, touch, drag, lift and wait. Each runs at
/// least one frame.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Last pointer position for each target object, set by touch and drag. An object never touched
    /// starts from (0, 0), so its first delta equals its position.
    /// </summary>
    static Dictionary<GameObject, Vector2> pointers = new Dictionary<GameObject, Vector2>();

    /// <summary>Registers the build's scenes, starts the named one clean and runs its first frame.</summary>
    public static void Begin(string scene)
    {
        Scenes.Register();
        Host.StartScene(scene);
        Host.Step();
    }

    public static void Run(string line)
    {
        // Quotes are stripped, so a quoted multi-word name splits into plain words, and runs of
        // spaces give no empty words. An empty line leaves command empty, matches no case and only
        // steps a frame.
        string[] words = line.Replace("\"", "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        string rest = string.Join(" ", words.Skip(1));

        switch (command)
        {
            case "key":
                if (Enum.TryParse(rest, true, out KeyCode pressed))
                    Input.Press(pressed);
                break;
            case "hold":
                // For "hold Horizontal 1" the name is "Horizontal" and the value 1. A name that
                // parses as a KeyCode is held while the value is non-zero; any other name is set
                // as an axis.
                string axis = Name(words, 1);
                float value = Number(words[words.Length - 1]);
                if (Enum.TryParse(axis, true, out KeyCode key))
                    Input.Hold(key, value != 0);
                else
                    Input.SetAxis(axis, value);
                break;
            case "look":
                Look(rest);
                break;
            case "click":
                Button button = Find(rest)?.GetComponent<Button>();
                // Only an enabled Button reacts. A missing object, a missing Button or a disabled
                // one leaves the click with no effect, but the frame still runs.
                if (button != null && button.enabled)
                    button.onClick.Invoke();
                break;
            case "set":
                Set(Find(Name(words, 1)), Number(words[words.Length - 1]));
                break;
            case "touch":
            case "drag":
            case "lift":
                Pointer(command, words);
                break;
            case "wait":
                // Returns early because Host.Run takes over the frame stepping, so no extra
                // Host.Step follows.
                Host.Run(Number(rest));
                return;
        }
        Host.Step();
    }

    /// <summary>
    /// Joins the words after the command, leaving off the last numbers words: "set Music Volume
    /// 0.5" with numbers 1 takes 4 - 1 - 1 = 2 words, giving "Music Volume".
    /// </summary>
    static string Name(string[] words, int numbers)
    {
        return string.Join(" ", words.Skip(1).Take(words.Length - 1 - numbers));
    }

    static float Number(string word)
    {
        // Uses the invariant culture, so a decimal point is read the same in every locale. A word
        // that is not a number makes float.Parse throw.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name)
    {
        return Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    /// <summary>Turns the player (yaw) and its camera (pitch) to the nearest active object with the tag.</summary>
    static void Look(string tag)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        Camera cam = player == null ? null : player.GetComponentInChildren<Camera>();
        if (cam == null)
            return;
        Vector3 eye = cam.transform.position;
        GameObject target = Host.Objects.Where(o => o.activeInHierarchy && o.CompareTag(tag))
            .OrderBy(o => Vector3.Distance(eye, o.transform.position)).FirstOrDefault();
        if (target == null)
            return;
        Collider collider = target.GetComponent<Collider>();
        // The aim is the collider's center turned by the object's rotation, without scaling.
        // Without a collider it is the object's origin.
        Vector3 aim = collider == null ? target.transform.position : target.transform.position + target.transform.rotation * collider.center;
        Vector3 angles = Quaternion.LookRotation(aim - eye).eulerAngles;
        // Yaw alone goes on the player and pitch alone on the camera's local rotation, so the
        // player stays upright.
        player.transform.rotation = Quaternion.Euler(0, angles.y, 0);
        cam.transform.localRotation = Quaternion.Euler(angles.x, 0, 0);
    }

    static void Set(GameObject control, float value)
    {
        if (control == null)
            return;
        if (control.GetComponent<Slider>() != null)
            control.GetComponent<Slider>().value = value;
        if (control.GetComponent<Toggle>() != null)
            control.GetComponent<Toggle>().isOn = value != 0;
        // The value is truncated to an index, so 2.7 selects option 2. A control carrying several
        // of these components sets each of them.
        if (control.GetComponent<Dropdown>() != null)
            control.GetComponent<Dropdown>().value = (int)value;
    }

    static void Pointer(string command, string[] words)
    {
        // touch and drag end with two coordinates and lift with none, so "drag Joystick 130 110"
        // names "Joystick".
        GameObject target = Find(Name(words, command == "lift" ? 0 : 2));
        if (target == null)
            return;
        Vector2 last = pointers.TryGetValue(target, out Vector2 p) ? p : Vector2.zero;
        PointerEventData data = new PointerEventData { position = last };
        if (command != "lift")
        {
            data.position = new Vector2(Number(words[words.Length - 2]), Number(words[words.Length - 1]));
            // After "touch Joystick 100 100", "drag Joystick 130 110" gives position (130, 110)
            // and delta (30, 10). lift keeps the stored position and leaves delta unset.
            data.delta = data.position - last;
            pointers[target] = data.position;
        }
        if (command == "touch")
            foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
                handler.OnPointerDown(data);
        if (command == "drag")
            foreach (IDragHandler handler in target.GetComponents<IDragHandler>())
                handler.OnDrag(data);
        if (command == "lift")
            foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
                handler.OnPointerUp(data);
    }
}
