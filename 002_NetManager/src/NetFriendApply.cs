/// <summary>
/// One friend application of connector.friendHandler.sendApplyData; read is not 0 for a new one.
/// </summary>
public class NetFriendApply
{
    public int friendId;
    public int read;
    public int level;
    public string nick;
    public int headId;
}
