/*
 * Help-friend quest whose progress is the saved progress value given to Init, not a live counter,
 * so CurProgress changes only when the quest is built again.
 */
using UnityEngine;

public class QuestHelpFriend : Quest{

    public QuestHelpFriend()
    {
        
    }

    public override void Init(TaskDB taskDB, int progress, int status){

        base.Init(taskDB, progress,status);
        //init from local data;

        m_CurProgress = progress;
    }

    public override void Destroy(){
        
    }
    
    public override void OnFixQuestEvent(EventCustom ev){

    }

    public override void CheckCondition()
    {
        // A finished quest returns at once. It therefore stays finished and is not reported again,
        // even if the level check would now fail.
        if(m_State == (int)TaskState.FINISH)
        {
            return;
        }

        int level = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level;

        if (m_CurProgress >= m_Progress)
        {
            m_State =(int) TaskState.FINISH;
        }
        else
        {
            m_State =(int) TaskState.UNFINISH;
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
