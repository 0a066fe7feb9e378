/*
 * Soldier quest configured by two numbers in Param. Whether it is met is decided entirely by
 * PlayerDataManager.GetTaskSoldier, called with those two numbers.
 */
using UnityEngine;
using System;

public class QuestSoliderIdLevel : Quest{
	
	//规定范围内的领取任务
	private bool m_hasSoldierAtLevel;
	private int m_FristParam;
	private int m_TargetParam;
	
	public QuestSoliderIdLevel(){
		
	}
	
	public override void Init(TaskDB taskDB, int progress, int status){
		
		string param = taskDB.Param;
		// Text before the last comma is the first number and text after it is the second, so
		// "101,20" gives 101 and 20. A Param without a comma throws.
		int lastIndex = param.LastIndexOf(",");
		m_FristParam = int.Parse( param.Substring(0, lastIndex));

		m_TargetParam = int.Parse(param.Substring(lastIndex + 1, param.Length - lastIndex - 1));
		
		

                base.Init(taskDB, progress, status);
	}
	
	public override void Destroy(){
		
	}
	
	public override void OnFixQuestEvent(EventCustom ev){

	}

    public override void CheckCondition()
    {
        int level = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level;

        // Recomputed on each check and kept in m_hasSoldierAtLevel. It does not change
        // CurProgress, which stays at its initial zero.
        m_hasSoldierAtLevel = PlayerDataManager.GetInstance().GetTaskSoldier(m_FristParam, m_TargetParam);

        if(m_hasSoldierAtLevel)
        {
            m_State = (int)TaskState.FINISH;
        }else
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
