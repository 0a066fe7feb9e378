/*
 * Table row type whose only property is the integer Id key.
 */
using System;

public class TribeLogDB
{
    public Int32 Id { get; set; }
}
