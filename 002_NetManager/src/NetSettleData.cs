using System.Collections.Generic;

/// <summary>
/// What a battle settlement gives: the player's new state, the rewards, the drawn item and the team
/// soldiers' new levels.
/// </summary>
public class NetSettleData
{
    public NetSettlePlayer Player;
    public List<CommonItem> Reward;
    public CommonItem SettleItem;
    public List<NetSettleSoldier> Soldiers;
}
