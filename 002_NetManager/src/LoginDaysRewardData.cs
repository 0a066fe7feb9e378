using System.Collections.Generic;

/// <summary>
/// Reply of connector.activityHandler.sendPlayerLoginReward: the seven rewards and the player's
/// state.
/// </summary>
public class LoginDaysRewardData
{
    public List<RewardInfo> rewardInfo;
    public PlayerReword playerReward;
}
