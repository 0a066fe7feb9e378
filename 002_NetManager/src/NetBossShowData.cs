using System.Collections.Generic;

/// <summary>
/// Reply of connector.battleHandler.getBossData.
/// </summary>
public class NetBossShowData
{
    public NetBossInfo bossInfo;
    public NetBossRank myBoss;
    public List<RankBase> rankList;
}
