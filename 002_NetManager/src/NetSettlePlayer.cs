/// <summary>
/// The player after a settled battle: class Type, Level, Exp and MaxPower.
/// </summary>
public class NetSettlePlayer
{
    public int Type;
    public int Level;
    public int Exp;
    public int MaxPower;
}
