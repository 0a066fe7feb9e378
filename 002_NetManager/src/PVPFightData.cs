using System.Collections.Generic;

/// <summary>
/// The opponent of a PVP fight: who it is, its treasures and its soldiers.
/// </summary>
public class PVPFightData
{
    public RankBase enemyInfo;
    public List<TreasureIntData> treasure;
    public List<NetOtherSoldier> enemyS;
}
