/// <summary>
/// 宝物: treasure TrId with its three fragment slots (Fr1Id to Fr3Id, -1 when empty), the "new"
/// labels of the slots (1 new, 0 seen) and Num, the bonus of a complete set.
/// </summary>
public class TreasureIntData
{
    public int TrId;
    public int Fr1Id;
    public int Fr2Id;
    public int Fr3Id;
    public int Label1;
    public int Label2;
    public int Label3;
    public double Num;
}
