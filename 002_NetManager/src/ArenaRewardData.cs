/// <summary>
/// An arena rank reward; Id is what a claim sends.
/// </summary>
public class ArenaRewardData
{
    public int Id;
}
