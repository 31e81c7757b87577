// The start: Unity's part of running the game. It makes the scene (a camera and the GameManager),
// runs the frames, and plays the player's actions read from standard input, one a line:
//   tap NAME [N], drag NAME [N], drop NAME [N], wait SECONDS, pause, resume, offline, online, show
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        new GameObject("Main Camera", typeof(Camera));
        new GameObject("GameManager").AddComponent<GameManager>();
        Host.Wait(1f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            var target = words.Length > 1 ? Host.Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 1) : null;
            bool done = true;
            switch (words[0])
            {
                case "tap": done = Host.Tap(target); break;
                case "drag": done = Host.Drag(target); break;
                case "drop": done = Host.Drop(target); break;
                case "wait": Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "pause": Host.Pause(true); break;
                case "resume": Host.Pause(false); break;
                case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
                case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
                case "show": Console.Write(Host.Show()); break;
                default: Console.WriteLine("commands: tap NAME [N], drag NAME [N], drop NAME [N], wait SECONDS, pause, resume, offline, online, show"); break;
            }
            if (!done) Console.WriteLine("nothing to " + words[0] + " there: " + line.Trim());
            Host.Wait(0.5f);
        }
    }
}
