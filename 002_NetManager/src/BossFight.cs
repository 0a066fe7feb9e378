/*
 * Enters and settles the world boss. The constructor sets a cost of one SpPower per fight and the
 * boss scene as the return scene. SendRequest sends the chosen items and helper, and settling
 * reports FightData's score and skill-use count.
 */
using System.Collections.Generic;

/// <summary>The world boss: entryBoss, then checkoutBoss with the damage done. Costs SpPower.</summary>
public class BossFight : Battle
{
    public const string Name = "BossFight";

    public BossFight()
    {
        InstanceName = Name;
        LastScene = GameScene.BossFight;
        CostType = 1;
        Cost = 1;
    }

    public override void SendRequest()
    {
        NetManager.BossDataReq.SendRequestBossFight(PropSkills, SupportPlayerID);
    }

    public override void SendSettleRequest(int battleId, int otherPlayerId, bool isWin, List<int> useSkills, List<int> guideList)
    {
        // Runs first to store isWin for the settle screen.
        base.SendSettleRequest(battleId, otherPlayerId, isWin, useSkills, guideList);
        Fight.FightData data = Fight.FightData.GetInstance();
        NetManager.BossDataReq.SendRequestGetBossSettle(data.Score, useSkills, data.SkillUseNum);
    }
}
