// Stand-in for the Unity 5 engine's assets: Resources.Load reads text assets from the game's
// Resources folder (Application.dataPath + "/Resources"); prefabs, textures, sounds and other art
// are not here, so such a load gives a blank placeholder named after the path. host/ registers the
// game's MonoBehaviours that a prefab's root carries (RegisterPrefab), and the type of art assets
// that the game loads without naming one (RegisterAssetType).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] m_Bytes;
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public byte[] bytes { get { return m_Bytes; } }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture { }
    public class Shader : Object { }
    public class AudioClip : Object { }
    public class Font : Object { }

    public class Material : Object
    {
        public int renderQueue = 3000;
        public void SetColor(string propertyName, Color value) { }
        public void SetTextureOffset(string propertyName, Vector2 offset) { }
    }

    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".txt", ".json", ".lua", ".bytes", ".sql", ".xml", ".csv", "" };
        static readonly Dictionary<string, Type[]> s_Prefabs = new Dictionary<string, Type[]>();
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_AssetTypes = new Dictionary<string, Type>();

        /// <summary>Names the game MonoBehaviours a prefab's root carries, by path or by last name.</summary>
        public static void RegisterPrefab(string path, params Type[] components)
        {
            s_Prefabs[path] = components;
            s_Cache.Remove(typeof(GameObject).Name + ":" + path);
        }

        /// <summary>Names the type of the art assets whose names end with suffix, for loads that give no type.</summary>
        public static void RegisterAssetType(string suffix, Type type)
        {
            s_AssetTypes[suffix] = type;
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        public static Object Load(string path)
        {
            TextAsset text = LoadText(path);
            if (text != null) return text;
            foreach (KeyValuePair<string, Type> pair in s_AssetTypes)
            {
                if (path.EndsWith(pair.Key)) return Load(path, pair.Value);
            }
            return Load(path, typeof(GameObject));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset)) return LoadText(path);
            string key = type.Name + ":" + path;
            Object asset;
            if (s_Cache.TryGetValue(key, out asset)) return asset;
            if (type == typeof(GameObject) || type == typeof(Object)) asset = Prefab(path);
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = Path.GetFileName(path);
            }
            s_Cache[key] = asset;
            return asset;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            ResourceRequest request = new ResourceRequest();
            request.m_Asset = Load(path, typeof(T));
            return request;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        static TextAsset LoadText(string path)
        {
            string basePath = Path.Combine(Application.dataPath, "Resources", path);
            foreach (string ext in s_TextExtensions)
            {
                string file = basePath + ext;
                if (File.Exists(file))
                {
                    TextAsset asset = new TextAsset();
                    asset.name = Path.GetFileName(path);
                    asset.m_Bytes = File.ReadAllBytes(file);
                    return asset;
                }
            }
            return null;
        }

        /// <summary>A blank placeholder prefab carrying the components registered for the path.</summary>
        internal static GameObject Prefab(string path)
        {
            string name = Path.GetFileName(path);
            GameObject prefab = new GameObject(name, true);
            prefab.m_Placeholder = true;
            // The game's prefabs are NGUI widgets, made on the UI layer, and so are their children.
            prefab.layer = LayerMask.NameToLayer("UI");
            Type[] components;
            if (s_Prefabs.TryGetValue(path, out components) || s_Prefabs.TryGetValue(name, out components))
            {
                foreach (Type t in components) prefab.AddComponent(t);
            }
            return prefab;
        }
    }

    public class AssetBundle : Object
    {
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return new AssetBundle();
        }

        public Object[] LoadAllAssets() { return new Object[0]; }

        public Object LoadAsset(string name, Type type) { return Resources.Load(name, type); }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

        public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
    }

    /// <summary>Reads a local file (file:// URL or path) at once; any other URL gives no bundle.</summary>
    public class WWW
    {
        readonly byte[] m_Bytes;

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
        }

        public bool isDone { get { return true; } }
        public AssetBundle assetBundle { get { return m_Bytes == null ? null : AssetBundle.CreateFromMemoryImmediate(m_Bytes); } }
    }

    public class ScriptableObject : Object { }
}
