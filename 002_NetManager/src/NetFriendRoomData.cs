using System.Collections.Generic;

/// <summary>
/// Reply of connector.friendHandler.entryFriendRoom: the player and the soldiers of both teams.
/// </summary>
public class NetFriendRoomData
{
    public List<NetFriendSoldier> teamList;
    public int level;
    public int levelType;
    public string playerName;
    public int headId;
    public int friendId;
    public int mainArm;
    public int serverTime;
}
