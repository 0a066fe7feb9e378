/*
 * Holds the activity state shared by the screen classes in one lazily created instance. InitData
 * loads the open events from SQLiteDataManager in ShowId order and marks events whose group has a
 * finished mission. DetailedActivityInfo clears a group's mark, and ComPleteDeal then builds that
 * group's task list, taking states from the finished ids and the current missions. ComPlete
 * records a claimed task on the client by adding it to the finished ids and removing it from the
 * current missions.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskActivityDataManager
{
    private static TaskActivityDataManager instance = null;
    public  List<ActivityEventData> m_acpData       = new List<ActivityEventData>();
    public  List<TaskDB> m_activityData             = new List<TaskDB>();
    /// <summary>
    /// False until the first DetailedActivityInfo call; the screen's close sets it back.
    /// </summary>
    public  bool isNotFrist = false;
    /// <summary>
    /// Id of the last task passed to ComPlete, or -1 before any; the screen's reward handler
    /// matches entries against it.
    /// </summary>
    public  int activityCompleteId = -1;

    public ModuleDataList<int> FinishedTemp       = new ModuleDataList<int>();
    public ModuleDataList<TaskData> CurMissionTemp     = new ModuleDataList<TaskData>();


    public static TaskActivityDataManager GetInstance()
    {
        if (instance == null)
        {
            instance = new TaskActivityDataManager();
        }
        return instance;
    }

    //初始化接取状态
    public void InitData()
    {
        //先判断该活动是否开启，开启后插入组内数据
        m_acpData = SQLiteDataManager.GetInstance().GetETypeList(PlayerDataManager.GetInstance().OpenActivityData.Value);
        // Sorts by ascending ShowId, so an event with ShowId 3 comes before one with 7.
        m_acpData.Sort((ActivityEventData x, ActivityEventData y) => { return x.ShowId - y.ShowId; });

          
        CurMissionTemp     = PlayerDataManager.GetInstance().CurMissionData;
   
        for (int i = 0; i < m_acpData.Count; i++)
        {
            m_acpData[i].IsShowNew = false;
            // An event is marked when any current mission in its group has status 1. True shows
            // the mark. Each event does one database lookup per current mission.
            for (int j = 0; j < CurMissionTemp.Value.Count; j++)
            {
                TaskDB task = SQLiteDataManager.GetInstance().GetActivityTaskDB(CurMissionTemp.Value[j].id);
                int groupId = task.MGroup;
                if (m_acpData[i].MGroup == groupId && CurMissionTemp.Value[j].status == (int)QuestType_ConditionState.FINISH)
                {
                    m_acpData[i].IsShowNew = true;
                    break;
                }
            }
        }
        // Called only after every mark is set, so the lobby reads the final values.
        LobbyController.instince.UpdateActivityState();
    }

    //Group数据插入
    public void DetailedActivityInfo(int groupId)
    {
        for (int i = 0; i < m_acpData.Count; i++)
        {
            if (m_acpData[i].MGroup == groupId)
            {
                //第一次进去不判断是否需要删除小红点
                if (groupId == 305 && isNotFrist == false)
                {
                    continue;
                }
                else
                {
                    m_acpData[i].IsShowNew = false;
                }
            }
        }
        // Set after the loop, so any first call, even one for another group, ends the exception
        // for 305.
        isNotFrist = true;
        ComPleteDeal(groupId);
    }

    //插入Group里边一一数据
    /*
        首先查看已完成数据id,有记录，其状态改为2，否则根据当前记录查找
        该活动是否已经完成，有则更改状态，同样添加进度
    */
    public void ComPleteDeal(int groupId)
    {
        FinishedTemp= PlayerDataManager.GetInstance().FinishedData;

        // Replaces m_activityData with the group's tasks, which the loops below then give states.
        m_activityData = SQLiteDataManager.GetInstance().GetActivityInfo(groupId);
        for (int i = 0; i < m_activityData.Count; i++)
        {
            for (int j = 0; j < FinishedTemp.Value.Count; j++)
            {
                if (FinishedTemp.Value[j] == m_activityData[i].Id)
                {
                    m_activityData[i].state = (int)QuestType_ConditionState.HAS_GOT;
                    break;
                }
            }
            // Runs after the finished check, so a current mission with the same id overrides state
            // 2 and also sets the progress.
            for (int j = 0; j < CurMissionTemp.Value.Count; j++)
            {
                if (CurMissionTemp.Value[j].id == m_activityData[i].Id)
                {
                    m_activityData[i].state = CurMissionTemp.Value[j].status;
                    m_activityData[i].Progress = CurMissionTemp.Value[j].progress;
                    break;
                }
            }
        }
    }
    //处理完成活动
    /* 储存完成id */
    public void ComPlete(int  activityId)
    {
        /* 客户端自己更改数据，静态化完成数据，修该当前任务状态 */
        TaskDB taskdb = SQLiteDataManager.GetInstance().GetActivityTaskDB(activityId);
        activityCompleteId = activityId;
        PlayerDataManager.GetInstance().FinishedData.Value.Add(activityId);

        ModuleDataList<TaskData> taskDatali = PlayerDataManager.GetInstance().CurMissionData;
        for (int i = 0; i < taskDatali.Value.Count; i++)
        {
            if (taskDatali.Value[i].id == activityId)
            {
                // Breaking right after Remove keeps the index loop valid; only the first mission
                // with this id is removed.
                taskDatali.Value.Remove(taskDatali.Value[i]);
                break;
            }
        }
    }
}
