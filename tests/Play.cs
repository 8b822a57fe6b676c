using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene through the example's builders, as a fresh program would, and types commands.</summary>
static class Play
{
    public static void Start(string scene, RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
    {
        Application.platform = platform;
        PauseMenu.isPaused = false;
        Realize.canPickUp = false;
        PickUp.amount = 0;
        EnemyController.collectedSymbol = false;
        FixedTouchField.TouchDist = Vector2.zero;
        Commands.Begin(scene);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Commands.Run(command);
    }

    /// <summary>Walks into the intro trigger and waits until the chaser has brought the player into the house.</summary>
    public static void EnterHouse()
    {
        Do("hold Vertical 1", "wait 1.5", "hold Vertical 0", "wait 6");
    }

    public static GameObject Find(string name)
    {
        return Host.Objects.FirstOrDefault(o => o.name == name);
    }

    public static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<UnityEngine.UI.Text>(name).text;
    }

    public static int Played(string name)
    {
        return Host.played.Count(c => c.name == name);
    }
}

static class Level
{
    /// <summary>Loads the scene as the game does, keeping what was saved.</summary>
    public static void Load(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Host.Step();
        Host.Step();
    }
}
