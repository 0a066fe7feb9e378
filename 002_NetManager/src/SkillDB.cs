/*
 * Skill row that SkillData fetches through GetSkillInfo: id, name, description, icon.
 */
using System;

public class SkillDB
{
    public Int32 SkillID { get; set; }
    public string Name { get; set; }
    public string Desc { get; set; }
    public Int32 Icon { get; set; }
}
