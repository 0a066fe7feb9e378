using System;

/// <summary>
/// Treasure fragment row; TrId is the treasure it belongs to and BaseId tells fragments of one
/// treasure apart.
/// </summary>
public class TreasureFragment
{
    public Int32 Id { get; set; }
    public Int32 BaseId { get; set; }
    public Int32 TrId { get; set; }
    public Int32 Star { get; set; }
    public Int32 Icon { get; set; }
    public string Name { get; set; }
}
