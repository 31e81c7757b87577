// Stand-in for Unity's runtime services: Time, Application, Screen, Input, Debug, Camera,
// ScreenCapture and Handheld. What the device would do is written as one line (Host.Print).
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's static runtime services. Unlike Unity, systemLanguage is read from the LANG
    /// variable, and it can be set by code, as can internetReachability and the screen size.
    /// </summary>
    public static class Time
    {
        internal static double s_Time, s_UnscaledTime;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Japanese, Korean }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public enum ThreadPriority { Normal, High }

    public enum LogType { Error, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string s_PersistentDataPath;

        public static event LogCallback logMessageReceived;
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        public static bool runInBackground { get; set; }
        public static SystemLanguage systemLanguage { get; set; } = LanguageOf(Environment.GetEnvironmentVariable("LANG"));
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        /// <summary>The save folder; beside the program unless the host points it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(s_PersistentDataPath ?? Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName; }
            set { s_PersistentDataPath = value; }
        }

        public static void OpenURL(string url) { Host.Print("[OpenURL] " + url); }

        internal static SystemLanguage LanguageOf(string lang)
        {
            lang = lang ?? "";
            if (lang.StartsWith("zh_TW")) return SystemLanguage.ChineseTraditional;
            if (lang.StartsWith("zh")) return SystemLanguage.ChineseSimplified;
            if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
            if (lang.StartsWith("ko")) return SystemLanguage.Korean;
            return SystemLanguage.English;
        }

        internal static void Log(string message, LogType type)
        {
            Host.Print("[" + (type == LogType.Log ? "Log" : type.ToString()) + "] " + message);
            logMessageReceived?.Invoke(message, "", type);
        }

        internal static void ClearLogHandlers() { logMessageReceived = null; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static bool s_Down, s_Up;
        internal static TouchPhase s_Phase;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
        public static Touch GetTouch(int index) { return new Touch { phase = s_Phase }; }
    }

    public static class Debug
    {
        /// <summary>
        /// A null message logs as an empty line here, where Unity logs "Null".
        /// </summary>
        public static void Log(object message) { Application.Log(message + "", LogType.Log); }
        public static void LogError(object message) { Application.Log(message + "", LogType.Error); }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // Takes the first enabled camera on an active object and does not check for the
                // MainCamera tag, as Unity does.
                foreach (var go in Host.s_Objects)
                {
                    var camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled && go.activeInHierarchy) return camera;
                }
                return null;
            }
        }

        /// <summary>The canvas lies in the camera's view one to one, so a screen point is its own world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            // Writes an empty file, where Unity saves the screen as a PNG image.
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), new byte[0]);
            Host.Print("[Screenshot] " + filename);
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { Host.Print("[Vibrate]"); }
    }

    public static class GUILayout
    {
        public static void Label(string text) { Host.s_GuiLines?.Add(text); }
    }
}
