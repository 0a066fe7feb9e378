using System;
using System.IO;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Shared helpers: saved settings (PlayerPrefs), module prefabs ("&lt;module&gt;/&lt;name&gt;" under
    /// Resources), calls into Lua by module and function name, and the start-up environment check.
    /// </summary>
    public static class Util
    {
        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        /// <summary>
        /// An unsaved key gives an empty string.
        /// </summary>
        public static string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        /// <summary>
        /// Where downloaded bundles are kept; ends with "/".
        /// </summary>
        public static string DataPath
        {
            get { return Application.persistentDataPath + "/"; }
        }

        public static GameObject LoadModulePrefab(string moduleName, string name)
        {
            return Resources.Load<GameObject>(moduleName + "/" + name);
        }

        public static ResourceRequest LoadModulePrefabAync(string moduleName, string name)
        {
            return Resources.LoadAsync<GameObject>(moduleName + "/" + name);
        }

        public static GameObject LoadAsset(AssetBundle bundle, string name)
        {
            return bundle.LoadAsset<GameObject>(name);
        }

        public static void ClearChild(Transform parent)
        {
            for (int i = parent.childCount - 1; i >= 0; i--)
            {
                GameObject.Destroy(parent.GetChild(i).gameObject);
            }
        }

        public static void ClearMemory()
        {
            GC.Collect();
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Calls module.func in Lua ("LoginPanel.Awake") and returns its results; null before Lua
        /// has started or when there is no such function.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaScriptMgr luaMgr = AppFacade.Instance.GetManager<LuaScriptMgr>(ManagerName.Lua);
            if (luaMgr == null)
            {
                return null;
            }
            return luaMgr.CallLuaFunction(module + "." + func, args);
        }

        /// <summary>
        /// The game runs from its data: true when the Resources folder under Application.dataPath
        /// is there.
        /// </summary>
        public static bool CheckEnvironment()
        {
            string resources = Path.Combine(Application.dataPath, "Resources");
            if (!Directory.Exists(resources))
            {
                Debug.LogError("Game data not found: " + resources);
                return false;
            }
            return true;
        }
    }
}
