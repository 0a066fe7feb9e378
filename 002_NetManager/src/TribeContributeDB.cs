/*
 * Table row type with a single property, the integer Id key.
 */
using System;

public class TribeContributeDB
{
    public Int32 Id { get; set; }
}
