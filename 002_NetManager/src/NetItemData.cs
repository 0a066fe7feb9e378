/// <summary>
/// One player item of connector.itemHandler.sendPlayerItem: the instance Id, the item row ItemId,
/// its Type and Num.
/// </summary>
public class NetItemData
{
    public int Id;
    public int ItemId;
    public int Type;
    public int Num;
}
