/// <summary>
/// Names of local events, used as keys when creating EventCustom objects and registering listeners.
/// All but GET_EXP are static fields that can be reassigned at run time, which would change the key
/// every later reader sees; GET_EXP is a const. The string values need not match the field names,
/// as GuidePanel shows.
/// </summary>
class EventDefine
{ 
    public  static string FriendApplyClose = "FriendApplyClose";
    public static string Battle = "Battle";
    public static string BattleCurHp = "BattleCurHp";
    public static string BattleAddTime = "BattleAddTime";
    public static string PlayerInfo = "PlayerInfo";
    public static string SoldierInfo = "SoldierInfo";
    public static string TechnologyInfo = "TechnologyInfo";
    public static string OtherInfo = "OtherInfo";
    public static string Activity = "Activity";
    public static string GuidePanel = "event_create_panel";

    public static string REFRESH_MONEY = "refresh_money";
    public static string Drop_Item = "drop_item";

    public static string Refresh_News = "refresh_news";

    public const string GET_EXP = "GetExp";

    public static string SDK_BUY = "sdk_buy";
    public static string SDK_BUY_SUCCESS = "sdk_buy_success";
    public static string SDK_LOGIN = "sdk_login";
    public static string SDK_PAY = "sdk_pay";
    public static string SDK_INIT = "sdk_init";
};
