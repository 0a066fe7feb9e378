/// <summary>
/// A soldier of another player (an opponent's team).
/// </summary>
public class NetOtherSoldier
{
    public int KeyId;
    public int Id;
    public int MaxLv;
    public int Level;
    public int Evolve;
}
