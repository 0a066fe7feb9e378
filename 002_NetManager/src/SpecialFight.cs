using System.Collections.Generic;

/// <summary>A special (material) stage: entryCopies, then settlement. Costs CurPower.</summary>
public class SpecialFight : Battle
{
    public const string Name = "SpecialFight";

    public SpecialFight()
    {
        InstanceName = Name;
        LastScene = GameScene.SpecialLevel;
        CostType = 0;
        Cost = 1;
    }

    public override void SendRequest()
    {
        NetManager.BattleDataReq.SendRequestNormalFight(LevelID, PropSkills, SupportPlayerID);
    }

    public override void SendSettleRequest(int battleId, int otherPlayerId, bool isWin, List<int> useSkills, List<int> guideList)
    {
        base.SendSettleRequest(battleId, otherPlayerId, isWin, useSkills, guideList);
        SendCopiesSettle(battleId, isWin, useSkills, guideList);
    }
}
