using System;

/// <summary>
/// One reward of recharge offer RecId.
/// </summary>
public class ReChargeRewardDB
{
    public Int32 RecId { get; set; }
    public Int32 ItemType { get; set; }
    public Int32 ItemId { get; set; }
    public Int32 ItemNum { get; set; }
}
