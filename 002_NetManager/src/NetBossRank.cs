/// <summary>
/// The player's own boss standing: Rank, Harm done and Count, the fights left.
/// </summary>
public class NetBossRank
{
    public int Rank;
    public int Harm;
    public int Count;
}
