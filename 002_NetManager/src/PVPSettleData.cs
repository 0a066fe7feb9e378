/// <summary>
/// Reply of the arena, friend and boss settlements: IsWin, Score, Rank and the gold won (-1 for
/// none).
/// </summary>
public class PVPSettleData
{
    public int IsWin;
    public int Score;
    public int Rank;
    public int RankGold;
}
