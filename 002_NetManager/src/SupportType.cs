/// <summary>
/// 支援类型
/// </summary>
public enum SupportType
{
    /// <summary>
    /// Friend is 0, so an uninitialised SupportType reads as Friend.
    /// </summary>
    Friend,
    Mercenary,
}
