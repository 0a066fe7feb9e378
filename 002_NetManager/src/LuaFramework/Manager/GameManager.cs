using UnityEngine;

namespace LuaFramework.Manager
{
    /// <summary>
    /// Added last by StartUpCommand, so every manager is in when it wakes: starts Lua with its
    /// manager scripts, lets the Lua behaviours run, starts the managers, loads the config and
    /// opens the Login scene through the Lua SceneManager. It stays across level loads.
    /// </summary>
    public class GameManager : LuaBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            LuaManager.Start();
            LuaManager.DoFile("SceneManager");
            LuaManager.DoFile("CtrlManager");
            LuaManager.DoFile("Network");
            LuaManager.DoFile("StoryAnimationCtrl");
            initialize = true;

            ManagerHelper.GetSceneManager().OnInit();
            ManagerHelper.GetControlManager().OnInit();
            ManagerHelper.GetNetManager().OnInit();
            ManagerHelper.GetDBDataManager().OnInit();
            GameConfig.GetInstance().LoadConfig();
            ManagerHelper.GetSceneManager().ChangeScene(GameScene.Login);
        }
    }
}
