using System;

/// <summary>
/// An open activity event shown on the left of the activity screen; IsShowNew true shows the
/// "new" mark.
/// </summary>
public class ActivityEventData
{
    public Int32 MGroup { get; set; }
    public Int32 ShowId { get; set; }
    public Int32 Icon { get; set; }
    public Int32 WordIcon { get; set; }
    public bool IsShowNew { get; set; }
}
