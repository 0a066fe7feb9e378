/// <summary>
/// 功能编号
/// </summary>
public enum Feature
{
    /// <summary>
    /// Each value is fixed explicitly from 0 to 7, so reordering members keeps their numbers.
    /// </summary>
    Team = 0,
    UpGrade = 1,
    Friend = 2,
    Collect = 3,
    Treasure = 4,
    Mail = 5,
    Task = 6,
    Activity = 7,
}
