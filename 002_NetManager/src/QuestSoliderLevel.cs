/*
 * Soldier-level quest read from a Param of the form evolve,level. CheckCondition rescans the
 * player's soldiers each time and never assigns CurProgress, so progress text built from it shows
 * zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class QuestSoliderLevel : Quest{
	
	//规定范围内的领取任务
	private int m_TargetParam;
	private int m_FristParam;
	
	public QuestSoliderLevel(){
		
	}
	
	public override void Init(TaskDB taskDB, int progress, int status){
		
		string param = taskDB.Param;
		int lastIndex = param.LastIndexOf(",");
		// For Param "3,40", the 3 is matched against soldier evolve and the 40 against soldier lv.
		// A Param without a comma throws.
		m_FristParam = int.Parse( param.Substring(0, lastIndex));
		
		m_TargetParam = int.Parse(param.Substring(lastIndex + 1, param.Length - lastIndex - 1));
		
		
		
		base.Init(taskDB, progress,status);
	}
	
	public override void Destroy(){
		
	}

	public override void OnFixQuestEvent(EventCustom ev){

	}

    public override void CheckCondition()
    {
        int level = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level;

        soliderDealWith(m_FristParam, m_TargetParam);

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
	/// Finished when any soldier with a matching evolve value has reached the level, else unfinished.
	/// </summary>
	private void soliderDealWith(int evolve,int level){
		
		// An empty soldier list leaves the quest UNFINISH. The scan stops at the first soldier
		// that matches.
		List<PlayerSoldier> soliderList = PlayerDataManager.GetInstance().GetPlayerSoldiers();
		
		for(int i =0; i < soliderList.Count ;++i){
			if(soliderList[i].evolve == evolve){
				if(soliderList[i].lv >= level){
					m_State =(int) TaskState.FINISH;
					return;
				}
			}
		}
		m_State = (int)TaskState.UNFINISH;
		
	}
}
