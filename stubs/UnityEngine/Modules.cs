// Stands in for the Unity engine: scene loading, navigation agents, the audio mixer and the ad
// service. The ad service is not rebuilt: no ad is ever ready.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame: every object not kept by DontDestroyOnLoad is destroyed and the scene is built.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.pendingScene = sceneName;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Host.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return Host.activeScene;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>No navigation mesh: each frame the agent walks straight to its destination at speed, stopping there.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        public Vector3 destination;
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal void Move()
        {
            velocity = Vector3.zero;
            if (!enabled || !hasPath || Time.deltaTime <= 0)
                return;
            Vector3 offset = destination - transform.position;
            offset.y = 0;
            float step = speed * Time.deltaTime;
            Vector3 motion = offset.magnitude <= step ? offset : offset.normalized * step;
            velocity = motion / Time.deltaTime;
            transform.position += motion;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Unity's ad service is not rebuilt: no ad is ever ready, and Show does nothing.</summary>
    public static class Advertisement
    {
        public static bool IsReady()
        {
            return false;
        }

        public static void Show(string placementId)
        {
        }
    }
}
