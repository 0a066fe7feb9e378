/// <summary>
/// 任务状态（0：执行中，1：已完成，2：待领奖）
/// </summary>
public enum QuestState
{
    /// <summary>
    /// 执行中
    /// </summary>
    Running = 0,
    /// <summary>
    /// 已完成
    /// </summary>
    Finish = 1,
    /// <summary>
    /// 待领取
    /// </summary>
    WaitGet = 2,
}
