using System.Collections.Generic;

/// <summary>
/// Reply of connector.battleHandler.getArenaData: server time, friends' ranks (group), own
/// standing, world ranks, the arena cost and the shop countdown.
/// </summary>
public class NetPVPPlayerData
{
    public int curTime;
    public List<RankBase> group;
    public NetArenaRank myArena;
    public List<RankBase> rankList;
    public ArenaCostType cost;
    public int countdown;
}
