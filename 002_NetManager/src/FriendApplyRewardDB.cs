using System;

/// <summary>
/// A tier of the invitation rewards: reached once the player has invited Num players, it gives
/// ItemNum of the item (ItemType, ItemId); Icon picks the diamond picture.
/// </summary>
public class FriendApplyRewardDB
{
    public Int32 ItemType { get; set; }
    public Int32 ItemId { get; set; }
    public Int32 Icon { get; set; }
    public Int32 Num { get; set; }
    public Int32 ItemNum { get; set; }
}
