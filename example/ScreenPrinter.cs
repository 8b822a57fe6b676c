/*
 * Reports screen changes as "key: value" lines. Snapshot reads the whole scene into a flat map of
 * keys to text, and Print compares it with the map kept from the previous call. Only changed
 * values are printed. Print also lists objects gone from the same scene and the sounds and effects
 * Host recorded as started, which it then clears. The map is replaced on each call, so each report
 * covers only what changed since the one before.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Prints what changed on screen since the last call: the scene, texts, objects shown or hidden,
/// animator parameters, sounds and effects started, the cursor and the view.
/// </summary>
public static class ScreenPrinter
{
    /// <summary>
    /// The previous snapshot. It is empty before the first call, so every entry then counts as new.
    /// </summary>
    static Dictionary<string, string> last = new Dictionary<string, string>();

    public static void Print(TextWriter output)
    {
        Dictionary<string, string> now = Snapshot();
        foreach (KeyValuePair<string, string> entry in now)
        {
            // A known key prints when its value changed. A new key prints unless its value is
            // hidden, on or empty, so default states stay quiet in the first report.
            if (last.TryGetValue(entry.Key, out string before) ? before != entry.Value : entry.Value != "hidden" && entry.Value != "on" && entry.Value != "")
                output.WriteLine(entry.Key + ": " + entry.Value);
        }
        // Removals are listed only within one scene and only for objects last shown, so a scene
        // change does not list the old scene's objects.
        bool sameScene = last.TryGetValue("scene", out string scene) && scene == now["scene"];
        foreach (string key in last.Keys.Where(k => sameScene && !now.ContainsKey(k) && last[k] == "shown"))
            output.WriteLine(key + ": removed");
        foreach (Component started in Host.played)
            output.WriteLine(started.name + ": " + (started is AudioSource ? "sound" : "effect") + " started");
        // Cleared so each start is printed once.
        Host.played.Clear();
        last = now;
    }

    static Dictionary<string, string> Snapshot()
    {
        Dictionary<string, string> shown = new Dictionary<string, string>
        {
            ["scene"] = SceneManager.GetActiveScene().name,
            ["cursor"] = Cursor.lockState + (Cursor.visible ? ", visible" : ", hidden"),
            ["time scale"] = Format(Time.timeScale),
            ["fog"] = RenderSettings.fog ? "on, ends at " + Format(RenderSettings.fogEndDistance) : "off",
            ["shadow distance"] = Format(QualitySettings.shadowDistance),
            ["quality"] = QualitySettings.GetQualityLevel() + ", resolution " + Format(QualitySettings.resolutionScalingFixedDPIFactor),
        };
        foreach (GameObject go in Host.Objects)
        {
            // Objects with the same path get distinct keys through added apostrophes: the second
            // House/Move Spot becomes House/Move Spot'. Such keys therefore depend on the order of
            // Host.Objects.
            string path = Path(go);
            while (shown.ContainsKey(path))
                path += "'";
            shown[path] = go.activeInHierarchy ? "shown" : "hidden";
            // An inactive object records only hidden; its components are not read.
            if (!go.activeInHierarchy)
                continue;
            foreach (Component component in go.GetComponents<Component>())
                Describe(shown, path, component);
        }
        return shown;
    }

    static void Describe(Dictionary<string, string> shown, string path, Component component)
    {
        // Each component matches at most one case; unlisted component kinds add nothing.
        switch (component)
        {
            case Text text:
                shown[path + " text"] = text.text;
                break;
            case Animator animator:
                foreach (KeyValuePair<string, object> parameter in animator.Parameters)
                    shown[path + " " + parameter.Key] = parameter.Value is float f ? Format(f) : parameter.Value.ToString();
                break;
            case Camera cam:
                shown[path + " camera"] = (cam.enabled ? "on" : "off") + ", far clip " + Format(cam.farClipPlane);
                break;
            case FirstPersonController controller:
                // FirstPersonController and NavMeshAgent both write the at key, so on one object
                // the later component overwrites it.
                shown[path + " at"] = controller.transform.position + " facing " + Format(controller.transform.eulerAngles.y);
                shown[path + " controller"] = controller.enabled ? "on" : "off";
                break;
            case NavMeshAgent agent:
                shown[path + " at"] = agent.transform.position.ToString();
                break;
            case Collider collider:
                shown[path + " collider"] = !collider.enabled ? "off" : collider.isTrigger ? "trigger" : "solid";
                break;
            case Rigidbody body:
                shown[path + " body"] = body.isKinematic ? "kinematic" : "physics";
                break;
            case Renderer renderer:
                shown[path + " renderer"] = renderer.enabled ? "on" : "off";
                break;
            case AudioSource source:
                // Full volume gives an empty value, which is not printed when first seen.
                shown[path + " volume"] = source.volume < 1 ? Format(source.volume) : "";
                break;
            case Light light:
                shown[path + " light"] = Format(light.intensity);
                break;
            case Image image:
                // Prints grey when the red channel is below 1, followed by the sprite's name if
                // there is one.
                shown[path + " image"] = (image.color.r < 1 ? "grey" : "") + (image.sprite != null ? " " + image.sprite.name : "");
                break;
            case Button button:
                shown[path + " button"] = button.enabled ? "on" : "off";
                break;
            case Slider slider:
                shown[path + " value"] = Format(slider.value);
                break;
            case Toggle toggle:
                shown[path + " value"] = toggle.isOn ? "on" : "off";
                break;
            case Dropdown dropdown:
                shown[path + " value"] = dropdown.value.ToString();
                break;
        }
    }

    static string Path(GameObject go)
    {
        // Builds the path from the root down, for example Player/Player Camera.
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    static string Format(float value)
    {
        // At most two decimals, no trailing zeros and the invariant culture: 0.256 gives 0.26 and
        // 3 gives 3.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
