/// <summary>
/// 结算类型
/// </summary>
public enum SettleType
{
    /// <summary>
    /// PVE
    /// </summary>
    Settle_PVE,
    /// <summary>
    /// PVP
    /// </summary>
    Settle_PVP,
    /// <summary>
    /// boss
    /// </summary>
    Settle_Boss,
    /// <summary>
    /// endless
    /// </summary>
    Settle_Endless,
}
