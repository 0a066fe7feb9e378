/// <summary>
/// A soldier group of the collection screen and whether its reward was taken.
/// </summary>
public class CollectSoldierGroupData
{
    public int GroupId;
    public bool IsGetReward;
}
