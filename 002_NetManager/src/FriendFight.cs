/*
 * A friend-fight battle mode that SetBattle creates under Name. It returns to the Friend scene,
 * and it sends its entry and settle requests through FriendDataReq.
 */
using System.Collections.Generic;

/// <summary>A fight against friend FriendId: entryFriend, then fightOver. Costs nothing.</summary>
public class FriendFight : Battle
{
    public const string Name = "FriendFight";

    public FriendFight()
    {
        InstanceName = Name;
        LastScene = GameScene.Friend;
    }

    public override void SendRequest()
    {
        NetManager.FriendDataReq.SendRequestFriendFight(FriendId, PropSkills, SupportPlayerID);
    }

    public override void SendSettleRequest(int battleId, int otherPlayerId, bool isWin, List<int> useSkills, List<int> guideList)
    {
        base.SendSettleRequest(battleId, otherPlayerId, isWin, useSkills, guideList);
        // Runs after the base Battle settlement and sends the win flag as 1 or 0.
        NetManager.FriendDataReq.SendRequestSettleFight(otherPlayerId, isWin ? 1 : 0, useSkills);
    }
}
