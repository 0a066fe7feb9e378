/// <summary>
/// Ids of the opensystem table. Callers name some systems by number (8 to 12, 17, 22), so these
/// ids stay clear of those.
/// </summary>
public static class SystemOpenType
{
    public const int Team = 1;
    public const int Strengthen = 2;
    public const int Friend = 3;
    public const int Collection = 4;
    public const int Treasure = 5;
    public const int Task = 6;
    public const int Mail = 7;
    public const int Lottery = 13;
    public const int Roulette = 14;
    public const int Copies = 15;
    public const int Sign = 16;
    public const int MailBox = 18;
}
