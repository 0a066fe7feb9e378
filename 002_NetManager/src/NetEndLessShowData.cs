using System.Collections.Generic;

/// <summary>
/// Reply of connector.battleHandler.getEndlessData.
/// </summary>
public class NetEndLessShowData
{
    public int curTime;
    public List<RankBase> friend;
    public NetEndlessRank myEndless;
}
