/*
 * Creates UI panels by running each panel's Lua file, instantiating its prefab under a cached root
 * transform and attaching a LuaBehaviour. Two roots are found by tag and cached: the MainCamera
 * object for normal panels and the PublicPanel object for shared ones. A panel is not created
 * again if a child with its name already exists under the root.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

namespace LuaFramework.Manager
{
    public class PanelManager : View
    {
        /// <summary>
        /// 窗体根节点
        /// </summary>
        private Transform parent;

        private Transform publicParent;

        public Transform Parent
        {
            get
            {
                // Searches only while the field is unresolved. If no object has the tag, null is
                // returned and the search repeats on the next read; this also happens after the
                // cached object is destroyed, because destroyed Unity objects compare equal to
                // null.
                if (parent == null)
                {   
                    //获取场景中MainCamera节点Transform
                    GameObject obj = GameObject.FindWithTag("MainCamera");
                    if (obj != null)
                    {
                        parent = obj.transform;
                    }
                }
                return parent;
            }
        }

        public Transform PublicParent
        {
            get
            {
                if (publicParent == null)
                {
                    //获取场景中PublicPanel节点Transform
                    GameObject obj = GameObject.FindWithTag("PublicPanel");
                    if (obj != null)
                    {
                        publicParent = obj.transform;
                    }
                }
                return publicParent;
            }
        }
        
        /// <summary>
        /// 创建面板
        /// </summary>
        /// <param name="name"></param>
        public void CreatePanel(string moduleName, string name, LuaFunction func = null)
        {
            // The Lua path uses the same suffix as the prefab name. For example, module "Login"
            // with name "Login" runs "View/Login/LoginPanel".
            LuaManager.DoFile("View/" + moduleName + "/" + name + "Panel");
            // Parent must resolve to a non-null transform, because the coroutine calls FindChild
            // on it.
            StartCoroutine(StartCreatePanel(Parent, moduleName, name, func));
        }

        public void CreatePublicPanel(string moduleName,string name, LuaFunction func = null)
        {
            LuaManager.DoFile("View/" + moduleName + "/" + name + "Panel");
            StartCoroutine(StartCreatePanel(PublicParent, moduleName, name, func));
        }

        /// <summary>
        /// 关闭面板
        /// </summary> 
        public void ClosePanel(string name)
        {
           
        }

        /// <summary>
        /// 搜索面板容器
        /// </summary>
        IEnumerator StartCreatePanel(Transform parent, string moduleName, string name, LuaFunction func = null)
        {
            // Panel objects carry the suffix; for example, "Bag" becomes "BagPanel", and the
            // duplicate check searches for that name.
            name += "Panel";

            GameObject prefab = Util.LoadModulePrefab(moduleName, name);

            var existing = parent.FindChild(name);
            // This overload yields nothing before this point, so StartCoroutine runs the whole
            // creation immediately. If the panel exists or the prefab is missing, it stops here
            // and func is never called.
            if (existing != null || prefab == null)
            {
                yield break;
            }

            GameObject go = Instantiate(prefab);
            // Naming the instance after the prefab lets a later FindChild find it and block a
            // duplicate.
            go.name = name;
            go.layer = LayerMask.NameToLayer("UI");
            go.transform.parent = parent;
            // Scale and position are reset after reparenting, so the panel sits at the root's
            // origin at unit scale.
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.AddComponent<LuaBehaviour>().OnInit(moduleName, (string)null);

            if (func != null) func.Call(go);
        }

        IEnumerator StartCreatePanel(Transform parent, string moduleName, string name, AssetBundle bundle, LuaFunction func = null)
        {
            name += "Panel";

            GameObject prefab = Util.LoadAsset(bundle, name);

            // Unlike the other overload, this waits for the end of the frame before checking for
            // an existing panel.
            yield return new WaitForEndOfFrame();
            
            var existing = parent.FindChild(name);
            if (existing != null || prefab == null)
            {
                yield break;
            }

            GameObject go = Instantiate(prefab);
            go.name = name;
            go.layer = LayerMask.NameToLayer("UI");
            go.transform.parent = parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.AddComponent<LuaBehaviour>().OnInit(moduleName, bundle, null);

            if (func != null) func.Call(go);
            Debug.Log("StartCreatePanel------>>>>" + name);
        }
    }
}
