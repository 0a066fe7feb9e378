using System.Collections.Generic;

/// <summary>
/// Reply of connector.lotteryHandler.lottery: the pool drawn, the items won and the currencies
/// left.
/// </summary>
public class NetLotteryResult
{
    public int LotteryId;
    public List<CommonItem> Items;
    public int Gold;
    public int Friend;
    public int Diamond;
}
