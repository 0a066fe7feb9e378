using System;

/// <summary>
/// A named game constant: the value of setting Id.
/// </summary>
public class Miscellaneous
{
    public Int32 Id { get; set; }
    public Int32 Value { get; set; }
}
