using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as player/ does, in an empty save folder, and plays it.</summary>
public static class Play
{
    public static void Start(SystemLanguage language = SystemLanguage.English, string setting = null)
    {
        Host.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        if (setting != null) File.WriteAllText(Path.Combine(Application.persistentDataPath, "Setting"), setting);
        Application.systemLanguage = language;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        new GameObject("Main Camera", typeof(Camera));
        new GameObject("GameManager").AddComponent<GameManager>();
        Host.Wait(1f);
    }

    public static void Tap(string name, int n = 1)
    {
        Assert.True(Host.Tap(Host.Find(name, n)), "no " + name + " to tap");
        Host.Wait(0.5f);
    }

    public static bool Shows(string name) { return Host.Find(name) != null; }

    public static T Window<T>(WindowName name) where T : WindowBase { return WindowManager.Instance.GetWindow<T>(name); }

    public static bool Open(WindowName name) { var w = Window<WindowBase>(name); return w != null && w.gameObject.activeInHierarchy; }

    public static bool Said(string line) { return Host.Lines.Any(l => l.Contains(line)); }
}
