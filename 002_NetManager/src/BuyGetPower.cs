/// <summary>
/// The result of a power purchase.
/// </summary>
public class BuyGetPower
{
}
