using System.Collections.Generic;

/// <summary>A resource (gold) stage: entryCopies, then settlement with the gold and diamonds won.</summary>
public class GoldFight : Battle
{
    public const string Name = "GoldFight";

    public GoldFight()
    {
        InstanceName = Name;
        LastScene = GameScene.Instance;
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
