using LuaFramework;
using LuaFramework.Manager;
using UnityEngine;

/// <summary>
/// The managers StartUpCommand would add, without Lua: resources, the config tables (loaded as
/// DBDataManager.OnInit does), game data holding the given player, and a control manager whose
/// Lua calls go nowhere.
/// </summary>
static class TestManagers
{
    public static PlayerInfo Start(NetLoginData login)
    {
        new GameObject("GameManager");
        AppFacade.Instance.AddManager(ManagerName.Lua, null);
        AppFacade.Instance.AddManager<ResourcesManager>(ManagerName.Resource);
        AppFacade.Instance.AddManager<ControlManager>(ManagerName.Control);
        AppFacade.Instance.AddManager<DBDataManager>(ManagerName.DBData).OnInit();
        PlayerInfo player = new PlayerInfo(login);
        player.ATeamList = new System.Collections.Generic.List<int>();
        player.BTeamList = new System.Collections.Generic.List<int>();
        AppFacade.Instance.AddManager<GameDataManager>(ManagerName.GameData).SetPlayerInfo(player);
        PlayerDataManager.ResetInstance();
        PlayerDataManager.GetInstance().SetPlayerSoldiers(ManagerHelper.GetGameDataManager().GetPlayerSoldierList());
        return player;
    }
}
