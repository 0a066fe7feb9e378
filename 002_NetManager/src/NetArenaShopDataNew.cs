using System.Collections.Generic;

/// <summary>
/// Reply of connector.shopHandler.getArenaShopData: the goods, the price of this refresh (cost,
/// costType; -1 for free) and of the next, and the seconds to the next free refresh.
/// </summary>
public class NetArenaShopDataNew
{
    public List<NetArenaShopData> goods;
    public int cost;
    public int costType;
    public int nextCost;
    public int nextCostType;
    public int countdown;
}
