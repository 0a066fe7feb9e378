/// <summary>
/// Reply of connector.soldierHandler.getMaxLevelReward: the soldier Id and the diamonds given.
/// </summary>
public class SoldierAwardResult
{
    public int Id;
    public int Reward;
}
