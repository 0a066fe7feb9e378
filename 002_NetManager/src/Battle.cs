using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A battle mode (one subclass each, named by its Name). It keeps what the prepare screens chose
/// and sends the mode's entry request (SendRequest) and, when the fight ends, its settle request.
/// </summary>
public class Battle
{
    /// <summary>The scene (a GameScene name) to go back to after the fight.</summary>
    public string LastScene = GameScene.Lobby;
    public string InstanceName;
    /// <summary>Power one fight costs; CostType 0 takes CurPower, 1 SpPower, -1 nothing.</summary>
    public int Cost = 0;
    public int CostType = -1;
    /// <summary>The helping player, -1 for none.</summary>
    public int SupportPlayerID = -1;
    public List<int> PropSkills = new List<int>();
    public int LevelID;
    /// <summary>The friend (or arena opponent) fought or visited.</summary>
    public int FriendId = -1;

    /// <summary>Sets up a new fight on copy copiesId, with no helper and no items chosen yet.</summary>
    public virtual void Reset(int copiesId)
    {
        LevelID = copiesId;
        SupportPlayerID = -1;
        PropSkills = new List<int>();
    }

    public virtual void SendRequest()
    {
    }

    /// <summary>
    /// Keeps the outcome for the settle screen; each mode then sends its own settle request.
    /// battleId is the copy fought, otherPlayerId the opponent (-1 for none).
    /// </summary>
    public virtual void SendSettleRequest(int battleId, int otherPlayerId, bool isWin, List<int> useSkills, List<int> guideList)
    {
        Fight.FightData.GetInstance().m_isLeftWin = isWin;
    }

    /// <summary>The settlement of a copy (normal, special or gold): what the fight reported.</summary>
    protected void SendCopiesSettle(int battleId, bool isWin, List<int> useSkills, List<int> guideList)
    {
        Fight.FightData data = Fight.FightData.GetInstance();
        // Blood is what is left of the player's wall.
        int blood = 0;
        GameObject wall = Fight.RoleManager.Instance.CityWallL;
        if (wall != null)
        {
            blood = (int)wall.GetComponent<Fight.CityWall>().HP;
        }
        int time = (int)(Time.time - data.StartTime);
        NetManager.BattleSettleDataReq.SendRequestBattleSettle(battleId, isWin ? 1 : 0, blood, time, useSkills,
            guideList, SupportPlayerID, data.Score, data.SkillUseNum, data.Wave, data.Gold, data.Diamond);
    }
}
