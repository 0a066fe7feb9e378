/*
 * Level quest configured by a "kind,target" Param. Kind 1 needs the player level to reach target.
 * Kinds 2 and 3 also need the player Type to be at least 2 or 3.
 */
using UnityEngine;
using System;

public class QuestPlayerLevel : Quest {


	//规定范围内的领取任务
	private int m_FristParam;
	private int m_TargetParam;

	public override void Init(TaskDB taskDB, int progress, int status){

		//任务参数
		string param = taskDB.Param;
		// Splits at the last comma, so "2,30" gives kind 2 and target 30. A Param without a comma
		// makes Substring throw.
		int lastIndex = param.LastIndexOf(",");
		m_FristParam = int.Parse(param.Substring(0,lastIndex));

		m_TargetParam = int.Parse(param.Substring(lastIndex+1,param.Length - lastIndex-1));

		base.Init(taskDB, progress,status);

	}

	public override void Destroy(){

	}

	public override void OnFixQuestEvent(EventCustom ev){

	
	}

    public override void CheckCondition()
    {
        int level = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level;
        int type = ManagerHelper.GetGameDataManager().GetPlayerInfo().Type;

        // Level is compared directly with the target, so with target 30 a level-30 player finishes
        // and a level-29 player does not.
        if (m_FristParam == 1)
        {
            if (level >= m_TargetParam)
            {
                m_State = (int)TaskState.FINISH;
            }
            else if (level < m_TargetParam)
            {
                m_State = (int)TaskState.UNFINISH;
            }
        }
        else if (m_FristParam == 2)
        {
            // When Type is too low, State is not touched and keeps its previous value, which may
            // be the -1 from Init. Any kind other than 1 to 3 likewise leaves State unchanged.
            if (type >= 2)
            {
                if (level >= m_TargetParam)
                {
                    m_State = (int)TaskState.FINISH;
                }
                else
                {
                    m_State = (int)TaskState.UNFINISH;
                }

            }
        }
        else if (m_FristParam == 3)
        {
            if (type >= 3)
            {
                if (level >= m_TargetParam)
                {
                    m_State = (int)TaskState.FINISH;
                }
                else
                {
                    m_State = (int)TaskState.UNFINISH;
                }

            }
        }
        //战队等级不足时不会出现。
        if (level < m_OpenLevel )
        {
            m_State = -1;
        }

        if (m_State == (int)TaskState.FINISH || m_State == (int)TaskState.UNFINISH)
        {
            TaskDataManager.GetInstance().UpdateTask(m_QuestId);
        }
    }

}
