/// <summary>
/// TaskDB.Type of a main task (the same value as QuestType_ParserType.Main).
/// </summary>
public enum ETaskType
{
    TaskMain = 1,
}
