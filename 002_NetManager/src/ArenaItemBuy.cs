using System.Collections.Generic;

/// <summary>
/// 竞技场购买: the last arena shop purchase.
/// </summary>
public class ArenaItemBuy
{
    public List<CommonItem> item;
    public int arenaCurrency;

    public ArenaItemBuy(NetArenaBuy data)
    {
        item = data.item;
        arenaCurrency = data.arenaCurrency;
    }
}
