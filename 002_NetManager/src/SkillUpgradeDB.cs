using System;

/// <summary>
/// Skill upgrade row, keyed by the pair (setpos, lv).
/// </summary>
public class SkillUpgradeDB
{
    public Int32 lv { get; set; }
    public Int32 setpos { get; set; }
}
