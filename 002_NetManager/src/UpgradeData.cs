/// <summary>
/// The result of a technology upgrade: the player's gold after it.
/// </summary>
public class UpgradeData
{
    public int Gold;
}
