/*
 * Loads per-scene asset lists from an XML file in the persistent data folder into a dictionary
 * keyed by scene name. The dictionary is held by a singleton component. Each scene entry keeps two
 * lists of names: bundle names from its Asset children and prefab names from its Prefeb children.
 * Callers get the instance through GetInstance and then call LoadConfig, which parses the file and
 * writes every entry to the log.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class SceneAssetData
{
    List<string> m_BundleData = new List<string>();
    List<string> m_PrefebData = new List<string>();
    public List<string> BundleData
    {
        get { return m_BundleData; }
        set { m_BundleData = value; }
    }
    public List<string> PrefebData
    {
        get { return m_PrefebData; }
        set { m_PrefebData = value; }
    }
}

public class SceneAssetConfig :MonoBehaviour
{
    private static SceneAssetConfig m_Instance;
    public static readonly string LocalSceneConfig = "SceneAsset.xml";
    /// <summary>
    /// Keys come from each scene element's Name attribute, and Add throws on a repeated key;
    /// calling LoadConfig twice on one instance therefore fails on the first scene.
    /// </summary>
    Dictionary<string, SceneAssetData> m_SceneAssetDic = new Dictionary<string, SceneAssetData>();
    /// <summary>
    /// Made on first use on an object of its own, kept across scenes, so the loaded data stays.
    /// </summary>
    public static SceneAssetConfig GetInstance()
    {
        if (m_Instance == null)
        {
            GameObject go = new GameObject("SceneAssetConfig");
            DontDestroyOnLoad(go);
            m_Instance = go.AddComponent<SceneAssetConfig>();
        }
        return m_Instance;
    }

    public void LoadConfig()
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, the loader does not fetch external DTDs or entities that the file
        // references.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(Application.persistentDataPath + "/" + LocalSceneConfig);
        // Each child of the root dict element is one scene; if there is no dict element,
        // SelectSingleNode returns null and this line throws.
        XmlNodeList rXmlNodeList = xmlDoc.SelectSingleNode("dict").ChildNodes;


        // Each child is cast to XmlElement, so a comment or text node directly under dict throws
        // InvalidCastException.
        foreach (XmlElement rChildEle in rXmlNodeList)
        {
            SceneAssetData rSceneData = new SceneAssetData();
            XmlNodeList AssetsNodeList = rChildEle.SelectNodes("Asset");
            foreach (XmlElement rAsset in AssetsNodeList)
            {
                rSceneData.BundleData.Add(rAsset.GetAttribute("Name"));
            }

            XmlNodeList PrefebNodeList = rChildEle.SelectNodes("Prefeb");
            foreach (XmlElement rPrefeb in PrefebNodeList)
            {
                rSceneData.PrefebData.Add(rPrefeb.GetAttribute("Name"));
            }
            m_SceneAssetDic.Add(rChildEle.GetAttribute("Name"), rSceneData);
        }
        // Writes one log line per name, in the form scene:Asset:name or scene:Prefeb:name.
        foreach (var rData in m_SceneAssetDic)
        {
            for (int i = 0; i < rData.Value.BundleData.Count; ++i)
            {
                Debug.Log(rData.Key+":Asset:" + rData.Value.BundleData[i]);
            }
            for (int i = 0; i < rData.Value.PrefebData.Count; ++i)
            {
                Debug.Log(rData.Key + ":Prefeb:" + rData.Value.PrefebData[i]);
            }
        }
    }
}
