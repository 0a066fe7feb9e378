using System.Collections.Generic;

/// <summary>
/// Reply of connector.battleHandler.getArenaOpponent: the opponents offered.
/// </summary>
public class NetArenaMatchData
{
    public List<RankBase> opponent;
}
