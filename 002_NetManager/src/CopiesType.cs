/// <summary>
/// CopiesDB.CopiesType values.
/// </summary>
public static class CopiesType
{
    public const int NORMAL = 1;
    public const int GOLD = 2;
    public const int TRACK = 3;
}
