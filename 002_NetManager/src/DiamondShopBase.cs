/// <summary>
/// A diamond shop goods.
/// </summary>
public class DiamondShopBase
{
}
