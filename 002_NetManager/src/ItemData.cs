/// <summary>
/// A player item: Id is the instance, ItemId the item row; Star comes from the item table.
/// </summary>
public class ItemData
{
    public int Id;
    public int ItemId;
    public int Num;
    public int Star;
    public int Type;

    public ItemData()
    {
    }

    public ItemData(NetItemData data)
    {
        Id = data.Id;
        ItemId = data.ItemId;
        Num = data.Num;
        Type = data.Type;
        Star = ManagerHelper.GetDBDataManager().GetItemBase(data.ItemId).Star;
    }
}
