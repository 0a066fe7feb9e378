using System.Collections.Generic;

/// <summary>
/// 结算数据, as the client keeps it.
/// </summary>
public class SettleData
{
    public BattleSettlePlayer Player;
    public List<CommonItem> Reward;
    public CommonItem SettleItem;
    public List<BattleSettleSoldier> Soldiers;
}
