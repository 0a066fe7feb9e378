/// <summary>
/// An item a reply hands out: Type is the item type (3 gold, 5 soldier, 7 material, ...), KeyId
/// the row of that type, Num the amount and BackId the id the server gave the new instance (-1
/// for none).
/// </summary>
public class CommonItem
{
    public int Type;
    public int KeyId;
    public int Num;
    public int BackId;
}
