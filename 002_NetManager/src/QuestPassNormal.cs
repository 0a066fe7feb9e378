/*
 * Normal-stage quest tracking comCopies, which DataCollectionSystem either increments or sets
 * directly through its id overload.
 */
using UnityEngine;

public class QuestPassNormal : Quest{
	
	public QuestPassNormal(){
		
	}
	
	public override void Init(TaskDB taskDB, int progress, int status){
		
        base.Init(taskDB, progress,status);

        m_CurProgress = DataCollectionSystem.GetInstance().TaskOtherData.comCopies;
	}
	
	public override void Destroy(){
		
	}
	
	public override void OnFixQuestEvent(EventCustom ev){
		
	}

    /// <summary>
    /// comCopies is re-read before comparing, so a value set by AddPassNormalFight(int) can move
    /// the quest straight to FINISH or back to UNFINISH.
    /// </summary>
    public override void CheckCondition()
    {
        int level = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level;
        m_CurProgress = DataCollectionSystem.GetInstance().TaskOtherData.comCopies;
        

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
