/// <summary>
/// "type" of an SDK_BUY event; the fund buys with 2 and the month card with 3.
/// </summary>
public enum BLA_BUY_TYPE
{
    RECHARGE = 1,
}
