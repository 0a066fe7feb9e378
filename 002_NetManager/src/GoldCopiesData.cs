/// <summary>
/// 资源副本: fights made and the best gold and diamonds won.
/// </summary>
public class GoldCopiesData
{
    public int BattleCount;
    public int GoldRecord;
    public int DiamondRecord;
}
