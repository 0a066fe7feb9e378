/// <summary>
/// One friend of connector.friendHandler.getFriendData. canHelp and cheerT are the times of the
/// last help and the last cheer; dupNow is the friend's current stage.
/// </summary>
public class NetFriendData
{
    public int playerId;
    public string nick;
    public int level;
    public int headId;
    public int canHelp;
    public int battle;
    public int dupNow;
    public int cheerT;
}
