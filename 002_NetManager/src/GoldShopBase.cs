/// <summary>
/// A gold shop goods.
/// </summary>
public class GoldShopBase
{
}
