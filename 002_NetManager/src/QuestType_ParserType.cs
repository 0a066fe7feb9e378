/// <summary>
/// Kind of a task row (TaskDB.Type).
/// </summary>
public enum QuestType_ParserType
{
    Timer,
    Main,
    Daily
}
