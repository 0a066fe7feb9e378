/// <summary>
/// The world boss: copy Id, BossId, Flag (1 while it can be fought) and Duration, the seconds left.
/// </summary>
public class NetBossInfo
{
    public int Id;
    public int BossId;
    public int Flag;
    public int Duration;
}
