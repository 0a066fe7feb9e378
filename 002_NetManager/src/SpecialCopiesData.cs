/// <summary>
/// A special copy: entries used today (hasEnt) and entries bought (buyCount).
/// </summary>
public class SpecialCopiesData
{
    public int copiesId;
    public int hasEnt;
    public int buyCount;
}
