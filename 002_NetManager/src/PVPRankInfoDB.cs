using System;

/// <summary>
/// Arena rank tier; a score from MinScore to MaxScore (both inclusive) is in this tier.
/// </summary>
public class PVPRankInfoDB
{
    public Int32 Id { get; set; }
    public Int32 Grade { get; set; }
    public Int32 Icon { get; set; }
    public string Name { get; set; }
    public Int32 MinScore { get; set; }
    public Int32 MaxScore { get; set; }
}
