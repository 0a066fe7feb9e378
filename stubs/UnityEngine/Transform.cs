// Stand-in for UnityEngine.Transform (Unity 5 engine): the parent/child tree with Find/FindChild by
// name or path, and positions (rotation is kept but not applied to positions).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == m_Parent) return;
            GameObject go = m_GameObject;
            bool was = go.activeInHierarchy;
            Vector3 world = position;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else Engine.RemoveRoot(go);
            m_Parent = newParent;
            if (newParent != null)
            {
                newParent.m_Children.Add(this);
                go.m_IsAsset = newParent.m_GameObject.m_IsAsset;
            }
            else if (!go.m_IsAsset)
            {
                Engine.AddRoot(go);
            }
            if (worldPositionStays) position = world;
            bool now = go.activeInHierarchy;
            if (was != now) Engine.ActiveChanged(go, now);
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null) t = t.m_Parent;
                return t;
            }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index) { return m_Children[index]; }

        /// <summary>
        /// Finds a child by name, or a descendant by a path of names split by '/'. Below a
        /// placeholder the missing part of the path is made as blank children.
        /// </summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.m_Children)
                {
                    if (child.m_GameObject.name == part && !child.m_Destroyed) { next = child; break; }
                }
                if (next == null && t.m_GameObject.m_Placeholder)
                {
                    GameObject blank = new GameObject(part, true);
                    blank.m_Placeholder = true;
                    blank.layer = t.m_GameObject.layer;
                    blank.transform.SetParent(t, false);
                    next = blank.transform;
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public Vector3 position
        {
            get
            {
                if (m_Parent == null) return localPosition;
                Vector3 s = m_Parent.lossyScale;
                Vector3 p = m_Parent.position;
                return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
            }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (m_Parent == null) return localScale;
                Vector3 s = m_Parent.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Vector3 localEulerAngles
        {
            // The angles are lost because Quaternion.Euler here ignores them, and there is no
            // getter, unlike Unity, which stores the rotation and can read the angles back.
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = position;
            Vector3 s = lossyScale;
            return new Vector3(Div(point.x - p.x, s.x), Div(point.y - p.y, s.y), Div(point.z - p.z, s.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }
    }
}
