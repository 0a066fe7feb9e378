/// <summary>
/// Reply of connector.soldierHandler.getGroupReward: the group and the diamonds given.
/// </summary>
public class GroupAwardResult
{
    public int GroupId;
    public int Reward;
}
