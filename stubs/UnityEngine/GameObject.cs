// Stand-in for UnityEngine.GameObject: components, names, active state and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        /// <summary>The description a prefab asset builds from; null for scene objects.</summary>
        internal Newtonsoft.Json.Linq.JObject m_Prefab;

        public Transform transform { get; private set; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && m_Prefab == null && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            m_Components.Add(transform);
            Host.s_Objects.Add(this);
            foreach (var type in components) AddComponent(type);
        }

        internal GameObject(string name, Newtonsoft.Json.Linq.JObject prefab)
        {
            this.name = name;
            m_Prefab = prefab;
        }

        public void SetActive(bool value)
        {
            m_ActiveSelf = value;
            if (value) Host.Awaken(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) == null) AddComponent(require.m_Type0);
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Prefab.SetSerializedDefaults(component);
            m_Components.Add(component);
            if (Host.s_Building == 0 && activeInHierarchy) Host.Awaken(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components) if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type) { return m_Components.Find(type.IsInstanceOfType); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (var c in t.gameObject.m_Components) if (c is T item) found.Add(item);
            foreach (var child in t.m_Children) Collect(child, includeInactive, found);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in m_Components.ToArray())
            {
                received |= c is Behaviour b && Host.Call(b, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b && b.m_Awoken) Host.Call(b, "OnDestroy", null);
            c.m_Destroyed = true;
            m_Components.Remove(c);
        }

        internal void DestroyTree()
        {
            if (m_Destroyed) return;
            foreach (var child in transform.m_Children.ToArray()) child.gameObject.DestroyTree();
            transform.SetParent(null, false);
            foreach (var c in m_Components.ToArray()) RemoveComponent(c);
            m_Destroyed = true;
            Host.s_Objects.Remove(this);
        }
    }
}
