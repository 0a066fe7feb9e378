using System;

/// <summary>
/// Lottery row. Open 0 hides it, SN orders the shown ones, Quantity is the number of cards a draw
/// gives and Time the draws allowed a day (-1: no limit).
/// </summary>
public class LotteryBaseDB
{
    public Int32 Id { get; set; }
    public string Name { get; set; }
    public Int32 Cost { get; set; }
    public Int32 CostType { get; set; }
    public Int32 Open { get; set; }
    public Int32 SN { get; set; }
    public Int32 Quantity { get; set; }
    public Int32 Time { get; set; }
}
