/// <summary>
/// The values are implicit (0, 1, 2), so inserting a member renumbers the ones after it.
/// </summary>
public enum DisType
{
    /// <summary>
    /// 异常掉线
    /// </summary>
    Exception,
    /// <summary>
    /// 正常掉线
    /// </summary>
    Disconnect,
    /// <summary>
    /// 被踢下线
    /// </summary>
    KickDisconnect,
}
