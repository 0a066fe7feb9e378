/*
 * Friend-fight quest whose progress is the fBCount counter that
 * DataCollectionSystem.AddFriendFight raises.
 */
using UnityEngine;

public class QuestFriendFight : Quest{
	
	public QuestFriendFight(){
		
	}
	
	public override void Init(TaskDB taskDB, int progress, int status){
		
		base.Init(taskDB, progress,status);
		//init from local data;
        m_CurProgress = DataCollectionSystem.GetInstance().TaskOtherData.fBCount;
	}
	
	public override void Destroy(){
		
	}
	
	public override void OnFixQuestEvent(EventCustom ev){
		
	}

    /// <summary>
    /// fBCount is read again on each check, so the state follows the live counter rather than the
    /// progress saved at load. A level under OpenLevel hides the quest by setting -1.
    /// </summary>
    public override void CheckCondition()
    {
        int level = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level;

        m_CurProgress = DataCollectionSystem.GetInstance().TaskOtherData.fBCount;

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
