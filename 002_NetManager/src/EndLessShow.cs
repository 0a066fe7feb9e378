using System.Collections.Generic;

/// <summary>
/// The endless screen's data.
/// </summary>
public class EndLessShow
{
    public int curTime;
    public List<RankBase> friend;
    public NetEndlessRank myEndless;
}
