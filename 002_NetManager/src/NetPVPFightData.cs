using System.Collections.Generic;

/// <summary>
/// Reply of connector.battleHandler.entryPVP and entryFriend.
/// </summary>
public class NetPVPFightData
{
    public int battleId;
    public RankBase enemyInfo;
    public List<TreasureIntData> treasure;
    public List<NetOtherSoldier> enemyS;
    public List<NetFriendSoldier> friendSoldier;
    public NetPower power;
}
