/// <summary>
/// 好友申请
/// </summary>
public class FriendApply
{
    public int friendId;
    public int read;
    public int level;
    public string nick;
    public int headId;

    /// <summary>
    /// Copies the network row field by field; Friend(FriendApply) takes friendId as the applicant's
    /// playerId.
    /// </summary>
    public FriendApply(NetFriendApply data)
    {
        friendId = data.friendId;
        read = data.read;
        level = data.level;
        nick = data.nick;
        headId = data.headId;
    }
}
