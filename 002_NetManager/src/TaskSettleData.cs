using System.Collections.Generic;

/// <summary>
/// Reply of a task reward claim: the items given and the task.
/// </summary>
public class TaskSettleData
{
    public List<CommonItem> item;
    public int missionId;
}
