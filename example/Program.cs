/*
 * Entry point that reads the options, builds the chosen scene and then loops. Each input line is
 * echoed, run as a command and followed by the on-screen changes it caused. The loop ends at the
 * end of input or when the application quits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays the host's part for the game's scenes. Reads one command a line and prints
/// what changed on screen after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        List<string> words = new List<string>(args);
        // "--platform Android House" sets the platform and removes both words, leaving "House" as
        // the scene. Enum.Parse throws on an unknown name.
        int platform = words.IndexOf("--platform");
        if (platform >= 0)
        {
            Application.platform = Enum.Parse<RuntimePlatform>(words[platform + 1]);
            words.RemoveRange(platform, 2);
        }

        PlayerPrefs.path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "horror-game", "PlayerPrefs.txt");
        bool quit = false;
        // Set by the quitting event and checked before each read.
        Application.quitting += () => quit = true;

        string scene = words.Count > 0 ? words[0] : "Main Menu";
        Scenes.Register();
        if (!Host.SceneNames.Contains(scene))
        {
            Console.Error.WriteLine("No scene \"" + scene + "\" in the build; its scenes: " + string.Join(", ", Host.SceneNames));
            Environment.ExitCode = 1;
            return;
        }
        Commands.Begin(scene);
        ScreenPrinter.Print(Console.Out);

        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Commands.Run(line);
            ScreenPrinter.Print(Console.Out);
        }
        if (quit)
            Console.WriteLine("application: quit");
    }
}
