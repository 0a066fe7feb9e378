/*
 * Sets up the endless battle mode and sends its entry and settle requests.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The endless mode: entryEndless, then checkoutEndless with score, time and waves. Costs SpPower.</summary>
public class EndLessFight : Battle
{
    public const string Name = "EndLessFight";

    public EndLessFight()
    {
        InstanceName = Name;
        LastScene = GameScene.EndLess;
        CostType = 1;
        Cost = 1;
    }

    public override void SendRequest()
    {
        NetManager.EndLessDataReq.SendRequestEndLessFight(PropSkills, SupportPlayerID);
    }

    public override void SendSettleRequest(int battleId, int otherPlayerId, bool isWin, List<int> useSkills, List<int> guideList)
    {
        base.SendSettleRequest(battleId, otherPlayerId, isWin, useSkills, guideList);
        Fight.FightData data = Fight.FightData.GetInstance();
        // The base settle runs first, then the endless settle. Play time is whole seconds since
        // FightData.Init set StartTime, truncated by the cast: 95.7 s is sent as 95.
        NetManager.EndLessDataReq.SendRequestEndLessSettle(data.Score, useSkills, (int)(Time.time - data.StartTime), data.Wave);
    }
}
