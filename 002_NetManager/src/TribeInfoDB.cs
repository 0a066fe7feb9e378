/*
 * Table row type that carries nothing but its integer Id key.
 */
using System;

public class TribeInfoDB
{
    public Int32 Id { get; set; }
}
