/// <summary>
/// 竞技场商店物品, as CardShopData is for the card shop.
/// </summary>
public class ArenaShopData
{
    public int Id;
    public int ItemType;
    public int ItemId;
    public int ItemNum;
    public int CostType;
    public int CostNum;
    public int State;

    /// <summary>
    /// Copies a server shop row field by field into a new object; a null row throws at the first
    /// read.
    /// </summary>
    public static ArenaShopData Create(NetArenaShopData data)
    {
        ArenaShopData goods = new ArenaShopData();
        goods.Id = data.Id;
        goods.ItemType = data.ItemType;
        goods.ItemId = data.ItemId;
        goods.ItemNum = data.ItemNum;
        goods.CostType = data.CostType;
        // The wire field is Cost, stored here as CostNum.
        goods.CostNum = data.Cost;
        goods.State = data.State;
        return goods;
    }
}
