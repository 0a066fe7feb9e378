using System;

/// <summary>
/// Track battle row, keyed by the battle id.
/// </summary>
public class TrackDB
{
    public Int32 Id { get; set; }
}
