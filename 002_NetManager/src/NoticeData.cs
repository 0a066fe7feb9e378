/*
 * A plain data row that holds a notice id and its description text.
 */
using System;

public class NoticeData
{
    public Int32 Id { get; set; }
    public string Desc { get; set; }
}
