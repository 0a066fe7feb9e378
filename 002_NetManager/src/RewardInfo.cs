/// <summary>
/// One reward: ItemType (2 diamonds, 3 gold, 5 soldier, 14 arena points, ...), ItemId and ItemNum.
/// </summary>
public class RewardInfo
{
    public int ItemType;
    public int ItemId;
    public int ItemNum;
}
