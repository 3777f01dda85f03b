using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time, each from a new start of the game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    // The game from its start, through the splash into the main menu.
    public static Host Menu()
    {
        var host = new Host();
        host.RunSplash();
        return host;
    }

    // A level chosen in the menu, with these keys set first, its scene loaded and started.
    public static Host Level(int level, params (string key, int value)[] keys)
    {
        var host = Menu();
        foreach (var (key, value) in keys)
        {
            PlayerPrefs.SetInt(key, value);
        }
        host.Run("MainMenuScript.selectlevel " + level);
        host.Run("wait 0.2");
        return host;
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    // What the game prints while the commands run: sounds, ads and calls on the Android activity.
    public static string Output(Host host, params string[] commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                host.Run(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
