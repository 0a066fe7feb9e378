using System.Collections.Generic;

/// <summary>
/// Soldier level, exp and price rules shared by the upgrade, evolve, sell and settle screens.
/// </summary>
public class SoldierCaculate
{
    /// <summary>
    /// What a compound would give: the gold it costs and the target soldier as it would become.
    /// </summary>
    public class CompoundResult
    {
        public int cost;
        public PlayerSoldier result;
    }

    /// <summary>
    /// Exp needed to finish level lv (the soldierupgrade row, as PlayerSoldier.maxExp reads it).
    /// </summary>
    public static int GetMaxExp(int lv)
    {
        return SQLiteDataManager.GetInstance().GetSoldierUpgradeData(lv).Exp;
    }

    /// <summary>
    /// Sell price of a soldier: the soldierprice row of its level, column of its star.
    /// </summary>
    public static int CaculatePrice(int lv, int star)
    {
        return ManagerHelper.GetDBDataManager().CaculateSoldierPrice(lv, star);
    }

    /// <summary>
    /// Takes the level and exp the server settled for the soldier and recomputes its stats.
    /// </summary>
    public static void AddPlayerSoldierExp(PlayerSoldier soldier, int lv, int exp)
    {
        soldier.lv = lv;
        soldier.curExp = exp;
        CalculateAtt(soldier);
    }

    /// <summary>
    /// The target eats the resources. A resource of the same soldier (same base data Id, or a gold
    /// soldier of the same star) first raises the evolve step by one, up to 4, and the level cap by
    /// 5. Then each resource gives its ProExp, and the target levels up while the exp covers the
    /// level, up to its cap, where leftover exp is lost. Each resource costs its sell price in gold.
    /// The target itself is left unchanged.
    /// </summary>
    public static CompoundResult CompoundSoldier(PlayerSoldier target, List<PlayerSoldier> resources)
    {
        CompoundResult compound = new CompoundResult();
        PlayerSoldier result = (PlayerSoldier)target.Clone();
        int exp = 0;
        for (int i = 0; i < resources.Count; i++)
        {
            PlayerSoldier res = resources[i];
            bool sameSoldier = res.GetBaseData().Id == target.GetBaseData().Id
                || (res.GetModelData().Type == (int)BaseType.Gold && res.star == target.star);
            if (sameSoldier && result.evolve < 4)
            {
                result.evolve++;
                result.maxLv += 5;
            }
            exp += res.GetBaseData().ProExp;
            compound.cost += CaculatePrice(res.lv, res.star);
        }

        result.curExp += exp;
        while (result.lv < result.maxLv && result.curExp >= GetMaxExp(result.lv))
        {
            result.curExp -= GetMaxExp(result.lv);
            result.lv++;
        }
        if (result.lv >= result.maxLv)
        {
            result.curExp = 0;
        }
        CalculateAtt(result);

        compound.result = result;
        return compound;
    }

    /// <summary>
    /// Model types 7 and 8 have no level stats, as in PlayerSoldier.Init.
    /// </summary>
    private static void CalculateAtt(PlayerSoldier soldier)
    {
        int type = soldier.GetModelData().Type;
        if (type != 7 && type != (int)BaseType.Gold)
        {
            soldier.CalculateAttAddition();
        }
    }
}
