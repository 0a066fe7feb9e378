using System.Collections.Generic;

/// <summary>
/// The player's own arena standing (myArena of connector.battleHandler.getArenaData). State -1
/// hides the season panel; 1 shows the season Reward.
/// </summary>
public class NetArenaRank
{
    public int Rank;
    public int Score;
    public int Grade;
    public int State;
    public int WinTime;
    public List<RewardInfo> Reward;
}
