using System.Collections.Generic;

/// <summary>
/// The world boss screen's data.
/// </summary>
public class BossShowData
{
    public NetBossInfo bossInfo;
    public NetBossRank myBoss;
    public List<RankBase> rankList;
}
