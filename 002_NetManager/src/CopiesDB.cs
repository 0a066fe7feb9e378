using System;

/// <summary>
/// Stage row. CopiesType holds a CopiesType constant; DupChap is the chapter the stage sits in.
/// </summary>
public class CopiesDB
{
    public Int32 Id { get; set; }
    public string Name { get; set; }
    public Int32 CopiesType { get; set; }
    public Int32 DupChap { get; set; }
    public Int32 ArmsExp { get; set; }
}
