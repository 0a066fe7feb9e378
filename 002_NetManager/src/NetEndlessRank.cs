/// <summary>
/// The player's own endless standing: best Score and Count, the fights left.
/// </summary>
public class NetEndlessRank
{
    public int Score;
    public int Count;
}
