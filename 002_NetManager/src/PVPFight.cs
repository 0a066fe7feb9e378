using System.Collections.Generic;

/// <summary>
/// An arena fight against the player last learned (the picked opponent or the revenge's, friend or
/// not): entryPVP, then checkoutArena against the entry's enemy. Costs SpPower.
/// </summary>
public class PVPFight : Battle
{
    public const string Name = "PVPFight";

    public PVPFight()
    {
        InstanceName = Name;
        LastScene = GameScene.Arena;
        CostType = 1;
        Cost = 1;
    }

    public override void SendRequest()
    {
        NetManager.PVPDataReq.SendRequestPVPFight(PropSkills, SupportPlayerID, PlayerDataManager.GetInstance().GetFriendInfoData().friendId);
    }

    public override void SendSettleRequest(int battleId, int otherPlayerId, bool isWin, List<int> useSkills, List<int> guideList)
    {
        base.SendSettleRequest(battleId, otherPlayerId, isWin, useSkills, guideList);
        NetManager.PVPDataReq.SendRequestPVPFightSettle(otherPlayerId, isWin ? 1 : 0, useSkills);
    }
}
