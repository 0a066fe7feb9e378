using System;

/// <summary>
/// First/discount recharge offer; Multiple is the bonus multiple shown beside the prices.
/// </summary>
public class ReChargeDB
{
    public Int32 Id { get; set; }
    public Int32 Type { get; set; }
    public Int32 OrigPrice { get; set; }
    public Int32 CurrPrice { get; set; }
    public Int32 Multiple { get; set; }
}
