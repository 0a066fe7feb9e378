using System.Collections.Generic;

/// <summary>
/// The arena ranks as the client keeps them.
/// </summary>
public class PVPPlayerData
{
    public int curTime;
    public List<RankBase> friend;
    public NetArenaRank myArena;
    public List<RankBase> rankList;
}
