// Stand-in for NGUI 3.x helpers: NGUITools, Localization ("key = value" lines, formatted with
// string.Format), RealTime, and NGUIText/BMSymbol with a plain glyph measure (a character below
// 128 is half the font size wide, any other the full size).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.name = prefab.name;
        if (parent == null) return go;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.gameObject.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        // The pitch argument is ignored here, while NGUI sets the source's pitch before
        // PlayOneShot.
        if (clip == null || volume <= 0.01f) return null;
        AudioListener listener = (AudioListener)Object.FindObjectOfType(typeof(AudioListener));
        if (listener == null) return null;
        AudioSource source = listener.GetComponent<AudioSource>();
        if (source == null) source = listener.gameObject.AddComponent<AudioSource>();
        source.PlayOneShot(clip, volume);
        return source;
    }
}

public static class Localization
{
    static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();

    /// <summary>Reads "key = value" lines; "\n" in a value is a line break.</summary>
    public static void Load(TextAsset asset)
    {
        s_Values.Clear();
        foreach (string raw in asset.text.Split('\n'))
        {
            string line = raw.TrimEnd('\r');
            if (line.StartsWith("//")) continue;
            int eq = line.IndexOf('=');
            if (eq <= 0) continue;
            s_Values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
    }

    /// <summary>The text for the key, or the key itself when there is none.</summary>
    public static string Get(string key)
    {
        string value;
        return key != null && s_Values.TryGetValue(key, out value) ? value : key;
    }

    public static string Format(string key, params object[] parameters)
    {
        return string.Format(Get(key), parameters);
    }
}

public static class RealTime
{
    public static float time { get { return Time.realtimeSinceStartup; } }
}

public class BMSymbol
{
    public string sequence = "";
    public int advance;
}

public static class NGUIText
{
    public static int rectWidth = 1000000;
    public static int rectHeight = 1000000;
    public static int regionWidth = 1000000;
    public static int regionHeight = 1000000;
    public static Font dynamicFont;
    public static bool useSymbols;
    public static bool encoding = true;
    public static int fontSize = 16;
    public static FontStyle fontStyle;
    public static float fontScale = 1f;
    public static float finalSpacingX;

    public static void Update(bool request) { }

    public static void Prepare(string text) { }

    /// <summary>Removes [RRGGBB], [-], [b], [i], [u], [s] and [sub]/[sup] markup.</summary>
    public static string StripSymbols(string text)
    {
        if (text == null) return text;
        return System.Text.RegularExpressions.Regex.Replace(text, @"\[(?:[0-9A-Fa-f]{6}|-|/?[bius]|/?sub|/?sup)\]", "");
    }

    /// <summary>
    /// This stub always returns null, so no symbol sequence is matched, while NGUI looks the text
    /// up in the font's symbols.
    /// </summary>
    public static BMSymbol GetSymbol(string text, int offset, int textLength)
    {
        return null;
    }

    public static float GetGlyphWidth(int ch, int prev)
    {
        return (ch < 128 ? fontSize / 2f : fontSize) * fontScale;
    }
}
