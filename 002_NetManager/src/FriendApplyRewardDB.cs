using System;

/// <summary>
/// A gift a friend request brings.
/// </summary>
public class FriendApplyRewardDB
{
    public Int32 ItemType { get; set; }
    public Int32 ItemId { get; set; }
    public Int32 Icon { get; set; }
    public Int32 Num { get; set; }
    public Int32 ItemNum { get; set; }
}
