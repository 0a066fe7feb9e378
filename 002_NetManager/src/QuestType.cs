/// <summary>
/// 任务条件类型, compared with TaskDB.ConType.
/// </summary>
public enum QuestType
{
    /// <summary>
    /// The condition kinds take the implicit values 0 to 13 in declaration order, so reordering or
    /// inserting members changes the stored numbers.
    /// </summary>
    PLAYER_LEVEL,
    SOLDIER_LEVEL,
    GET_SOLDIER,
    HELP_FRIEND,
    FRIEND_FIGHT,
    PASS_NORMAL,
    PASS_SPECIAL,
    ENDLESS_FIGHT,
    ARENA_FIGHT,
    TECHNOLOGY,
    REGISTER_DAY,
    PASS_NORMAL_SPECIAL,
    PASS_NORMAL_SPECIAL_ID,
    SOLDIER_LEVEL_ID,
}
