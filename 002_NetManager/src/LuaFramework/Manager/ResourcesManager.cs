/*
 * Loads text, prefabs and textures from fixed Resources folders, and releases the asset bundles it
 * holds, either as shared fields or in a dictionary keyed by name. Bundles are unloaded with
 * Unload(true), which also destroys objects already loaded from them. The shared bundles are
 * released in OnDestroy.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using System.IO;

namespace LuaFramework.Manager
{
    /// <summary>
    /// 资源管理器
    /// </summary>
    public class ResourcesManager : View
    {
        private AssetBundle shared;                //通用资源
        private AssetBundle sharedLua;             //lua代码包
        private AssetBundle sharedConfig;          //数据库配置
        private AssetBundle sharedNGUI;            //NGUI通用资源
        private AssetBundle sharedSpine;           //Spine通用资源
        private AssetBundle sharedPrefabs;         //预制体通用资源
        private AssetBundle sharedTexture;
        private AssetBundle sharedFront;

        /// <summary>
        /// Named bundles. UnLoadBundle unloads and removes one entry, and UnLoadAllBundle unloads
        /// every entry and then empties the dictionary.
        /// </summary>
        private Dictionary<string, AssetBundle> m_PanelBundleDict = new Dictionary<string, AssetBundle>();

        public AssetBundle SharedBundle
        {
            get
            {
                return this.sharedPrefabs;
            }
        }

        public void initialize(Action func)
        {
            // Runs the callback at once and synchronously; a null callback is ignored.
            if (func != null) func();
        }

        /// <summary>
        /// 获取Lua文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public TextAsset GetLuaFile(string path)
        {
            // Resources.Load returns null when nothing exists at "LuaOut/" plus the given path;
            // the same holds for the other loaders below.
            return Resources.Load<TextAsset>("LuaOut/" + path);
        }

        /// <summary>
        /// 获取数据库配置文件
        /// </summary>
        public TextAsset GetDBConfigText(string path)
        {
            return Resources.Load<TextAsset>("Config/" + path);
        }

        /// <summary>
        /// 获取界面 GameObject
        /// </summary>
        public GameObject LoadGameObject(string name)
        {
            // The folder and the asset share the name; for example, "Shop" loads
            // "Element/Shop/Shop".
            return Resources.Load<GameObject>("Element/" + name + "/" + name);
        }

        public GameObject LoadBatchGameObject(string name, string childName)
        {
            return Resources.Load<GameObject>("ElementBatch/" + name + "/" + childName);
        }

        public Texture LoadPlayerHeadTexture(string name)
        {
            // The name is appended to a fixed prefix; for example, "7" loads
            // "PlayerHead/Headplayer_7".
            return Resources.Load<Texture>("PlayerHead/Headplayer_" + name);
        }

        public AssetBundle LoadBundle(string name)
        {
            return null;
        }

        public void UnLoadBundle(string name)
        {
            // A name that is not in the dictionary is ignored. An entry holding null is still
            // removed.
            if (m_PanelBundleDict.ContainsKey(name))
            {
                AssetBundle bundle = m_PanelBundleDict[name];
                if (bundle != null) bundle.Unload(true);
                m_PanelBundleDict.Remove(name);
            }
        }

        public void UnLoadConfigBundle()
        {
            if (sharedConfig != null) sharedConfig.Unload(true);
        }

        public void UnLoadAllBundle()
        {
            foreach (var item in m_PanelBundleDict)
            {
                AssetBundle bundle = item.Value;
                if (bundle != null) bundle.Unload(true);
            }
            // Cleared after the loop, because removing entries while enumerating the dictionary
            // would throw.
            m_PanelBundleDict.Clear();
        }

        AssetBundle LoadBundleURL(string name)
        {
            byte[] stream = null;
            AssetBundle bundle = null;
            // The name is lowercased and given the bundle extension; for example, "UI" reads
            // DataPath + "ui.assetbundle". File.ReadAllBytes reads the whole file synchronously
            // and throws if it is missing.
            string uri = Util.DataPath + name.ToLower() + ".assetbundle";
            stream = File.ReadAllBytes(uri);
            bundle = AssetBundle.CreateFromMemoryImmediate(stream); //关联数据的加载
            Debug.LogWarning("LoadFile::>> " + uri);
            return bundle;
        }

        public GameObject GetSharedGameObject(string name)
        {
            return Util.LoadModulePrefab("Shared", name);
        }

        /// <summary>
        /// 当ResourceManager销毁
        /// </summary>
        void OnDestroy() {
            // Each shared bundle is unloaded only if its field is set.
            if (shared != null) shared.Unload(true);
            if (sharedLua != null) sharedLua.Unload(true);
            if (sharedConfig != null) sharedConfig.Unload(true);

            if (sharedPrefabs != null) sharedPrefabs.Unload(true);
            if (sharedTexture != null) sharedTexture.Unload(true);
            if (sharedNGUI != null) sharedNGUI.Unload(true);
            if (sharedSpine != null) sharedSpine.Unload(true);
            if (sharedFront != null) sharedFront.Unload(true);

            Debug.Log("~ResourceManager was destroy!");
        }

        public Texture LoadTexture(string path)
        {
            return Resources.Load<Texture>(path);
        }
    }
}
