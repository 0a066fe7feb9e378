/*
 * A stage fight: it sets its return scene and cost, sends the entry with the stage, prop skills
 * and helper, and settles by running Battle's shared step before the copies settlement.
 */
using System.Collections.Generic;

/// <summary>A main-line stage: entryCopies, then settlement. Costs CurPower.</summary>
public class NormalFight : Battle
{
    public const string Name = "NormalFight";

    public NormalFight()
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
        // otherPlayerId reaches only the base call. The copies settlement takes the battle id, win
        // flag, skills and guide list.
        SendCopiesSettle(battleId, isWin, useSkills, guideList);
    }
}
