/// <summary>
/// The world boss: copy Id, BossId, Flag (1 while it can be fought) and Duration, the server time
/// (seconds) at which the current period ends.
/// </summary>
public class NetBossInfo
{
    public int Id;
    public int BossId;
    public int Flag;
    public int Duration;
}
