/*
 * A config row that holds only an integer Id.
 */
using System;

public class PVPRankRewardDB
{
    public Int32 Id { get; set; }
}
