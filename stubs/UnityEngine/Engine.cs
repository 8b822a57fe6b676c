// Stands in for the Unity engine: time, input, cursor, application, PlayerPrefs (kept in a file the
// host names), render and quality settings, and the plain components (Camera, Light, Animator,
// AudioSource, ParticleSystem, renderers). Nothing is rendered or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Return, Escape, Tab, LeftShift
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool anyKey
        {
            get { return pressed.Count > 0 || held.Count > 0; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return pressed.Contains(key) || held.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetButton(string buttonName)
        {
            return GetAxis(buttonName) != 0;
        }

        /// <summary>Host: the key goes down in the next frame and up after it.</summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>Host: the key goes down in the next frame and stays down until released.</summary>
        public static void Hold(KeyCode key, bool down)
        {
            if (down && !held.Contains(key))
                pressed.Add(key);
            if (down)
                held.Add(key);
            else
                held.Remove(key);
        }

        /// <summary>Host: holds an axis or button at the value; 0 releases it.</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            pressed.Clear();
        }

        internal static void Release()
        {
            pressed.Clear();
            held.Clear();
            axes.Clear();
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public enum RuntimePlatform
    {
        WindowsPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static int targetFrameRate = -1;
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>Host: the file the values are kept in between runs; null keeps them in memory only.</summary>
        public static string path;

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) && value is float f ? f : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        /// <summary>Host: drops the values in memory and reads back what the file holds.</summary>
        internal static void Load()
        {
            values.Clear();
            if (path == null || !File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts[1] == "int")
                    values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                else
                    values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Writes one line a value: key, int or float, and the value, split by tabs.</summary>
        static void Save()
        {
            if (path == null)
                return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static float fogEndDistance = 300;
    }

    public static class QualitySettings
    {
        static int level;
        public static float shadowDistance = 150;
        public static float resolutionScalingFixedDPIFactor = 1;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            level = index;
        }
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;

        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public IEnumerable<KeyValuePair<string, object>> Parameters
        {
            get { return parameters; }
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0; }

        /// <summary>Eases the parameter toward the value over dampTime.</summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(name);
            parameters[name] = current + (value - current) * Mathf.Clamp(deltaTime / Math.Max(dampTime, 1e-5f), 0, 1);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public bool playOnAwake;
        public float pitch = 1;
        float level = 1;

        public float volume
        {
            get { return level; }
            set { level = Mathf.Clamp(value, 0, 1); }
        }

        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy)
                return;
            isPlaying = true;
            Host.played.Add(this);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Host.played.Add(this);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    /// <summary>The editor's gizmos are not rebuilt: they keep the colour and draw nothing.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
