/*
 * A plain data row with an id, a name, a level, a CopiesId and a warning type.
 */
using System;

public class SystemOpenDB
{
    public Int32 Id { get; set; }
    public string Name { get; set; }
    public Int32 Level { get; set; }
    public Int32 CopiesId { get; set; }
    public Int32 WarnType { get; set; }
}
