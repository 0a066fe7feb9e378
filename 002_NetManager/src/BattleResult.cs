using System.Collections.Generic;

/// <summary>
/// 战斗结果, what the settle screens show. Create also brings the player up to the settled state,
/// after keeping the player's class, level and exp bar from before (PlayerOld*).
/// </summary>
public class BattleResult
{
    public BattleType Type;
    public int IsWin;
    public int BattleId;
    public int Score;
    public int RankGold;
    public int DeStar;
    public int BattleStar;
    public int TreasureID;
    public int PlayerOldType;
    public int PlayerOldLevel;
    public float PlayerOldExpPercent;
    public BattleSettlePlayer SettlePlayer;
    public List<CommonItem> Reward = new List<CommonItem>();
    public CommonItem Item;
    public List<BattleSettleSoldier> Soldiers = new List<BattleSettleSoldier>();

    /// <summary>
    /// A stage, endless, boss or arena settlement. The player takes the settled class, level and
    /// exp, the rewards and the drawn item; a win also takes the soldiers' levels, the treasure
    /// fragment and, on a normal copy, the stars (which only go up).
    /// </summary>
    public static BattleResult Create(SettleType type, PVESettleData data)
    {
        BattleResult result = Create(type, data.IsWin, data.Score, data.RankGold);
        result.BattleId = data.BattleId;
        result.DeStar = data.Star;
        result.BattleStar = data.Star;
        result.TreasureID = data.Fragment;

        if (data.SettleData != null)
        {
            result.SettlePlayer = data.SettleData.Player;
            result.Item = data.SettleData.SettleItem;
            if (data.SettleData.Reward != null)
            {
                result.Reward = data.SettleData.Reward;
            }
            if (data.SettleData.Soldiers != null)
            {
                result.Soldiers = data.SettleData.Soldiers;
            }
        }

        PlayerDataManager pdm = PlayerDataManager.GetInstance();
        if (result.SettlePlayer != null)
        {
            pdm.AddPlayerExp(result.SettlePlayer.Type, result.SettlePlayer.Level, result.SettlePlayer.Exp);
        }
        for (int i = 0; i < result.Reward.Count; i++)
        {
            PublicTools.AddCommonItem(result.Reward[i]);
        }
        if (result.Item != null)
        {
            PublicTools.AddCommonItem(result.Item);
        }

        if (result.IsWin == 1)
        {
            for (int i = 0; i < result.Soldiers.Count; i++)
            {
                PlayerSoldier soldier = pdm.FindSoldier(result.Soldiers[i].Id);
                if (soldier != null)
                {
                    SoldierCaculate.AddPlayerSoldierExp(soldier, result.Soldiers[i].Level, result.Soldiers[i].Exp);
                }
            }
            if (result.TreasureID > 0)
            {
                pdm.AddTreasureFragment(result.TreasureID);
            }
            if (type == SettleType.Settle_PVE && result.DeStar > 0)
            {
                CopiesDB copies = SQLiteDataManager.GetInstance().GetCopiesDBData(result.BattleId);
                if (copies != null && copies.CopiesType == CopiesType.NORMAL)
                {
                    pdm.SetNormalCopiesData(result.BattleId, result.DeStar);
                }
            }
        }
        return result;
    }

    /// <summary>An arena, friend or boss settlement; the callers add RankGold themselves.</summary>
    public static BattleResult Create(SettleType type, PVPSettleData data)
    {
        return Create(type, data.IsWin, data.Score, data.RankGold);
    }

    static BattleResult Create(SettleType type, int isWin, int score, int rankGold)
    {
        BattleResult result = new BattleResult();
        switch (type)
        {
            case SettleType.Settle_PVE:
                result.Type = BattleType.Battle;
                break;
            case SettleType.Settle_PVP:
                result.Type = BattleType.Arena;
                break;
            case SettleType.Settle_Boss:
                result.Type = BattleType.Boss;
                break;
            case SettleType.Settle_Endless:
                result.Type = BattleType.Acient;
                break;
        }
        result.IsWin = isWin;
        result.Score = score;
        result.RankGold = rankGold;

        PlayerInfo info = ManagerHelper.GetGameDataManager().GetPlayerInfo();
        result.PlayerOldType = info.Type;
        result.PlayerOldLevel = info.Level;
        result.PlayerOldExpPercent = PlayerDataManager.GetInstance().GetPlayerExpPercent();
        return result;
    }
}
