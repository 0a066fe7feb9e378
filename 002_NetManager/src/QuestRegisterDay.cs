/*
 * Sign-in quest counted by DataCollectionSystem's signC.
 */
using UnityEngine;

public class QuestRegisterDay : Quest{
	
	public QuestRegisterDay(){
		
	}
	
	public override void Init(TaskDB taskDB, int progress, int status){
		
        base.Init(taskDB, progress,status);

        // A quest saved as finished shows full progress at load. CheckCondition reads signC again,
        // though, so the shown count and the state can change, even back to UNFINISH, after the
        // first check.
        if (status != (int)TaskState.FINISH)
        {
            m_CurProgress = DataCollectionSystem.GetInstance().TaskOtherData.signC;
        }
        else
        {
            m_CurProgress = m_Progress;
        }
	}
	
	public override void Destroy(){
		
	}
	
	public override void OnFixQuestEvent(EventCustom ev){
		
	}

    public override void CheckCondition()
    {
        int level = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level;
        m_CurProgress = DataCollectionSystem.GetInstance().TaskOtherData.signC;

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
