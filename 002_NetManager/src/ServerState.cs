/// <summary>
/// 服务器状态
/// </summary>
public enum ServerState
{
    /// <summary>
    /// 流畅
    /// </summary>
    Smooth,
    /// <summary>
    /// 火爆
    /// </summary>
    Hot,
    /// <summary>
    /// 维护
    /// </summary>
    Maintain,
}
