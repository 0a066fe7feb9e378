/// <summary>
/// Reply of connector.battleHandler.getGoldCopiesData.
/// </summary>
public class NetGoldCopiesData
{
    public int BattleCount;
    public int GoldRecord;
    public int DiamondRecord;
}
