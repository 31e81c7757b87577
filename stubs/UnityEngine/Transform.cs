// Stand-in for UnityEngine.Transform and RectTransform: every transform is a RectTransform, in a
// tree with sibling order. Positions add up along the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's transform tree. Unlike Unity, a world position here is the plain sum of the
    /// local positions up the parents, with no scale or rotation applied.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 eulerAngles { get; set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            if (parent != null) parent.m_Children.Remove(this);
            parent = newParent;
            if (newParent != null) newParent.m_Children.Add(this);
            if (worldPositionStays) position = world;
            if (Host.s_Building == 0 && gameObject.activeInHierarchy) Host.Awaken(gameObject);
        }

        /// <summary>Finds a child by name, or by a path of names joined with "/".</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (var part in path.Split('/'))
            {
                found = found.m_Children.Find(child => child.name == part);
                if (found == null) return null;
            }
            return found;
        }

        public bool IsChildOf(Transform ancestor)
        {
            for (var t = this; t != null; t = t.parent) if (t == ancestor) return true;
            return false;
        }

        public void SetAsFirstSibling() { MoveSibling(0); }

        public void SetAsLastSibling() { MoveSibling(-1); }

        private void MoveSibling(int index)
        {
            if (parent == null) return;
            parent.m_Children.Remove(this);
            parent.m_Children.Insert(index < 0 ? parent.m_Children.Count : index, this);
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
