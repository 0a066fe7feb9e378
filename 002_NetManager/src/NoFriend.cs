/// <summary>
/// A fight against a player who is not a friend (chosen from the arena ranking): fought as an
/// arena fight.
/// </summary>
public class NoFriend : PVPFight
{
    public new const string Name = "NoFriend";

    public NoFriend()
    {
        InstanceName = Name;
    }
}
