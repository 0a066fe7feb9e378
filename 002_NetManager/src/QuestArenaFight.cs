/*
 * Arena quest whose progress is the shared arenaC counter from DataCollectionSystem. That system
 * must be initialized before Init runs.
 */
using UnityEngine;

public class QuestArenaFight : Quest{
	
	public QuestArenaFight(){
		
	}
	
	public override void Init(TaskDB taskDB, int progress, int status){
		
        base.Init(taskDB, progress,status);
        m_CurProgress = DataCollectionSystem.GetInstance().TaskOtherData.arenaC;
	}
	
	public override void Destroy(){
		
	}
	
	public override void OnFixQuestEvent(EventCustom ev){
		
	}

    /// <summary>
    /// Finished once arenaC reaches the TaskDB Count, then forced to -1 while the player level is
    /// below the open level. An open result goes to UpdateTask, which moves the quest out of the
    /// wait list if it is there.
    /// </summary>
    public override void CheckCondition()
    {
        int level = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level;
        m_CurProgress = DataCollectionSystem.GetInstance().TaskOtherData.arenaC;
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
