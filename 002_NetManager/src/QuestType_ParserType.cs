/// <summary>
/// 任务类型, compared with TaskDB.Type: 限时, 任务, 日常.
/// </summary>
public enum QuestType_ParserType
{
    Timer,
    Main,
    Daily,
}
