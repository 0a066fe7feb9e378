/*
 * Treasure row holding only its Id, which TreasureFragment.TrId points to.
 */
using System;

public class TreasureDB
{
    public Int32 Id { get; set; }
}
