using System;

/// <summary>
/// One drop of a stage: GdsCount goods of type GdsType with id GoodsId.
/// </summary>
public class CopiesItem
{
    public Int32 Id { get; set; }
    public Int32 GoodsId { get; set; }
    public Int32 GdsType { get; set; }
    public Int32 GdsCount { get; set; }
}
