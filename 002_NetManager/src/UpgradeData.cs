/// <summary>
/// The result of a technology upgrade.
/// </summary>
public class UpgradeData
{
}
