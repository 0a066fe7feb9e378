using System.Collections.Generic;

/// <summary>
/// Reply of the PVE fight entries (entryCopies, entryBoss, entryEndless): the battle, the copy
/// keyId, the power left, the helper's soldiers, the monster waves (ids) and, on a friend's stage,
/// the opponent.
/// </summary>
public class NetStageMonsterData
{
    public int battleId;
    public int keyId;
    public NetPower power;
    public List<NetFriendSoldier> friendSoldier;
    public PVPFightData opponent;
    public int skillUseNum;
    public List<List<int>> monster;
}
