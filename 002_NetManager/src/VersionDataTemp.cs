/// <summary>
/// Client marks of the friend applications: fApplyIsNotOpen shows the heart, fApplyVersionTemp is
/// 1 once the applications were looked at.
/// </summary>
public class VersionDataTemp
{
    public int fApplyVersionTemp;
    public bool fApplyIsNotOpen;
}
