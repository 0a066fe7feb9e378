using System.Collections.Generic;

/// <summary>
/// Reply of connector.taskHandler.getTaskData: current tasks, finished task ids, the player's
/// counters and the clear counts of the normal and special copies.
/// </summary>
public class SeverTaskDataModel
{
    public List<TaskData> curMission;
    public List<int> finished;
    public TaskOtherData playerDatum;
    public List<stageData> copiesInfo;
    public List<stageData> sCopiesInfo;
}
