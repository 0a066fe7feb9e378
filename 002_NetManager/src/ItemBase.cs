/*
 * A plain data row for one item: id, name, star rating, type, price, icon, description and a
 * UseSoldiers string.
 */
using System;

public class ItemBase
{
    public Int32 Id { get; set; }
    public string Name { get; set; }
    public Int32 Star { get; set; }
    public Int32 Type { get; set; }
    public Int32 Price { get; set; }
    public Int32 Icon { get; set; }
    public string Desc { get; set; }
    public string UseSoldiers { get; set; }
}
