// Stand-in for UnityEngine.GameObject (Unity 5 engine): a node of the scene tree that holds
// components, an active flag, a layer and a tag. A "placeholder" GameObject stands in for a prefab
// whose asset is not here: it grows a blank child or engine/NGUI/spine component when the game's
// code asks for one it lacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_Placeholder;
        internal bool m_DontDestroyOnLoad;
        private Transform m_Transform;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset) Engine.AddRoot(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        /// <summary>True when this and every parent is active, and the object is in the scene.</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset) return false;
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (m_Placeholder && !IsStandInType(type)) FillPlaceholderFields(c);
            if (activeInHierarchy) Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            }
            if (m_Placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && IsStandInType(type))
            {
                return AddComponent(type);
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !m_IsAsset) return default(T);
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_Destroyed) return (T)(object)c;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                T found = child.m_GameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            CollectInChildren(result, includeInactive);
            return result.ToArray();
        }

        void CollectInChildren<T>(List<T> result, bool includeInactive)
        {
            // This checks only this object's own active flag. On an object whose parent is
            // inactive, the stub still collects components when includeInactive is false. Unity
            // then returns only components on objects active in the hierarchy, which in that case
            // is none.
            if (!includeInactive && !m_ActiveSelf) return;
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_Destroyed) result.Add((T)(object)c);
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                child.m_GameObject.CollectInChildren(result, includeInactive);
            }
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_Destroyed) result.Add((T)(object)c);
            }
            return result.ToArray();
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object (NGUI sends with DontRequireReceiver).</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed) Engine.Call(mb, methodName, value, true);
            }
        }

        /// <summary>Finds an active object by name, or by path from a root when the name holds '/'.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in Engine.Roots())
                {
                    if (root.name != rootName) continue;
                    Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Engine.AllSceneObjects())
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, the same as a tag with no matching
        /// active object. Unity throws a UnityException for a tag that is missing from its tag
        /// list.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.AllSceneObjects())
            {
                if (go.tag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        internal static bool IsStandInType(Type type)
        {
            string assembly = type.Assembly.GetName().Name;
            return assembly == "UnityEngine" || assembly == "NGUI" || assembly == "Spine";
        }

        /// <summary>
        /// A placeholder prefab's unset serialized fields of GameObject, Transform or component type
        /// get a blank child named after the field, carrying that component; a component type that
        /// the object or a parent carries refers to that one. Unset or empty lists and
        /// arrays of art (textures, sounds, materials...) get one blank asset; other unset ones are
        /// empty.
        /// </summary>
        internal void FillPlaceholderFields(Component c)
        {
            foreach (FieldInfo f in Engine.SerializedFields(c.GetType()))
            {
                object value = f.GetValue(c);
                Type t = f.FieldType;
                bool isList = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
                if (t.IsArray || isList)
                {
                    Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    IList list = value as IList;
                    if (list != null && list.Count > 0) continue;
                    bool art = typeof(Object).IsAssignableFrom(item) && !typeof(GameObject).IsAssignableFrom(item) && !typeof(Component).IsAssignableFrom(item);
                    if (t.IsArray) list = Array.CreateInstance(item, art ? 1 : 0);
                    else if (list == null) list = (IList)Activator.CreateInstance(t);
                    if (art && t.IsArray) list[0] = Resources.Load(f.Name, item);
                    else if (art) list.Add(Resources.Load(f.Name, item));
                    f.SetValue(c, list);
                }
                else if (value != null)
                {
                    continue;
                }
                else if (t == typeof(GameObject))
                {
                    f.SetValue(c, m_Transform.Find(f.Name).gameObject);
                }
                else if (t == typeof(Transform))
                {
                    f.SetValue(c, m_Transform.Find(f.Name));
                }
                else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                {
                    Component above = CarriedAbove(t);
                    if (above != null)
                    {
                        f.SetValue(c, above);
                        continue;
                    }
                    GameObject child = m_Transform.Find(f.Name).gameObject;
                    f.SetValue(c, child.GetComponent(t) ?? child.AddComponent(t));
                }
            }
        }

        /// <summary>The component of the type that this object or a parent carries, or null.</summary>
        Component CarriedAbove(Type t)
        {
            for (Transform p = m_Transform; p != null; p = p.m_Parent)
            {
                foreach (Component c in p.m_GameObject.m_Components) if (t.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        /// <summary>Copies a tree with its components, as Instantiate does, into the scene.</summary>
        internal static GameObject CloneTree(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> pairs = new List<Component>();
            GameObject root = CloneNode(original, null, map, pairs);
            root.name = original.name + "(Clone)";
            foreach (Component orig in pairs)
            {
                Engine.CopySerializedFields(orig, (Component)map[orig], map);
            }
            Engine.AddRoot(root);
            if (root.activeInHierarchy) Engine.ActiveChanged(root, true);
            return root;
        }

        static GameObject CloneNode(GameObject original, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
        {
            GameObject copy = new GameObject(original.name, true);
            copy.m_IsAsset = false;
            copy.m_ActiveSelf = original.m_ActiveSelf;
            copy.m_Placeholder = original.m_Placeholder;
            copy.layer = original.layer;
            copy.tag = original.tag;
            map[original] = copy;
            Transform t = copy.m_Transform;
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            t.localScale = original.transform.localScale;
            map[original.transform] = t;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            foreach (Component c in original.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_GameObject = copy;
                copy.m_Components.Add(cc);
                map[c] = cc;
                pairs.Add(c);
            }
            foreach (Transform child in original.transform.m_Children.ToArray())
            {
                CloneNode(child.m_GameObject, t, map, pairs);
            }
            return copy;
        }
    }
}
