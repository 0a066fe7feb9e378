/// <summary>
/// A soldier cell of the collection screen: its soldier row, the selection frame (0 none, 1 first,
/// 2 middle, 3 last, 4 single of a group) and the depth it is drawn at.
/// </summary>
public class CollectSoldierData
{
    public SoldierBase SoldierData;
    public int IsSelected;
    public int Depth;
}
