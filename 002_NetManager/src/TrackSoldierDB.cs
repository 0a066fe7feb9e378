/*
 * Soldier data row that adds a name, a star count and a skill id to SoldierBaseDB.
 */
using System;

public class TrackSoldierDB : SoldierBaseDB
{
    public string Name { get; set; }
    public Int32 Star { get; set; }
    public Int32 SkillId { get; set; }
}
