/// <summary>
/// Reports a change of player data. Each call feeds the matching counter of DataCollectionSystem
/// (once the task data has been loaded), checks the quests again where the change can finish one,
/// and dispatches the change under its group with "EventName" set to the given name, for the
/// lobby, the recharge icon and the Lua panels.
/// </summary>
public static class DataChangeSystem
{
    public static void RegisterDay(string eventName)
    {
        if (DataCollectionSystem.GetInstance().TaskOtherData != null)
        {
            DataCollectionSystem.GetInstance().AddRegisterDay();
        }
        TaskDataManager.GetInstance().LevelCheck();
        Dispatch(EventDefine.OtherInfo, eventName);
    }

    public static void SetFriendFight(string eventName)
    {
        if (DataCollectionSystem.GetInstance().TaskOtherData != null)
        {
            DataCollectionSystem.GetInstance().AddFriendFight();
        }
        TaskDataManager.GetInstance().LevelCheck();
        Dispatch(EventDefine.OtherInfo, eventName);
    }

    /// <summary>
    /// Help-friend quests count on the server; the quests are checked with what they hold.
    /// </summary>
    public static void SetHelpFriend(string eventName)
    {
        TaskDataManager.GetInstance().LevelCheck();
        Dispatch(EventDefine.OtherInfo, eventName);
    }

    /// <summary>
    /// The callers have already checked the quests after the level change.
    /// </summary>
    public static void SetPlayerInfo(string eventName)
    {
        Dispatch(EventDefine.PlayerInfo, eventName);
    }

    public static void SetTechnologInfo(string eventName)
    {
        TaskDataManager.GetInstance().LevelCheck();
        Dispatch(EventDefine.TechnologyInfo, eventName);
    }

    public static void SoliderIDLevel(string eventName)
    {
        TaskDataManager.GetInstance().LevelCheck();
        Dispatch(EventDefine.SoldierInfo, eventName);
    }

    public static void SetSendActivity(string eventName)
    {
        Dispatch(EventDefine.Activity, eventName);
    }

    private static void Dispatch(string group, string eventName)
    {
        EventCustom ev = new EventCustom(group);
        ev.SetString("EventName", eventName);
        EventDispatcher.GetInstance().DispatchEvent(ev);
    }
}
