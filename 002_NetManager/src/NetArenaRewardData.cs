using System.Collections.Generic;

/// <summary>
/// Reply of connector.battleHandler.getReward: the items given.
/// </summary>
public class NetArenaRewardData
{
    public List<CommonItem> item;
}
