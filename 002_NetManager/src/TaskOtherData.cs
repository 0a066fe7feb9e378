/// <summary>
/// The player's counters the tasks check: friend fights, cleared normal and special copies,
/// endless and arena fights, sign-in days.
/// </summary>
public class TaskOtherData
{
    public int fBCount;
    public int comCopies;
    public int sCopies;
    public int endlessC;
    public int arenaC;
    public int signC;
}
