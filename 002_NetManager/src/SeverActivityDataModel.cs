using System.Collections.Generic;

/// <summary>
/// Reply of connector.taskHandler.getActTaskData: current activity tasks, finished ids and the
/// activities open.
/// </summary>
public class SeverActivityDataModel
{
    public List<TaskData> curMission;
    public List<int> finished;
    public List<int> openTask;
}
