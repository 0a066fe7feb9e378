/// <summary>
/// The state a quest condition check gives: 1 finished, 0 unfinished.
/// </summary>
public enum TaskState
{
    FINISH = 1,
    UNFINISH = 0,
}
