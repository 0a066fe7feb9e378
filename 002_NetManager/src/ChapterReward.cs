/*
 * Holds one chapter's reward row as plain properties with no logic, filled from outside.
 */
using System;

/// <summary>
/// The four rewards of chapter Id.
/// </summary>
public class ChapterReward
{
    public Int32 Id { get; set; }
    /// <summary>
    /// Type, id and count sharing a suffix describe one reward; the four suffixes give the four
    /// rewards.
    /// </summary>
    public Int32 ItemType1 { get; set; }
    public Int32 ItemId1 { get; set; }
    public Int32 ItemNum1 { get; set; }
    public Int32 ItemType2 { get; set; }
    public Int32 ItemId2 { get; set; }
    public Int32 ItemNum2 { get; set; }
    public Int32 ItemType3 { get; set; }
    public Int32 ItemId3 { get; set; }
    public Int32 ItemNum3 { get; set; }
    public Int32 ItemType4 { get; set; }
    public Int32 ItemId4 { get; set; }
    public Int32 ItemNum4 { get; set; }
}
