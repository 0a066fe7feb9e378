/// <summary>
/// Static helpers that build an EventCustom and send it through the EventDispatcher singleton.
/// OnRespone stamps an int ErrCode, which net reply handlers read; passing an event that already
/// carries ErrCode makes SetInt throw. Most battle helpers share the Battle name and put a sub-kind
/// in the string EventName, such as Wave, MonsterDead or RoleEnter, with one typed value beside it,
/// so Battle listeners must branch on GetString("EventName"). Gold and diamond both use GoldFight
/// and differ only by key; current HP, added time and ShowValue go out under BattleCurHp,
/// BattleAddTime and OtherInfo. SendRefreshNews sends a bare Refresh_News event.
/// </summary>
public class EventHelper
{
    public static void OnRespone(EventCustom ev, int errcode)
    {
        if (ev != null)
        {
            ev.SetInt("ErrCode", errcode);
            EventDispatcher.GetInstance().DispatchEvent(ev);
        } 
    }


    public static void OnRespone(string eventName, int errcode)
    {
        EventCustom ev = new EventCustom(eventName);
        if (ev != null)
        {
            ev.SetInt("ErrCode", errcode);
            EventDispatcher.GetInstance().DispatchEvent(ev);
        }
    }

    //战斗波数刷新发送
    public  static void SendEventWaveRefresh(int wave)
    {
        EventCustom ev = new EventCustom(EventDefine.Battle);
        if (ev != null)
        {
            ev.SetString("EventName", "Wave");
            ev.SetInt("Wave", wave);
            EventDispatcher.GetInstance().DispatchEvent(ev);
        }
    }
    //战斗积分
    public static void SendEventIntegralRefresh(int integral)
    {
        EventCustom ev = new EventCustom(EventDefine.Battle);
        if (ev != null)
        {
            ev.SetString("EventName", "Integral");
            ev.SetInt("Integral", integral);
            EventDispatcher.GetInstance().DispatchEvent(ev);
        }
    }
    //刷新金条
    public static void SendEventGoldFightGoldRefresh(int gold)
    {
        EventCustom ev = new EventCustom(EventDefine.Battle);
        if (ev != null)
        {
            ev.SetString("EventName", "GoldFight");
            ev.SetInt("Gold", gold);
            EventDispatcher.GetInstance().DispatchEvent(ev);
        }
    }

    //刷新钻石
    public static void SendEventGoldFightDiamondRefresh(int diamond)
    {
        EventCustom ev = new EventCustom(EventDefine.Battle);
        if (ev != null)
        {
            ev.SetString("EventName", "GoldFight");
            ev.SetInt("Diamond", diamond);
            EventDispatcher.GetInstance().DispatchEvent(ev);
        }
    }
    //刷新血量
    public static void SendEventGoldFightCurHpRefresh(int CurHp)
    {
        EventCustom ev = new EventCustom(EventDefine.BattleCurHp);
        if (ev != null)
        {
            ev.SetString("EventName", "GoldFight");
            ev.SetInt("CurHp", CurHp);
            EventDispatcher.GetInstance().DispatchEvent(ev);
        }
    }

    //怪物死亡发送
    public static void SendEventMonsterDead(bool isBoss)
    {
        EventCustom ev = new EventCustom(EventDefine.Battle);
        if (ev != null)
        {
            ev.SetString("EventName", "MonsterDead");
            ev.SetBool("IsBoss", isBoss);
            EventDispatcher.GetInstance().DispatchEvent(ev);
        }
    }

    //人物进场发送
    public static void SendEventRoleEnter(int roleId)
    {
        EventCustom ev = new EventCustom(EventDefine.Battle);
        if (ev != null)
        {
            ev.SetString("EventName", "RoleEnter");
            ev.SetInt("RoleId", roleId);
            EventDispatcher.GetInstance().DispatchEvent(ev);
        }
    }

    public static void SendEvenGoldFightShowEnter(int ShowValue)
    {
        EventCustom ev = new EventCustom(EventDefine.OtherInfo);
        if (ev != null)
        {
            ev.SetString("EventName", "GoldFight");
            ev.SetInt("ShowValue", ShowValue);
            EventDispatcher.GetInstance().DispatchEvent(ev);
        }
    }
    //增加时间
    public static void SendEventGoldFightAddTime(int addTime)
    {
        EventCustom ev = new EventCustom(EventDefine.BattleAddTime);
        if (ev != null)
        {
            ev.SetString("EventName", "GoldFight");
            ev.SetInt("addTime", addTime);
            EventDispatcher.GetInstance().DispatchEvent(ev);
        }
    }

    public static void SendRefreshNews()
    {
        EventCustom ev = new EventCustom(EventDefine.Refresh_News);
        if (ev != null)
        { 
            EventDispatcher.GetInstance().DispatchEvent(ev);
        }
    }

};
