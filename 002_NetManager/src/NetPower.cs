/// <summary>
/// The power left after entering a fight: type 0 is CurPower, 1 SpPower.
/// </summary>
public class NetPower
{
    public int type;
    public int num;
}
