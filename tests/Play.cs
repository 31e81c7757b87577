/*
 * Drives the game from tests by starting it fresh, tapping named objects and reading back windows,
 * the level and captured output. Start resets the host, points persistent data at a new temporary
 * folder or a given one, and may write a Setting file. It then sets the language, network
 * reachability and ad fill, and builds a camera and a GameManager. Every other helper reads or
 * taps the scene that Start built, so Start comes first in each test. Application, ad and game
 * data values are static and shared, so the assembly attribute runs tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as player/ does, in a new save folder, and plays it.</summary>
public static class Play
{
    /// <summary>A save holding these settings, as the game writes them.</summary>
    public static string Save(params string[] pairs)
    {
        // Arguments alternate key and value: even indexes become keys and odd indexes become
        // values, each wrapped in quotes. For example, Save("LevelNow", "1") gives
        // {"keys":["LevelNow"],"values":["1"]}. With an odd count, the last key is left without a
        // value.
        var keys = pairs.Where((p, i) => i % 2 == 0).Select(k => "\"" + k + "\"");
        var values = pairs.Where((p, i) => i % 2 == 1).Select(v => "\"" + v + "\"");
        return "{\"keys\":[" + string.Join(",", keys) + "],\"values\":[" + string.Join(",", values) + "]}";
    }

    public static void Start(string setting = null, SystemLanguage language = SystemLanguage.English, string folder = null, bool online = true)
    {
        Host.Reset();
        // A fresh GUID folder keeps earlier tests' saves out. Passing folder reuses one, so a
        // second Start can read what the first run wrote.
        Application.persistentDataPath = folder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        // The text is written as given, so a test can supply a truncated file as well as one built
        // by Save.
        if (setting != null) File.WriteAllText(Path.Combine(Application.persistentDataPath, "Setting"), setting);
        Application.systemLanguage = language;
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        // Both ad networks report fill, so ad paths succeed unless a test sets Fill to false.
        Advertisement.Fill = MobileAds.Fill = true;
        GameDataManager.IsTipNetWork = false;
        new GameObject("Main Camera", typeof(Camera));
        // Adding the GameManager starts the game, and the one-second wait lets its startup finish
        // before the test checks anything.
        new GameObject("GameManager").AddComponent<GameManager>();
        Host.Wait(1f);
    }

    public static void Tap(string name, int n = 1)
    {
        // n selects which match of name to tap. The test fails if nothing was tapped, whereas
        // CanTap only reports it.
        Assert.True(Host.Tap(Host.Find(name, n)), "no " + name + " to tap");
        Host.Wait(0.5f);
    }

    public static bool CanTap(string name) { return Host.Tap(Host.Find(name)); }

    public static void Offline() { Application.internetReachability = NetworkReachability.NotReachable; }

    public static T Window<T>(WindowName name) where T : WindowBase { return WindowManager.Instance.GetWindow<T>(name); }

    /// <summary>
    /// A window counts as open only if it exists and is active in the hierarchy.
    /// </summary>
    public static bool Open(WindowName name) { var w = Window<WindowBase>(name); return w != null && w.gameObject.activeInHierarchy; }

    public static Window_Bag Bag { get { return Window<Window_Bag>(WindowName.Window_Bag); } }

    public static LevelName Level { get { return LevelManager.Instance.m_LevelNow.m_LevelName; } }

    /// <summary>
    /// Matching is by substring, so a short fragment matches any captured line that contains it.
    /// </summary>
    public static bool Said(string line) { return Host.Lines.Any(l => l.Contains(line)); }

    public static int Count(string line) { return Host.Lines.Count(l => l.Contains(line)); }

    public static bool Shows(string text) { return Host.Show().Contains(text); }

    /// <summary>The text of the start card drawn on top: the later of the two under Cards.</summary>
    public static string TopCard()
    {
        // Finds the last line naming "Card0 [" or "Card1 [" and returns the line after it,
        // trimmed. If neither appears, the index is -1 and the first line is returned.
        var lines = Host.Show().Split('\n');
        return lines[Array.FindLastIndex(lines, l => l.Contains("Card0 [") || l.Contains("Card1 [")) + 1].Trim();
    }

    public static string CW { get { return Window<Window_CW>(WindowName.Window_CW).m_CWContent.text; } }

    /// <summary>Level 1 won: the key from the drawer, selected, opens the door.</summary>
    public static void WinLevel1()
    {
        // The order matters: the key from the drawer must be in the bag and selected before the
        // door is tapped.
        Tap("Drawer");
        Tap("BagItem");
        Tap("Door");
    }
}
