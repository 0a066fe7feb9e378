/// <summary>
/// A soldier of a friend's or helper's team; IsTeam packs team and slot as in NetPlayerSoldier.
/// </summary>
public class NetFriendSoldier
{
    public int KeyId;
    public int Id;
    public int MaxLv;
    public int Star;
    public int Level;
    public int IsTeam;
}
