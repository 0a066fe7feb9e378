/// <summary>
/// 7-day login state: getR is 1 when today's reward is new; day is the index of today's reward
/// (0 for the first day).
/// </summary>
public class PlayerReword
{
    public int getR;
    public int day;
}
