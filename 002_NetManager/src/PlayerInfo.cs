/*
 * Holds the player's account and resource state, copied field by field from the login reply in the
 * constructor. CalculateTeamAddition walks both team lists and asks PlayerDataManager for the
 * soldier behind each id. Each soldier it finds gets its family bonus recomputed. It therefore
 * only has effect once the team lists are assigned and the soldiers are loaded into
 * PlayerDataManager.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家信息. Built at login; the technology levels and the teams are set later from their own
/// replies.
/// </summary>
public class PlayerInfo
{
    public string GUID;
    public int Id;
    public string Nick;
    public int Level;
    public int Type;
    public int CurExp;
    public int Gold;
    public int Diamond;
    public int Friend;
    public int CurPower;
    public int MaxPower;
    public int SpPower;
    public int MaxSp;
    public int SpPowerCount;
    public int ArenaCurrency;
    public int HeadId;
    public int DupNow;
    public int OpenTask;
    public int NeedTime;
    public int PlId;
    public int InNum;
    public int FHTime;
    public int MonthCard;
    public int VIP;
    public int ShopCountdown;
    public int PropSk1;
    public int PropSk2;
    public int PropSk3;
    public int PropSk4;

    /// <summary>
    /// The constructor does not set these upgrade levels, so they read 0 until they are assigned
    /// elsewhere.
    /// </summary>
    public int UpAtkLv;
    public int UpCdLv;
    public int UpCityLv;
    public int UpMaxLv;
    public int UpPlLv;
    public int UpPoLv;
    public int UpSkLv;
    public int UpSpLv;

    /// <summary>
    /// Both lists stay null until they are assigned; CalculateTeamAddition skips a null list
    /// instead of failing.
    /// </summary>
    public List<int> ATeamList;
    public List<int> BTeamList;

    public PlayerInfo(NetLoginData data)
    {
        GUID = data.GUID;
        Id = data.Id;
        Nick = data.Nick;
        Level = data.Level;
        Type = data.Type;
        CurExp = data.CurExp;
        Gold = data.Gold;
        Diamond = data.Diamond;
        Friend = data.Friend;
        CurPower = data.CurPower;
        MaxPower = data.MaxPower;
        SpPower = data.SpPower;
        MaxSp = data.MaxSp;
        SpPowerCount = data.SpPowerCount;
        ArenaCurrency = data.ArenaCurrency;
        HeadId = data.HeadId;
        DupNow = data.DupNow;
        OpenTask = data.OpenTask;
        NeedTime = data.NeedTime;
        PlId = data.PlId;
        InNum = data.InNum;
        FHTime = data.FHTime;
        MonthCard = data.MonthCard;
        VIP = data.VIP;
        ShopCountdown = data.ShopCountdown;
        PropSk1 = data.PropSk1;
        PropSk2 = data.PropSk2;
        PropSk3 = data.PropSk3;
        PropSk4 = data.PropSk4;
    }

    /// <summary>
    /// Recounts the family (combo) bonuses of every soldier in team A and team B from the current
    /// team lists. Empty slots (-1) and ids with no soldier are skipped.
    /// </summary>
    public void CalculateTeamAddition()
    {
        // Team A is handled before team B, and each list is checked on its own, so a missing B
        // list does not stop A from being recalculated.
        CalculateTeamAddition(ATeamList);
        CalculateTeamAddition(BTeamList);
    }

    void CalculateTeamAddition(List<int> teamList)
    {
        if (teamList == null)
        {
            return;
        }
        for (int i = 0; i < teamList.Count; i++)
        {
            // Each slot id is resolved through PlayerDataManager; when the lookup gives no
            // soldier, the null check below skips that slot.
            PlayerSoldier soldier = PlayerDataManager.GetInstance().FindSoldier(teamList[i]);
            if (soldier != null)
            {
                soldier.CalculateFamilyAddition();
            }
        }
    }
}
