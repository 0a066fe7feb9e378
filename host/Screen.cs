using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using LuaFramework;
using LuaFramework.Manager;
using UnityEngine;

namespace Host
{
    /// <summary>What a player sees and touches: objects found by path, taps, typing, and the printed screen.</summary>
    public static class Screen
    {
        /// <summary>The object's path from its root; a name shared by active siblings carries its place, as "Row#2".</summary>
        public static string PathOf(GameObject go)
        {
            string path = Part(go.transform);
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = Part(t) + "/" + path;
            return path;
        }

        static string Part(Transform t)
        {
            int place = Place(t);
            return place > 0 ? t.name + "#" + place : t.name;
        }

        /// <summary>1 and on among the active siblings of the same name, or 0 when the name is its own.</summary>
        static int Place(Transform t)
        {
            if (t.parent == null) return 0;
            int place = 0, same = 0;
            foreach (Transform sibling in t.parent)
            {
                if (sibling.name != t.name || !sibling.gameObject.activeSelf) continue;
                same++;
                if (sibling == t) place = same;
            }
            return same > 1 ? place : 0;
        }

        /// <summary>
        /// An active object by its path from a root, by the end of its path, or by name; "Row#2" is
        /// the second active "Row" among its siblings. Finds only what exists: it makes nothing.
        /// </summary>
        public static GameObject Find(string path)
        {
            if (path.Length == 0) return null;
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject candidate in Engine.AllSceneObjects())
            {
                if (candidate.activeInHierarchy && Ends(candidate.transform, parts)) return candidate;
            }
            return null;
        }

        static bool Ends(Transform t, string[] parts)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null) return false;
                string part = parts[i];
                int hash = part.LastIndexOf('#');
                int place;
                if (hash > 0 && int.TryParse(part.Substring(hash + 1), out place))
                {
                    if (t.name != part.Substring(0, hash) || Math.Max(Place(t), 1) != place) return false;
                }
                else if (t.name != part) return false;
            }
            return true;
        }

        /// <summary>A player's tap: what it hit, as host/ says it ("clicked ...", "cannot click ...", "nothing took the tap on ...").</summary>
        public static string Tap(string path)
        {
            GameObject target = Find(path);
            if (target == null || !UICamera.CanClick(target)) return "cannot click " + path;
            if (!TakesTap(target)) return "nothing took the tap on " + PathOf(target);
            UICamera.Click(target);
            return "clicked " + PathOf(target);
        }

        /// <summary>A player's drag from one object, dropped on another, as host/ says it ("dragged ... to ...", "cannot drag ...").</summary>
        public static string Drag(string from, string to)
        {
            GameObject source = Find(from), target = Find(to);
            string said = source != null && target != null ? "dragged " + PathOf(source) + " to " + PathOf(target) : null;
            return said != null && UICamera.Drag(source, target) ? said : "cannot drag " + from + " to " + to;
        }

        /// <summary>
        /// True when a tap on the object reaches the game: a UIEventListener delegate, an enabled
        /// UIButtonMessage, a UIEventTrigger delegate, an OnClick method of a game component, or the Lua table's OnClick behind
        /// a LuaBehaviour.
        /// </summary>
        public static bool TakesTap(GameObject go)
        {
            foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
            {
                UIEventListener listener = c as UIEventListener;
                if (listener != null)
                {
                    if (listener.onClick != null) return true;
                    continue;
                }
                UIButtonMessage message = c as UIButtonMessage;
                if (message != null)
                {
                    if (message.enabled && message.target != null) return true;
                    continue;
                }
                UIEventTrigger trigger = c as UIEventTrigger;
                if (trigger != null)
                {
                    if (trigger.onClick.Count > 0) return true;
                    continue;
                }
                if (c is LuaBehaviour)
                {
                    LuaScriptMgr lua = AppFacade.Instance.GetManager<LuaScriptMgr>(ManagerName.Lua);
                    if (lua != null && lua.lua[go.name + ".OnClick"] != null) return true;
                    continue;
                }
                foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == "OnClick" && m.GetParameters().Length <= 1) return true;
                }
            }
            return false;
        }

        /// <summary>Types text into the UIInput on the object, as a player's keyboard would.</summary>
        public static bool Type(GameObject go, string text)
        {
            UIInput[] inputs = go.GetComponents<UIInput>();
            if (inputs.Length == 0) return false;
            inputs[0].Type(text);
            return true;
        }

        public static void Show(string path)
        {
            StringBuilder sb = new StringBuilder();
            if (path.Length > 0)
            {
                GameObject go = Find(path);
                if (go == null) sb.AppendLine("no active object " + path);
                else Print(go.transform, 0, sb);
            }
            else
            {
                foreach (GameObject root in Engine.Roots())
                {
                    if (root.activeInHierarchy) Print(root.transform, 0, sb);
                }
            }
            Console.Write(sb.ToString());
        }

        static void Print(Transform t, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(Part(t));
            List<string> notes = new List<string>();
            foreach (Component c in t.gameObject.GetComponents<Component>())
            {
                string note = Describe(c);
                if (note != null) notes.Add(note);
            }
            if (notes.Count > 0) sb.Append("  [").Append(string.Join("; ", notes)).Append(']');
            sb.AppendLine();
            // A grid's children in the grid's order.
            UIGrid grid = t.gameObject.GetComponent<UIGrid>();
            foreach (Transform child in grid != null ? grid.GetChildList() : (System.Collections.IEnumerable)t)
            {
                if (child.gameObject.activeSelf) Print(child, depth + 1, sb);
            }
        }

        static string Describe(Component c)
        {
            if (c is Transform || c is UIEventListener) return null;
            if (c is UILabel) return "label \"" + ((UILabel)c).text.Replace("\n", "\\n") + "\"";
            if (c is UISprite) return "sprite " + ((UISprite)c).spriteName;
            if (c is UIButton) return ((UIButton)c).isEnabled ? "button" : "button disabled";
            if (c is UIInput) return "input \"" + ((UIInput)c).value + "\"";
            if (c is UIProgressBar) return "progress " + ((UIProgressBar)c).value.ToString("0.00");
            if (c is UITexture) return ((UITexture)c).mainTexture == null ? "texture" : "texture " + ((UITexture)c).mainTexture.name;
            if (c is SkeletonAnimation) return "spine " + ((SkeletonAnimation)c).AnimationName;
            string assembly = c.GetType().Assembly.GetName().Name;
            return assembly == "UnityEngine" || assembly == "NGUI" || assembly == "Spine" ? null : c.GetType().Name;
        }
    }
}
