// The host side of the stand-in engine, used by player/ and the tests: it runs the frames (Awake,
// Start, Update, coroutines, tweens), plays the player's taps, drags, drops and app pauses, and
// shows the screen as text. What the device does is written as a line through Print.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static int s_Building;
        internal static GameObject s_PointerTarget;
        internal static List<string> s_GuiLines;
        private static List<Action> s_Later = new List<Action>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        /// <summary>Every line the device wrote since the last Reset.</summary>
        public static readonly List<string> Lines = new List<string>();

        internal static void Print(string line)
        {
            Lines.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Runs an action at the start of the next frame, as an outside service answers.</summary>
        internal static void NextFrame(Action action) { s_Later.Add(action); }

        /// <summary>An empty scene with the clock at zero.</summary>
        public static void Reset()
        {
            foreach (var go in s_Objects.ToArray()) go.DestroyTree();
            s_Later.Clear();
            Lines.Clear();
            Coroutine.s_Running.Clear();
            AssetBundle.s_Loaded.Clear();
            DG.Tweening.DOTween.s_Tweens.Clear();
            Application.ClearLogHandlers();
            Time.frameCount = 0;
            Time.s_Time = Time.s_UnscaledTime = 0;
            Time.timeScale = 1f;
            Input.s_Down = Input.s_Up = false;
            GoogleMobileAds.Api.RewardBasedVideoAd.s_Instance = null;
            UnityEngine.Advertisements.Advertisement.s_Initialized = false;
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            Time.s_UnscaledTime += Time.unscaledDeltaTime;
            Time.s_Time += Time.deltaTime;
            var later = s_Later;
            s_Later = new List<Action>();
            foreach (var action in later) Safely(action);
            var behaviours = ActiveBehaviours();
            foreach (var b in behaviours)
            {
                if (b.m_Started || b.m_Destroyed) continue;
                b.m_Started = true;
                Call(b, "Start", null);
            }
            foreach (var b in behaviours) if (!b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update", null);
            Coroutine.RunFrame();
            DG.Tweening.DOTween.Update();
            Input.s_Down = Input.s_Up = false;
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Wait(float seconds)
        {
            double end = Time.s_UnscaledTime + seconds - 1e-6;
            while (Time.s_UnscaledTime < end) Frame();
        }

        /// <summary>The n-th (from 1) active object named so, or so plus "(Clone)", in screen order.</summary>
        public static GameObject Find(string name, int n = 1)
        {
            foreach (var t in Tree())
            {
                if (t.gameObject.activeInHierarchy && (t.name == name || t.name == name + "(Clone)") && --n == 0) return t.gameObject;
            }
            return null;
        }

        /// <summary>A tap: the button down for a frame, the click, the button up for a frame.
        /// It lands only on an active object whose Image, if it has one, is enabled.</summary>
        public static bool Tap(GameObject go)
        {
            var image = go == null ? null : go.GetComponent<Image>();
            if (go == null || !go.activeInHierarchy || (image != null && !image.enabled)) return false;
            Press(go);
            var button = Handler<Button>(go);
            var handler = Handler<IPointerClickHandler>(go);
            if (button != null && (handler == null || button.transform.IsChildOf(((Component)handler).transform))) Safely(button.Click);
            else if (handler != null) Safely(() => handler.OnPointerClick(Pointer()));
            Release();
            return true;
        }

        /// <summary>A drag that starts on the object; the button stays down.</summary>
        public static bool Drag(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            Press(go);
            var handler = Handler<IDragHandler>(go);
            if (handler != null) Safely(() => handler.OnDrag(Pointer()));
            Frame();
            return true;
        }

        /// <summary>A drop onto the object: the touch ends, the pointer leaves it, the button comes up.</summary>
        public static bool Drop(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            s_PointerTarget = go;
            Input.mousePosition = go.transform.position;
            Input.s_Phase = TouchPhase.Ended;
            var handler = Handler<IPointerExitHandler>(go);
            if (handler != null) Safely(() => handler.OnPointerExit(Pointer()));
            Release();
            Input.s_Phase = TouchPhase.Began;
            return true;
        }

        /// <summary>Leaving the app (true) or coming back (false): OnApplicationPause to every behaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (var b in ActiveBehaviours()) Call(b, "OnApplicationPause", paused);
            Frame();
        }

        /// <summary>The screen: the active objects' tree with each Text's text and each visible
        /// Image's sprite (a zero scale hides a subtree), then what OnGUI draws.</summary>
        public static string Show()
        {
            var screen = new StringBuilder();
            foreach (var go in s_Objects.ToArray()) if (go.transform.parent == null) Show(go.transform, 0, screen);
            s_GuiLines = new List<string>();
            foreach (var b in ActiveBehaviours()) Call(b, "OnGUI", null);
            foreach (var line in s_GuiLines) screen.AppendLine("[GUI] " + line);
            s_GuiLines = null;
            return screen.ToString();
        }

        private static void Show(Transform t, int depth, StringBuilder screen)
        {
            if (!t.gameObject.activeSelf || t.localScale.x == 0 || t.localScale.y == 0) return;
            screen.Append(' ', depth * 2).Append(t.name);
            foreach (var c in t.gameObject.m_Components)
            {
                if (c is Graphic g && (!g.enabled || g.color.a <= 0)) continue;
                if (c is Text text && text.text != "") screen.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
                if (c is Image image) screen.Append(" [").Append(image.sprite != null ? image.sprite.name : "image").Append(']');
            }
            screen.AppendLine();
            foreach (var child in t.m_Children.ToArray()) Show(child, depth + 1, screen);
        }

        private static IEnumerable<Transform> Tree()
        {
            var stack = new Stack<Transform>();
            for (int i = s_Objects.Count - 1; i >= 0; i--) if (s_Objects[i].transform.parent == null) stack.Push(s_Objects[i].transform);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                yield return t;
                for (int i = t.m_Children.Count - 1; i >= 0; i--) stack.Push(t.m_Children[i]);
            }
        }

        private static void Press(GameObject go)
        {
            s_PointerTarget = go;
            Input.mousePosition = go.transform.position;
            Input.s_Down = true;
            Frame();
        }

        private static void Release()
        {
            Input.s_Up = true;
            Frame();
            s_PointerTarget = null;
        }

        private static PointerEventData Pointer() { return new PointerEventData(EventSystem.current) { position = Input.mousePosition }; }

        /// <summary>The first handler on the object or its ancestors, as events bubble up in Unity.</summary>
        private static T Handler<T>(GameObject go) where T : class
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                foreach (var c in t.gameObject.m_Components) if (c is T handler && (!(c is Behaviour b) || b.enabled)) return handler;
            }
            return null;
        }

        private static List<Behaviour> ActiveBehaviours()
        {
            var behaviours = new List<Behaviour>();
            foreach (var go in s_Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.m_Components) if (c is Behaviour b) behaviours.Add(b);
            }
            return behaviours;
        }

        /// <summary>Awake, once, on each behaviour of an active object tree.</summary>
        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is Behaviour b) || b.m_Awoken) continue;
                b.m_Awoken = true;
                Call(b, "Awake", null);
            }
            foreach (var child in go.transform.m_Children.ToArray()) Awaken(child.gameObject);
        }

        /// <summary>Calls a message method found by name, private ones too, with its one argument or none.</summary>
        internal static bool Call(Behaviour target, string methodName, object value)
        {
            var type = target.GetType();
            string key = type.FullName + "." + methodName;
            MethodInfo method;
            if (!s_Methods.TryGetValue(key, out method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == methodName && m.GetParameters().Length <= 1 && (method == null || m.GetParameters().Length == (value == null ? 0 : 1))) method = m;
                    }
                }
                s_Methods[key] = method;
            }
            if (method == null) return false;
            Safely(() => method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value }));
            return true;
        }

        /// <summary>As in Unity, an exception in the game's code is logged and the game goes on.</summary>
        internal static void Safely(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Application.Log((e is TargetInvocationException ? e.InnerException : e).ToString(), LogType.Exception);
            }
        }
    }
}
