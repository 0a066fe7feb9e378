using System;

/// <summary>
/// One step of a guide; Guide is the GuideDB id it belongs to.
/// </summary>
public class GuideTempDB
{
    public Int32 Id { get; set; }
    public Int32 Guide { get; set; }
}
