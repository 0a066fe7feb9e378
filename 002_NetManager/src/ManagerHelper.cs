/*
 * Static shortcuts that fetch a manager from the AppFacade singleton by its ManagerName key, typed
 * as that manager's class.
 */
using LuaFramework;
using LuaFramework.Manager;

/// <summary>
/// Shortcuts to the managers StartUpCommand registered with the facade.
/// </summary>
public static class ManagerHelper
{
    /// <summary>
    /// Nothing is cached here. Every call goes through AppFacade.Instance.GetManager again and
    /// returns what the facade holds at that moment.
    /// </summary>
    public static GameDataManager GetGameDataManager()
    {
        return AppFacade.Instance.GetManager<GameDataManager>(ManagerName.GameData);
    }

    public static NetworkManager GetNetManager()
    {
        return AppFacade.Instance.GetManager<NetworkManager>(ManagerName.Network);
    }

    public static SceneManager GetSceneManager()
    {
        return AppFacade.Instance.GetManager<SceneManager>(ManagerName.Scene);
    }

    public static DBDataManager GetDBDataManager()
    {
        return AppFacade.Instance.GetManager<DBDataManager>(ManagerName.DBData);
    }

    public static ControlManager GetControlManager()
    {
        return AppFacade.Instance.GetManager<ControlManager>(ManagerName.Control);
    }

    public static ResourcesManager GetResManager()
    {
        return AppFacade.Instance.GetManager<ResourcesManager>(ManagerName.Resource);
    }
}
