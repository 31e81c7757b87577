// Stand-in for Unity UI (UnityEngine.UI) and its event system (UnityEngine.EventSystems).
// A Button names the component type and public method that a tap on it calls, as onClick does.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Text : Graphic
    {
        private string m_Text = "";

        /// <summary>A null text is kept as "", as the engine does.</summary>
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize = 14;

        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (var line in text.Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * fontSize;
            }
        }

        public float preferredHeight { get { return text.Split('\n').Length * fontSize; } }
    }

    public sealed class Canvas : Behaviour { }

    public sealed class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }

    public sealed class GraphicRaycaster : Behaviour
    {
        /// <summary>Reports the object under the pointer when it lies under this raycaster.</summary>
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var target = Host.s_PointerTarget;
            if (target != null && target.transform.IsChildOf(transform))
            {
                resultAppendList.Add(new RaycastResult { gameObject = target });
            }
        }
    }

    public sealed class Button : Behaviour
    {
        /// <summary>"Type.Method": the public method called on the nearest component of that type.</summary>
        public string onClick = "";
        /// <summary>The method's one argument, if it takes one.</summary>
        public string argument = "";

        internal void Click()
        {
            int dot = onClick.LastIndexOf('.');
            string typeName = onClick.Substring(0, dot), methodName = onClick.Substring(dot + 1);
            for (var t = transform; t != null; t = t.parent)
            {
                var target = t.gameObject.m_Components.Find(c => c.GetType().Name == typeName);
                if (target == null) continue;
                var method = target.GetType().GetMethod(methodName);
                var parameters = method.GetParameters();
                method.Invoke(target, parameters.Length == 0 ? null : new[] { Convert.ChangeType(argument, parameters[0].ParameterType) });
                return;
            }
            Debug.LogError("Button " + name + ": no " + typeName + " above it");
        }
    }
}

namespace UnityEngine.EventSystems
{
    public sealed class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}
