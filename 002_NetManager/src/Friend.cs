/// <summary>
/// 好友. canHelpRealy is worked out by PlayerDataManager from canHelp; isBattle is a client mark
/// (10 after a fight with this friend).
/// </summary>
public class Friend
{
    public int playerId;
    public string nick;
    public int level;
    public int headId;
    public int canHelp;
    public int canHelpRealy;
    public int battle;
    public int isBattle;
    public int dupNow;
    public int cheerT;

    public Friend()
    {
    }

    public Friend(NetFriendData data)
    {
        playerId = data.playerId;
        nick = data.nick;
        level = data.level;
        headId = data.headId;
        canHelp = data.canHelp;
        battle = data.battle;
        dupNow = data.dupNow;
        cheerT = data.cheerT;
    }

    /// <summary>The applicant as a friend; its id is the application's friendId.</summary>
    public Friend(FriendApply apply)
    {
        playerId = apply.friendId;
        nick = apply.nick;
        level = apply.level;
        headId = apply.headId;
    }
}
