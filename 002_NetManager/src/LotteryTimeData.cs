/// <summary>
/// Draws made today per lottery pool.
/// </summary>
public class LotteryTimeData
{
    public int SoldierFriendTime;
    public int SoldierNormalTime;
    public int EquipFriendTime;
    public int EquipNormalTime;
}
