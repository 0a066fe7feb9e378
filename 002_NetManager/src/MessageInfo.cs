using System;

/// <summary>
/// A tip text; Type 1 are the loading tips.
/// </summary>
public class MessageInfo
{
    public Int32 Id { get; set; }
    public Int32 Type { get; set; }
    public string Message { get; set; }
}
