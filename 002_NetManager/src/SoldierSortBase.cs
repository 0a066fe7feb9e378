/// <summary>
/// 兵种排序方式
/// </summary>
public enum SoldierSortBase
{
    /// <summary>
    /// Star is 0 and is the default sort key; the other values follow declaration order.
    /// </summary>
    Star,
    Level,
    Food,
    ID,
    Special,
}
/// <summary>
/// 排列方式
/// </summary>
public enum SortMode
{
    Ascending,
    Descending,
}
