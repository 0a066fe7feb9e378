/// <summary>
/// A power shop goods.
/// </summary>
public class PowerShopBase
{
}
