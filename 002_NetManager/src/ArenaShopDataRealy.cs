using System.Collections.Generic;

/// <summary>
/// The arena shop as the client keeps it.
/// </summary>
public class ArenaShopDataRealy
{
    public List<ArenaShopData> goods;
    public int cost;
    public int costType;
    public int nextCost;
    public int nextCostType;
    public int countdown;
}
