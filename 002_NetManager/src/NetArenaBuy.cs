using System.Collections.Generic;

/// <summary>
/// Reply of connector.shopHandler.buyArenaGoods: the items bought and the arena points left.
/// </summary>
public class NetArenaBuy
{
    public List<CommonItem> item;
    public int arenaCurrency;
}
