using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>What a player sees and touches: objects found by path, typing, and the printed screen.</summary>
    public static class Screen
    {
        public static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        /// <summary>An active object by its path from a root, by the end of its path, or by name.</summary>
        public static GameObject Find(string path)
        {
            if (path.Length == 0) return null;
            GameObject go = GameObject.Find(path);
            if (go != null) return go;
            foreach (GameObject candidate in Engine.AllSceneObjects())
            {
                if (candidate.activeInHierarchy && PathOf(candidate).EndsWith("/" + path)) return candidate;
            }
            return null;
        }

        public static bool Type(GameObject go, string text)
        {
            if (!go.activeInHierarchy) return false;
            UIInput input = go.GetComponent<UIInput>();
            if (input != null)
            {
                input.Type(text);
                return true;
            }
            UILabel label = go.GetComponent<UILabel>();
            if (label == null) return false;
            label.text = text;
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
            sb.Append(' ', depth * 2).Append(t.name);
            List<string> notes = new List<string>();
            foreach (Component c in t.gameObject.GetComponents<Component>())
            {
                string note = Describe(c);
                if (note != null) notes.Add(note);
            }
            if (notes.Count > 0) sb.Append("  [").Append(string.Join("; ", notes)).Append(']');
            sb.AppendLine();
            foreach (Transform child in t)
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
