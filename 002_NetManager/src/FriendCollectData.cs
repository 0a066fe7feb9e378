/// <summary>
/// Reply of connector.friendHandler.friendBattle (a friend's fight record); the client reads nothing of it.
/// </summary>
public class FriendCollectData
{
}
