using System;

/// <summary>
/// Growth fund reward: ItemNum diamonds once the player reaches Level of type PType.
/// </summary>
public class FundReward
{
    public Int32 Level { get; set; }
    public Int32 PType { get; set; }
    public Int32 ItemNum { get; set; }
}
