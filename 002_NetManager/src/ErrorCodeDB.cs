/*
 * A plain data row that pairs an integer code with its message text.
 */
using System;

public class ErrorCodeDB
{
    public Int32 Code { get; set; }
    public string Message { get; set; }
}
