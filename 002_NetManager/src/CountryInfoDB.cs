/*
 * A row that holds only an integer Id.
 */
using System;

public class CountryInfoDB
{
    public Int32 Id { get; set; }
}
