using System;

/// <summary>
/// Task row, shared by the normal, timed and activity tasks. Type tells the kind
/// (QuestType_ParserType), ConType the condition (QuestType) and Param its arguments. Progress and
/// state are filled in by the activity screens, not by the table.
/// </summary>
public class TaskDB
{
    public Int32 Id { get; set; }
    public Int32 Type { get; set; }
    public Int32 Level { get; set; }
    public Int32 ShowId { get; set; }
    public Int32 MGroup { get; set; }
    public Int32 ConType { get; set; }
    public Int32 Count { get; set; }
    public Int32 Progress { get; set; }
    public Int32 state { get; set; }
    public Int32 IconShow { get; set; }
    public Int32 LinkUI { get; set; }
    public Int64 EndTime { get; set; }
    public string Name { get; set; }
    public string ParentName { get; set; }
    public string ParentDesc { get; set; }
    public string Desc { get; set; }
    public string SmallIcon { get; set; }
    public string Param { get; set; }
    public string Icon { get; set; }
    public Int32 ItemT1 { get; set; }
    public Int32 ItemId1 { get; set; }
    public Int32 ItemNum1 { get; set; }
    public Int32 ItemT2 { get; set; }
    public Int32 ItemId2 { get; set; }
    public Int32 ItemNum2 { get; set; }
    public Int32 ItemT3 { get; set; }
    public Int32 ItemId3 { get; set; }
    public Int32 ItemNum3 { get; set; }
    public Int32 ItemT4 { get; set; }
    public Int32 ItemId4 { get; set; }
    public Int32 ItemNum4 { get; set; }
}
