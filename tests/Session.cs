using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program as its player does: Player.Do with the README's commands. Start begins as a
/// fresh program run; Restart as the program started again over the same PlayerPrefs file.
/// </summary>
public static class Session
{
    private static bool registered;

    public static void Start(string language = "en_US.UTF-8")
    {
        string prefs = Path.Combine(Path.GetTempPath(), "world-map-tests-prefs.txt");
        File.Delete(prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Restart(language);
    }

    public static void Restart(string language = "en_US.UTF-8")
    {
        Environment.SetEnvironmentVariable("LC_ALL", language);
        PlayerPrefs.Reload();
        StaticData.loaded = false;
        StaticData.NowGameStatus = GameStatus.Start;
        StaticData.loadedGame = false;
        StaticData.isVirusGame = false;
        StaticData.NowVirus = null;
        StaticData.nowTimeScale = Time.timeScale = 1;
        if (!registered)
        {
            Shared.Register();
            registered = true;
        }
        Host.Errors.Clear();
        Host.LoadLevel("Menu");
        Host.Frame();
    }

    /// <summary>Runs the commands and returns what they printed, the sounds included.</summary>
    public static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
                output.Write(Player.Do(command));
        }
        finally { Console.SetOut(console); }
        Assert.Empty(Host.Errors);
        return output.ToString();
    }

    /// <summary>The text of the first active object of that name, as show prints it.</summary>
    public static string Text(string name)
    {
        string line = Player.Show().Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
        return line == null ? null : line.Substring(name.Length + 2);
    }

    public static string[] NewVirusGame = { "click Play", "wait 1", "click Play virus", "wait 2", "click Close tutorial", "wait 1", "click Skip name", "wait 1" };
    public static string[] NewAntidoteGame = { "click Play", "wait 1", "click Play antidote", "wait 2", "click Close tutorial", "wait 8", "click Close message", "wait 1" };

    public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
}
