/// <summary>
/// Runs the startup sequence. If LuaFramework.Util.CheckEnvironment fails, it returns before
/// registering anything. Otherwise it maps the "NetDispatchMessage" command to SocketCommand, adds
/// a LuaScriptMgr instance, and then registers each framework manager by type under a string key,
/// in the order listed. Lookups elsewhere must use these exact keys, including "ControllManager"
/// and "TimeManager", which differ from their type names.
/// </summary>
public class StartUpCommand : ControllerCommand
{
    public override void Execute(IMessage message)
    {
        if (!LuaFramework.Util.CheckEnvironment())
        {
            return;
        }
        AppFacade.Instance.RegisterCommand("NetDispatchMessage", typeof(SocketCommand));
        AppFacade.Instance.AddManager("LuaScriptMgr", new LuaScriptMgr());
        AppFacade.Instance.AddManager<LuaFramework.Manager.PanelManager>("PanelManager");
        AppFacade.Instance.AddManager<LuaFramework.Manager.ControlManager>("ControllManager");
        AppFacade.Instance.AddManager<LuaFramework.Manager.SceneManager>("SceneManager");
        AppFacade.Instance.AddManager<LuaFramework.Manager.DBDataManager>("DBDataManager");
        AppFacade.Instance.AddManager<LuaFramework.Manager.GameDataManager>("GameDataManager");
        AppFacade.Instance.AddManager<LuaFramework.Manager.LanguageManager>("LanguageManager");
        AppFacade.Instance.AddManager<LuaFramework.Manager.MusicManager>("MusicManager");
        AppFacade.Instance.AddManager<LuaFramework.Manager.TimerManager>("TimeManager");
        AppFacade.Instance.AddManager<LuaFramework.Manager.NetworkManager>("NetworkManager");
        AppFacade.Instance.AddManager<LuaFramework.Manager.ResourcesManager>("ResourcesManager");
        AppFacade.Instance.AddManager<LuaFramework.Manager.ThreadManager>("ThreadManager");
        AppFacade.Instance.AddManager<LuaFramework.Manager.GameManager>("GameManager");
    }
}
