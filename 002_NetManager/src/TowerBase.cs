using System;

/// <summary>
/// A tower of a battle: base stats plus its place and, for a food tower, the food it gives.
/// </summary>
public class TowerBase : SoldierBaseDB
{
    public Int32 PosX { get; set; }
    public Int32 PosY { get; set; }
    public Int32 Food { get; set; }
}
