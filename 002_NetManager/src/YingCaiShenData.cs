/*
 * Holds one integer ID property and has no other members.
 */
using System;

public class YingCaiShenData
{
    public Int32 ID { get; set; }
}
