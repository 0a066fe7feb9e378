/// <summary>
/// Reply of connector.battleHandler.settlement. BattleType is a BattleType value; RankInfo is the
/// arena or friend fight's rank change.
/// </summary>
public class NetBattleSettleData
{
    public int BattleType;
    public int IsWin;
    public int Fragment;
    public int Star;
    public int Score;
    public int Rank;
    public int RankGold;
    public int RankWinNum;
    public int AddScore;
    public NetSettleData SettleData;
    public NetPVPSettlement RankInfo;
}
