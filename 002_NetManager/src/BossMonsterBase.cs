/*
 * Holds one boss monster's data row. It has the stats it inherits from SoldierBaseDB plus display,
 * attack, volume, skill and growth fields, all plain settable properties with no logic.
 */
using System;

public class BossMonsterBase : SoldierBaseDB
{
    public string Name { get; set; }
    public string Skl {  get; set; }
    public Int32 Sort { get; set; }
    public Double AtkS { get; set; }
    public Double WS { get; set; }
    public Int32 AtkD { get; set; }
    public Int32 Volume { get; set; }
    public Int32 Attack1 { get; set; }
    public Int32 Attack2 { get; set; }
    public Int32 Attack3 { get; set; }
    public Int32 SkillId { get; set; }
    public Double AtkGrowth { get; set; }
    public Double GrowthInterval { get; set; }
}
