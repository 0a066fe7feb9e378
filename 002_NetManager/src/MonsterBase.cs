/*
 * Monster data row that adds a boss flag and a skill id to the SoldierBaseDB stats.
 */
using System;

public class MonsterBase : SoldierBaseDB
{
    public Int32 IsBoss { get; set; }
    public Int32 SkillId { get; set; }
}
