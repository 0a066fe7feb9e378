/// <summary>
/// 任务状态, the values of Quest.State: 0 unfinished, 1 finished, 2 reward taken.
/// </summary>
public enum QuestType_ConditionState
{
    UNFINISH = 0,
    FINISH = 1,
    HAS_GOT = 2,
}
