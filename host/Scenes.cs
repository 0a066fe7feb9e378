using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LuaFramework;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// What one area's scene and prefab assets hold, as Unity would keep them: the game
    /// MonoBehaviours on each panel's and prefab's root, and below the roots the buttons, parts,
    /// hidden popups and filled lists that the code reads. Each area of the game has its own in
    /// host/Layouts/.
    /// </summary>
    public sealed class Layout
    {
        /// <summary>Scene name, then the type (or types) its panel's root carries (module/namePanel).</summary>
        public object[] Panels = { };

        /// <summary>Prefab path or name, then the type its root carries.</summary>
        public object[] Prefabs = { };

        /// <summary>Prefab, button path below its root, and the method a tap calls (NGUI UIButtonMessage) on the nearest object above that has it.</summary>
        public string[] Buttons = { };

        /// <summary>Prefab, path of a part below its root that the code reaches by index or component, and the type it carries (or null).</summary>
        public object[] Parts = { };

        /// <summary>Prefab, path of a popup below its root saved hidden until the screen shows it, and the type it carries (or null).</summary>
        public object[] Popups = { };

        /// <summary>Prefab, list field of the root's game component, and the names of the parts the asset fills it with.</summary>
        public object[] Lists = { };

        /// <summary>What the area's assets hold beyond the tables, built after them.</summary>
        public Action Build;
    }

    /// <summary>
    /// The game's scene and prefab wiring, which Unity keeps in its scene and prefab assets: the boot
    /// scene's objects, and each area's layout. Panels are loaded as "module/name" (e.g.
    /// Lobby/LobbyPanel); the rest of each prefab is a placeholder.
    /// </summary>
    public static partial class Scenes
    {
        static Layout[] Areas()
        {
            return new[] { LoginAndLobby, Soldiers, Battle, ArenaAndFriends, TasksAndShops };
        }

        public static void Boot()
        {
            Layout[] areas = Areas();
            foreach (Layout area in areas)
            {
                for (int i = 0; i < area.Panels.Length; i += 2)
                {
                    string scene = (string)area.Panels[i];
                    Type[] roots = area.Panels[i + 1] as Type[] ?? new[] { (Type)area.Panels[i + 1] };
                    Type[] all = new Type[roots.Length + 1];
                    roots.CopyTo(all, 0);
                    all[roots.Length] = typeof(GetLuaBehaviour);
                    Resources.RegisterPrefab(scene + "/" + scene + "Panel", all);
                }
                for (int i = 0; i < area.Prefabs.Length; i += 2)
                {
                    Resources.RegisterPrefab((string)area.Prefabs[i], area.Prefabs[i + 1] as Type[] ?? new[] { (Type)area.Prefabs[i + 1] });
                }
            }
            // Spine's exported assets, which Animate2DController loads by path alone.
            Resources.RegisterAssetType("_SkeletonData", typeof(SkeletonDataAsset));
            Resources.RegisterAssetType("_Atlas", typeof(AtlasAsset));
            Resources.RegisterAssetType("_Material", typeof(Material));
            foreach (Layout area in areas)
            {
                for (int i = 0; i < area.Buttons.Length; i += 3)
                {
                    Transform button = Resources.Load<GameObject>(area.Buttons[i]).transform.Find(area.Buttons[i + 1]);
                    UIButtonMessage message = button.gameObject.AddComponent<UIButtonMessage>();
                    message.target = Receiver(button, area.Buttons[i + 2]);
                    message.functionName = area.Buttons[i + 2];
                }
            }
            foreach (Layout area in areas)
            {
                for (int i = 0; i < area.Parts.Length; i += 3)
                {
                    Transform part = Resources.Load<GameObject>((string)area.Parts[i]).transform.Find((string)area.Parts[i + 1]);
                    if (area.Parts[i + 2] != null) part.gameObject.AddComponent((Type)area.Parts[i + 2]);
                }
            }
            foreach (Layout area in areas)
            {
                for (int i = 0; i < area.Popups.Length; i += 3)
                {
                    GameObject popup = Resources.Load<GameObject>((string)area.Popups[i]).transform.Find((string)area.Popups[i + 1]).gameObject;
                    if (area.Popups[i + 2] != null) popup.AddComponent((Type)area.Popups[i + 2]);
                    popup.SetActive(false);
                }
            }
            foreach (Layout area in areas)
            {
                for (int i = 0; i < area.Lists.Length; i += 3)
                {
                    GameObject prefab = Resources.Load<GameObject>((string)area.Lists[i]);
                    MonoBehaviour root = prefab.GetComponents<MonoBehaviour>()[0];
                    FieldInfo field = root.GetType().GetField((string)area.Lists[i + 1]);
                    IList list = (IList)Activator.CreateInstance(field.FieldType);
                    foreach (string name in (string[])area.Lists[i + 2])
                    {
                        Transform part = prefab.transform.Find(name);
                        list.Add(field.FieldType == typeof(List<GameObject>) ? (object)part.gameObject : part);
                    }
                    field.SetValue(root, list);
                }
            }
            foreach (Layout area in areas)
            {
                if (area.Build != null) area.Build();
            }

            // The loading tip, the guide state and the stamina clock live on one object that
            // LoadingDataTip keeps across level loads.
            GameObject tip = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Boot/LoadingDataTip"));
            tip.name = "LoadingDataTip";
            Application.levelLoaded -= BuildGameLevel;
            Application.levelLoaded += BuildGameLevel;
            BuildGameLevel("Game");
        }

        /// <summary>The nearest object from the button up whose game component has the method.</summary>
        static GameObject Receiver(Transform button, string method)
        {
            for (Transform t = button; t != null; t = t.parent)
            {
                foreach (MonoBehaviour c in t.gameObject.GetComponents<MonoBehaviour>())
                {
                    if (c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) return t.gameObject;
                }
            }
            return button.root.gameObject;
        }

        /// <summary>
        /// The "Game" level, loaded again on every scene change: the UI camera that panels go
        /// under, the shared popup parent, and the object carrying GlobalGenerator.
        /// </summary>
        static void BuildGameLevel(string level)
        {
            GameObject uiRoot = new GameObject("UIRoot");
            GameObject camera = new GameObject("Camera");
            camera.tag = "MainCamera";
            camera.layer = LayerMask.NameToLayer("UI");
            camera.transform.parent = uiRoot.transform;
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            camera.AddComponent<AudioListener>();
            GameObject publicPanel = new GameObject("PublicPanel");
            publicPanel.tag = "PublicPanel";
            publicPanel.layer = camera.layer;
            publicPanel.transform.parent = uiRoot.transform;
            new GameObject("Boot").AddComponent<GlobalGenerator>();
        }
    }
}
