using System;

/// <summary>
/// Guide row. Finish 2 means the guide counts as done once the player is past stage FinishPar,
/// Finish 3 once the player owns soldier FinishPar.
/// </summary>
public class GuideDB
{
    public Int32 Id { get; set; }
    public Int32 Finish { get; set; }
    public Int32 FinishPar { get; set; }
}
