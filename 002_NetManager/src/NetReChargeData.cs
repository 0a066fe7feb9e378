/// <summary>
/// The recharge offer: its ReChargeDB row RecId, State (1 while open) and EndTime.
/// </summary>
public class NetReChargeData
{
    public int State;
    public int RecId;
    public long EndTime;
}
