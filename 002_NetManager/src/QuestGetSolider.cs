/*
 * Soldier-collection quest. Its CheckCondition does not recompute progress, so State keeps the
 * status passed to Init, except that it becomes -1 below the open level.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestGetSolider : Quest{

	private int m_TargetParam;
	public QuestGetSolider(){

	}

	public override void Init(TaskDB taskDB, int progress, int status){
		
		base.Init(taskDB, progress,status);

	}

	public override void Destroy(){
        
	}

	public override void OnFixQuestEvent(EventCustom ev){

	}

    public override void CheckCondition()
    {
        int level = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level;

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
	/// Counts soldiers whose star equals star. With soldiers of star 3, 3 and 5 and star 3, a count
	/// of 2 gives CurProgress 2 and FINISH, while a count of 3 gives UNFINISH.
	/// </summary>
	private void soliderDealWith(int star,int count){
		//find soldier count with match star size.
		List<PlayerSoldier> soliderList = PlayerDataManager.GetInstance().GetPlayerSoldiers();
		int currentNum = 0;
		for(int i = 0; i < soliderList.Count; ++i){
			if(soliderList[i].star == star){
				currentNum++;
			}
		}

		m_CurProgress = currentNum;//目前进度

		if(currentNum >= count){
			m_State =(int) TaskState.FINISH;
		}else{
			m_State =(int) TaskState.UNFINISH;
		}
	}
}
