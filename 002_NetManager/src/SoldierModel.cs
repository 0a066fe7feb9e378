/*
 * A plain data row for one soldier model, the record that SoldierBaseDB.GetModelData finds by
 * ModelId. It holds names and atlas, grade, type and sort, attack values, volume, three attack
 * ids, a skill id, a description and CopiesId.
 */
using System;

public class SoldierModel
{
    public Int32 Id { get; set; }
    public string Skl { get; set; }
    public string Name { get; set; }
    public string AtlasName { get; set; }
    public Int32 Grade { get; set; }
    public Int32 Type { get; set; }
    public Int32 Sort { get; set; }
    public Double AtkS { get; set; }
    public Double WS { get; set; }
    public Int32 AtkD { get; set; }
    public Int32 Volume { get; set; }
    public Int32 Attack1 { get; set; }
    public Int32 Attack2 { get; set; }
    public Int32 Attack3 { get; set; }
    public Int32 SkillId { get; set; }
    public string Desc { get; set; }
    public Int32 CopiesId { get; set; }
}
