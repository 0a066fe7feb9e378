/// <summary>
/// Reply of connector.entryHandler.entry: the server time, the account status (raised as
/// "Status") and the player's own values, which PlayerInfo copies.
/// </summary>
public class NetLoginData
{
    public long curTime;
    public int status;
    public string GUID;
    public int Id;
    public string Nick;
    public int Level;
    public int Type;
    public int CurExp;
    public int Gold;
    public int Diamond;
    public int Friend;
    public int CurPower;
    public int MaxPower;
    public int SpPower;
    public int MaxSp;
    public int SpPowerCount;
    public int ArenaCurrency;
    public int HeadId;
    public int DupNow;
    public int OpenTask;
    public int NeedTime;
    public int PlId;
    public int InNum;
    public int FHTime;
    public int MonthCard;
    public int VIP;
    public int ShopCountdown;
    public int PropSk1;
    public int PropSk2;
    public int PropSk3;
    public int PropSk4;
}
