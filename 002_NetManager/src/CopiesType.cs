/// <summary>
/// CopiesDB.CopiesType values; callers also compare it with the literals 2 and 3.
/// </summary>
public static class CopiesType
{
    public const int NORMAL = 1;
    public const int GOLD = 2;
    public const int TRACK = 3;
}
