/*
 * Technology quest with a Param of the form "type,level". Type 1 compares the player's UpSpLv with
 * level, and type 2 compares UpMaxLv. The result is then gated by the open level like the other
 * quests.
 */
using UnityEngine;
using System;

public class QuestTechnologyInfo : Quest {


    //规定范围内的领取任务
    private int m_TargetParam;
    private int m_FristParam;

    public QuestTechnologyInfo()
    {

    }

    public override void Init(TaskDB taskDB, int progress, int status)
    {

        string param = taskDB.Param;
        // With Param "2,15", type is 2 and the target is 15, so the quest finishes once UpMaxLv is
        // 15 or more.
        int lastIndex = param.LastIndexOf(",");
        m_FristParam = int.Parse(param.Substring(0, lastIndex));

        m_TargetParam = int.Parse(param.Substring(lastIndex + 1, param.Length - lastIndex - 1));



        base.Init(taskDB, progress, status);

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

        technologyDealWith(m_FristParam, m_TargetParam);

        if (level < m_OpenLevel)
        {
            m_State = -1;
        }
        if (m_State == (int)TaskState.FINISH || m_State == (int)TaskState.UNFINISH)
        {
            TaskDataManager.GetInstance().UpdateTask(m_QuestId);
        }
    }

    /// <summary>
    /// Any type other than 1 or 2 leaves State as it was. Such a quest keeps the status it was
    /// built with unless the level gate sets -1.
    /// </summary>
    private void technologyDealWith(int type, int level)
    {
        if(type == 1)
        {
            int uplevel = ManagerHelper.GetGameDataManager().GetPlayerInfo().UpSpLv ;

            if (uplevel >= level)
            {
                m_State = (int)TaskState.FINISH;
            }
            else
            {
                m_State = (int)TaskState.UNFINISH;
            }
        }
        else if(type ==2)
        {
            int uplvlimit = ManagerHelper.GetGameDataManager().GetPlayerInfo().UpMaxLv ;

            if (uplvlimit >= level)
            {
                m_State = (int)TaskState.FINISH;
            }
            else
            {
                m_State = (int)TaskState.UNFINISH;
            }
        }
       

    }

}
