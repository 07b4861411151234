// Starts a scene the way the host does, on a fresh engine, and runs host commands, capturing
// what the game logs. The engine is static, so tests never run in parallel.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", null);
        Environment.SetEnvironmentVariable("WWW_ROOT", Path.Combine(Root, "stubs", "www"));
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
    }

    static string Root
    {
        get
        {
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    // Launches the game afresh on SCENE; PlayerPrefs stay, as on a device.
    protected void Start(string scene)
    {
        Engine.Reset();
        Advertisement.Reset();
        typeof(Singleton<GameController>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Commands.Start(scene);
    }

    // Runs host commands and returns what they printed.
    protected string Run(params string[] lines)
    {
        int from = log.GetStringBuilder().Length;
        foreach (var line in lines) Commands.Run(line);
        return log.ToString().Substring(from);
    }

    protected string Log { get { return log.ToString(); } }

    protected static GameObject Find(string name) { return Commands.Find(name); }
    protected static T Get<T>(string name) { return Commands.Find(name).GetComponent<T>(); }
}
