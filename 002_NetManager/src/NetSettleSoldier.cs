/// <summary>
/// A team soldier after a settled battle: its Level and Exp.
/// </summary>
public class NetSettleSoldier
{
    public int Id;
    public int Level;
    public int Exp;
}
