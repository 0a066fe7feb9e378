/// <summary>
/// One goods of the arena shop from the server: the item it sells, its price and State (1 once
/// bought).
/// </summary>
public class NetArenaShopData
{
    public int Id;
    public int ItemType;
    public int ItemId;
    public int ItemNum;
    public int CostType;
    public int Cost;
    public int State;
}
