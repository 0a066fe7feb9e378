/*
 * A plain data row for one skill. It holds id, name, icon and description, type and level,
 * CopiesId, cost type and amount, range, harm, duration and cooldown, effect, sound, buff and
 * adornment fields, and has no logic of its own.
 */
using System;

public class PropSkill
{
    public Int32 Id { get; set; }
    public string Name { get; set; }
    public Int32 SkIcon { get; set; }
    public string SkDesc { get; set; }
    public Int32 Type { get; set; }
    public Int32 Level { get; set; }
    public Int32 CopiesId { get; set; }
    public Int32 CostType { get; set; }
    public Int32 CostNum { get; set; }
    public Int32 Range { get; set; }
    public Double Harm { get; set; }
    public Double Duration { get; set; }
    public Double CD { get; set; }
    public Int32 IsBreak { get; set; }
    public Int32 AtkEff { get; set; }
    public Int32 HitEff { get; set; }
    public Int32 HitNum { get; set; }
    public Int32 AtkSound { get; set; }
    public Int32 ImpactSound { get; set; }
    public Int32 HitSound { get; set; }
    public Int32 BuffId { get; set; }
    public Int32 SpecBuff { get; set; }
    public string Adornment { get; set; }
}
