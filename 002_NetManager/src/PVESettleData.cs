/// <summary>
/// A settled battle (also the reply of connector.endlessHandler.checkoutEndless). IsWin is 1 for a
/// win; Fragment is the treasure fragment won (0 for none).
/// </summary>
public class PVESettleData
{
    public int BattleId;
    public int IsWin;
    public int Fragment;
    public int Star;
    public int Score;
    public int Rank;
    public int RankGold;
    public int RankWinNum;
    public int AddScore;
    public SettleData SettleData;
}
