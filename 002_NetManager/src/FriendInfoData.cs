using System.Collections.Generic;

/// <summary>
/// 好友信息: the player whose room is open, with its two teams as soldiers.
/// </summary>
public class FriendInfoData
{
    public int level;
    public int levelType;
    public string playerName;
    public int headId;
    public int friendId;
    public int mainArm;
    public int serverTime;
    public List<PlayerSoldier> teamA;
    public List<PlayerSoldier> teamB;
}
