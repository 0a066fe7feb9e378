/// <summary>
/// Reply of connector.lotteryHandler.getLottery: draws made today of the soldier (Fr, Nor) and
/// equipment (EFr, ENor) pools, friendship and normal.
/// </summary>
public class NetLotteryData
{
    public int FrTime;
    public int NorTime;
    public int EFrTime;
    public int ENorTime;
}
