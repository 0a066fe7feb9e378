// Part of the Unity 5 engine stand-in: the scene (root objects), message delivery in Unity's order
// and the frame loop. Nothing runs by itself: Engine.RunFrame runs one frame (host/ and tests call
// it). Exceptions thrown by game code in a message are logged, as Unity does, and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class InvokeEntry
        {
            public readonly string Method;
            public float Due;
            public readonly float Repeat;
            public InvokeEntry(string method, float due, float repeat) { Method = method; Due = due; Repeat = repeat; }
        }

        sealed class PendingDestroy
        {
            public Object Target;
            public float Due;
        }

        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<PendingDestroy> s_Destroy = new List<PendingDestroy>();
        static readonly Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();
        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();
        internal static bool s_InFrame;

        /// <summary>
        /// Held while a frame runs. Another thread that hands data to the game (the pomelo
        /// stand-in's socket thread) takes it, so its callbacks never run in the middle of a frame.
        /// </summary>
        public static readonly object SyncRoot = new object();

        internal static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go)) s_Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_Roots.Remove(go);
        }

        /// <summary>The scene's root objects, in creation order.</summary>
        public static GameObject[] Roots()
        {
            return s_Roots.ToArray();
        }

        /// <summary>Every object in the scene, depth first from the roots, active or not.</summary>
        public static List<GameObject> AllSceneObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray()) Collect(root.transform, all);
            return all;
        }

        static void Collect(Transform t, List<GameObject> all)
        {
            if (t.m_Destroyed) return;
            all.Add(t.gameObject);
            foreach (Transform child in t.m_Children.ToArray()) Collect(child, all);
        }

        /// <summary>Runs one frame: Start, Update, Invoke, coroutines, LateUpdate, end of frame, Destroy.</summary>
        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            lock (SyncRoot)
            {
                RunFrameLocked(deltaTime);
            }
        }

        static void RunFrameLocked(float deltaTime)
        {
            s_InFrame = true;
            try
            {
                Time.Advance(deltaTime);
                Input.NextFrame();
                foreach (MonoBehaviour mb in Live())
                {
                    if (!mb.m_Started && mb.m_Awoken && Runs(mb))
                    {
                        mb.m_Started = true;
                        Call(mb, "Start", null, false);
                    }
                }
                foreach (MonoBehaviour mb in Live())
                {
                    if (mb.m_Started && Runs(mb)) Call(mb, "Update", null, false);
                }
                foreach (MonoBehaviour mb in Live()) RunInvokes(mb);
                ResumeCoroutines(false);
                foreach (MonoBehaviour mb in Live())
                {
                    if (mb.m_Started && Runs(mb)) Call(mb, "LateUpdate", null, false);
                }
                ResumeCoroutines(true);
                foreach (PendingDestroy d in s_Destroy.ToArray())
                {
                    if (d.Due > Time.time) continue;
                    s_Destroy.Remove(d);
                    DestroyNow(d.Target);
                }
            }
            finally
            {
                s_InFrame = false;
            }
        }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void Wait(float seconds, float deltaTime = 1f / 30f)
        {
            float end = Time.time + seconds;
            do { RunFrame(deltaTime); } while (Time.time < end);
        }

        /// <summary>Empties the scene and resets the clock, without messages (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in AllSceneObjects())
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            s_Roots.Clear();
            s_Destroy.Clear();
            Time.ResetClock();
            Resources.ClearCache();
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in AllSceneObjects())
            {
                foreach (Component c in go.m_Components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.m_Destroyed) list.Add(mb);
                }
            }
            return list;
        }

        static void RunInvokes(MonoBehaviour mb)
        {
            foreach (InvokeEntry entry in mb.m_Invokes.ToArray())
            {
                if (mb.m_Destroyed || entry.Due > Time.time || !mb.m_Invokes.Contains(entry)) continue;
                if (entry.Repeat >= 0f) entry.Due += Math.Max(entry.Repeat, 0.0001f);
                else mb.m_Invokes.Remove(entry);
                Call(mb, entry.Method, null, false);
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (!mb.gameObject.activeInHierarchy) continue;
                foreach (Coroutine co in mb.m_Coroutines.ToArray())
                {
                    if (!co.m_Done && !mb.m_Destroyed && co.Ready(endOfFrame)) co.Step();
                }
            }
        }

        /// <summary>Awake (once), then OnEnable when enabled: a component of an active object.</summary>
        internal static void Activate(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.m_Destroyed) return;
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, "Awake", null, false);
            }
            if (b.enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null, false);
        }

        static void Deactivate(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || !b.m_Awoken) return;
            if (b.enabled) Call(b, "OnDisable", null, false);
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null) mb.StopAllCoroutines();
        }

        /// <summary>Delivers activation or deactivation to a subtree whose activeInHierarchy changed.</summary>
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!go.m_ActiveSelf || go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (nowActive != go.activeInHierarchy) return;
                if (nowActive) Activate(c);
                else Deactivate(c);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                ActiveChanged(child.gameObject, nowActive);
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            s_Destroy.Add(new PendingDestroy { Target = obj, Due = Time.time + t });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                Transform t = go.transform;
                if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                RemoveRoot(go);
                DestroyTree(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                // Unity refuses to destroy a Transform and logs an error. This stub ignores the
                // request without a message, so the object keeps its Transform.
                if (c is Transform) return;
                DestroyComponent(c);
                c.gameObject.m_Components.Remove(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
            go.m_Destroyed = true;
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
        }

        static void DestroyComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.m_Awoken)
            {
                if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable", null, false);
                Call(b, "OnDestroy", null, false);
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                mb.m_Invokes.Clear();
            }
            c.m_Destroyed = true;
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo[] found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
                }
                if (list.Count > 0) break;
            }
            found = list.ToArray();
            s_Methods[key] = found;
            return found;
        }

        /// <summary>
        /// Calls a message method by name, with the argument when it takes one. A method that
        /// returns IEnumerator (such as Start) runs as a coroutine.
        /// </summary>
        internal static void Call(Behaviour target, string name, object arg, bool withArg)
        {
            MethodInfo[] methods = Methods(target.GetType(), name);
            if (methods.Length == 0) return;
            MethodInfo chosen = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (withArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { chosen = m; break; }
                if (ps.Length == 0 && chosen == null) chosen = m;
            }
            if (chosen == null) return;
            object result = Run(target, chosen, chosen.GetParameters().Length == 1 ? new object[] { arg } : null);
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = target as MonoBehaviour;
            // Unity runs Start as a coroutine when it returns IEnumerator, but it reports a script
            // error for Update, Awake and the other lifecycle messages. This stub starts a
            // coroutine for any message method with that return type, including methods reached
            // through SendMessage.
            if (routine != null && mb != null && !mb.m_Destroyed) mb.StartCoroutine(routine);
        }

        static object Run(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>The fields Unity would serialize: public ones and [SerializeField] ones, no delegates.</summary>
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list;
            if (s_Fields.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity skips fields whose type it cannot serialize, such as a Dictionary or
                    // an interface. This stub lists them too, so CopySerializedFields reaches
                    // them.
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            s_Fields[type] = list;
            return list;
        }

        internal static void CopySerializedFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                object value = f.GetValue(from);
                bool copy;
                object mapped = Remap(value, map, out copy);
                if (copy) f.SetValue(to, mapped);
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map, out bool copy)
        {
            copy = true;
            if (value == null || value is string || value.GetType().IsValueType) return value;
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    bool c;
                    result.SetValue(Remap(array.GetValue(i), map, out c), i);
                }
                return result;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList result = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    bool c;
                    result.Add(Remap(item, map, out c));
                }
                return result;
            }
            // A serializable type from the core library, such as Dictionary, is returned as the
            // same instance, so the original and the clone share it. Unity does not serialize
            // dictionaries, so its clone keeps the value that the clone's own field initializer
            // gave.
            copy = type.IsSerializable;
            // A serializable class of the game or a stand-in is copied by value, as Unity's
            // serializer does.
            if (!copy || type.Assembly == typeof(object).Assembly) return value;
            object clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            foreach (FieldInfo f in SerializedFields(type))
            {
                bool c;
                f.SetValue(clone, Remap(f.GetValue(value), map, out c));
            }
            return clone;
        }
    }
}
