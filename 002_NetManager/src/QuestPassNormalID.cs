/*
 * Quest on clearing one stage a number of times. The stage id comes from the TaskDB Param, and its
 * clear count comes from DataCollectionSystem's per-stage lists.
 */
using System;

public class QuestPassNormalID : Quest
{
    private int m_stage;
    public QuestPassNormalID()
    {
    }

    public override void Init(TaskDB taskDB, int progress, int status)
    {
        base.Init(taskDB, progress,status);

        // Param is parsed as a double and truncated, so "12" and "12.0" both give stage 12. A
        // non-numeric Param throws FormatException.
        m_stage = (int)Double.Parse(m_TaskData.Param);
        m_CurProgress = progress;

        // Ids above 1000 read the special stage list and the rest read the normal one, so 1005
        // uses PassSpecialCount and 1000 uses PassNormalCount. Either call adds a zero entry for
        // an unseen stage.
        if (m_stage > 1000)
        {
            m_CurProgress = DataCollectionSystem.GetInstance().PassSpecialCount(m_stage);
        }
        else
        {
            m_CurProgress = DataCollectionSystem.GetInstance().PassNormalCount(m_stage);
        }
  
    }

    public override void Destroy()
    {
    }

    public override void OnFixQuestEvent(EventCustom ev)
    {
    }

    public override void CheckCondition()
    {
        int level = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level;

        if (m_stage > 1000)
        {
            m_CurProgress = DataCollectionSystem.GetInstance().PassSpecialCount(m_stage);
        }
        else
        {
            m_CurProgress = DataCollectionSystem.GetInstance().PassNormalCount(m_stage);
        }


        if (m_CurProgress >= m_Progress)
        {
            m_State = (int)TaskState.FINISH;

        }
        else
        {
            m_State = (int)TaskState.UNFINISH;
        }

        

        if (level < m_OpenLevel)
        {
            m_State = -1;
        }

        if (m_State == (int)TaskState.FINISH || m_State == (int)TaskState.UNFINISH)
        {
            TaskDataManager.GetInstance().UpdateTask(m_QuestId);
        }
    }
}
