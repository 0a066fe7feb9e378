/// <summary>
/// Reply of connector.shopHandler.getMonthCardData: days of month card left.
/// </summary>
public class MonthCardData
{
    public int days;
}
