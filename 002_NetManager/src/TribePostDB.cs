/*
 * Holds a single integer Id property and has no other members.
 */
using System;

public class TribePostDB
{
    public Int32 Id { get; set; }
}
