using UnityEngine;
using System.Collections;

public class TestAssetBundle : MonoBehaviour
{
    public static string PathURL = string.Empty;

    void Start()
    {
        PathURL = "jar:file://" + Application.dataPath + "!/assets/";
        StartCoroutine(LoadAssetBundle("file://" + Application.dataPath + "/Resources/AssetBundle/", "Public"));
        StartCoroutine(LoadGameObject("file://" + Application.dataPath + "/Resources/AssetBundle/", "BattlePrepare"));
    }

    void Update()
    {

    }


    IEnumerator LoadAssetBundle(string path, string name)
    {
        WWW atlasBundle = new WWW(path + name + "_Atlas.assetbundle");
        // Each yield on the WWW waits for the download to finish before its assetBundle is read.
        yield return atlasBundle;
        yield return atlasBundle.assetBundle.LoadAllAssets();

        WWW animationBundle = new WWW(path + name + "_Animation.assetbundle");
        yield return animationBundle;
        yield return animationBundle.assetBundle.LoadAllAssets();

        WWW effectBundle = new WWW(path + name + "_Effect.assetbundle");
        yield return effectBundle;
        yield return effectBundle.assetBundle.LoadAllAssets();

        WWW textureBundle = new WWW(path + name + "_Texture.assetbundle");
        yield return textureBundle;
        yield return textureBundle.assetBundle.LoadAllAssets();
    }

  

    IEnumerator LoadGameObject(string path, string name)
    {
        WWW atlasBundle = new WWW(path + name + "_Atlas.assetbundle");
        yield return atlasBundle;
        // The atlas bundle's assets are loaded before the prefab is instantiated.
        yield return atlasBundle.assetBundle.LoadAllAssets();

        WWW prefebBundle = new WWW(path + name + "_Prefeb.assetbundle");
        yield return prefebBundle;

        // Looks up "FriendSelectBox" as a GameObject; LoadAsset returns null if the bundle does
        // not hold it.
        Object obj = prefebBundle.assetBundle.LoadAsset("FriendSelectBox", typeof(GameObject));
       yield return Object.Instantiate(obj) as GameObject;
      
    }


}
