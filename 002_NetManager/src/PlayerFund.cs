/// <summary>
/// A fund reward taken: its pType and level.
/// </summary>
public class PlayerFund
{
    public int pType;
    public int level;
}
