/*
 * Drives one row of the task list UI for a single Quest. Refresh hides the row and stores the
 * quest. UpdateInfo then fills the icon, name, description, progress text, type label, timer,
 * rewards and which of three right-hand buttons shows, and makes the row visible again. The end
 * button, wired in Start, sends a task-complete request for the quest's TaskDB id; the row itself
 * does not change until it is refreshed.
 */
using UnityEngine;

/// <summary>
/// 任务条目的功能处理
/// </summary>
public class TaskModelController : MonoBehaviour {
    /// <summary>
    /// 右侧内容.
    /// </summary>
	public GameObject m_rewardContent;
    /// <summary>
    /// 左侧任务图标.
    /// </summary>
    public UISprite m_leftIcon;
    /// <summary>
    /// 任务倒计时.
    /// </summary>
    public GameObject m_leftTimeNode;
    public UILabel m_leftTimeRealy;
    /// <summary>
    /// 任务标题类型 显示.
    /// </summary>
    public UILabel m_middleTaskType;
    public UILabel m_middleTaskName;
    public UILabel m_middleTaskDesc;
    /// <summary>
    /// 右侧按钮进度条 显示.
    /// </summary>
    public UILabel m_rightTaskProgress;
    public GameObject m_rightShowButton;
    public GameObject m_rightGetButton;
    public GameObject m_rightEndButton;

    /// <summary>
    /// 任务
    /// </summary>
    Quest m_currentTask;
    public Quest getQuest { 
        get{return m_currentTask;}
    }

    private void rightShowButtonStateChange(GameObject objState)
    {
        // Chooses the button by comparing hash codes and leaves exactly one of the three active.
        // An object matching none of them changes nothing.
        if (objState.GetHashCode() == m_rightShowButton.GetHashCode())
        {
            m_rightGetButton.SetActive(false);
            m_rightEndButton.SetActive(false);
            m_rightShowButton.SetActive(true);

        }
        else if (objState.GetHashCode() == m_rightGetButton.GetHashCode())
        {
            m_rightShowButton.SetActive(false);
            m_rightEndButton.SetActive(false);
            m_rightGetButton.SetActive(true);
        }
        else if (objState.GetHashCode() == m_rightEndButton.GetHashCode())
        {
            m_rightShowButton.SetActive(false);
            m_rightGetButton.SetActive(false);
            m_rightEndButton.SetActive(true);
        }
    }


    /// <summary>
    /// 初始化.
    /// </summary>
    public void Init()
    {
        
    }

    /// <summary>
    /// 重置.
    /// </summary>
    public void Reset()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新条目.
    /// </summary>
    /// <param name="qt">Quest.</param>
    public void Refresh(Quest qt)
    {
        // Hiding first means a null quest leaves the row hidden, because UpdateInfo returns before
        // reactivating it.
        Reset();
        
        m_currentTask = qt;
        UpdateInfo();
    }

    /// <summary>
    /// 更新条目信息.
    /// </summary>
    private void UpdateInfo()
    {

        if(m_currentTask == null)
        {
            return;
        }

        this.transform.FindChild("Node").gameObject.SetActive(true);
        gameObject.SetActive(true);

        m_leftIcon.spriteName = "Task_icon" + m_currentTask.TaskData.Icon;
        m_middleTaskName.text = m_currentTask.TaskData.Name;        
        m_middleTaskDesc.text = m_currentTask.TaskData.Desc;

        // LinkUI -1 means there is no jump target. The collider on the progress label is disabled
        // and the trailing " >" is left off, so 3 of 5 shows as "3/5" rather than "3/5 >".
        if (m_currentTask.TaskData.LinkUI == -1)
        {
           m_rightTaskProgress.GetComponent<BoxCollider>().enabled = false;
		   m_rightTaskProgress.text = m_currentTask.CurProgress + "/" + m_currentTask.Progress;
        }
        else
        {
           m_rightTaskProgress.GetComponent<BoxCollider>().enabled = true;
		   m_rightTaskProgress.text = m_currentTask.CurProgress + "/" + m_currentTask.Progress + " >";
        }
        		
		TaskDB taskdData = m_currentTask.TaskData;
        if (taskdData.Type == (int)QuestType_ParserType.Timer)
        {
            m_middleTaskType.text = "限时";
            m_leftTimeNode.SetActive(true);

            //时间转换
            System.DateTime starttime = new System.DateTime(1970, 1, 1, 0, 0, 0);
            // EndTime is treated as seconds after the start DateTime and scaled by 10,000,000
            // ticks per second. An EndTime of 90061 is one day, one hour, one minute and one
            // second later, shown as Month:Day:Hour:Minute "1:2:1:1", with no zero padding and no
            // time-zone conversion.
            System.DateTime nowtime = starttime.AddTicks(m_currentTask.TaskData.EndTime * 10000000L);
            m_leftTimeRealy.text = nowtime.Month + ":" + nowtime.Day + ":" + nowtime.Hour + ":" + nowtime.Minute;
        }
        else
        {
            // A type other than Timer, Main or Daily keeps whatever text the type label already
            // had.
            if(taskdData.Type == (int)QuestType_ParserType.Main )
            {
                m_middleTaskType.text = "任务";

            }else if(taskdData.Type == (int)QuestType_ParserType.Daily)
            {
                m_middleTaskType.text = "日常";
            }
            m_leftTimeNode.SetActive(false);
        }

        m_rewardContent.GetComponent<TaskRewardTypeDeal>().RewardShow(m_currentTask.TaskData);

		//右侧按钮状态，未完成，完成未领取，已领取
        if (m_currentTask.State == (int)QuestType_ConditionState.UNFINISH)//未完成
        {
            // UNFINISH shows the show button, FINISH shows the end button that sends completion,
            // and HAS_GOT shows the get button. Any other state, such as -1, leaves the buttons as
            // they were.
            rightShowButtonStateChange(m_rightShowButton);
        }
        else if (m_currentTask.State == (int)QuestType_ConditionState.FINISH)//完成。
        {
            rightShowButtonStateChange(m_rightEndButton);
        }
        else if (m_currentTask.State == (int)QuestType_ConditionState.HAS_GOT)//领取。
        {
            rightShowButtonStateChange(m_rightGetButton);
        }

       
        
    }

    private void Start()
    {
        UIEventListener.Get(m_rightEndButton).onClick = OnEndButClick;
    }

    /// <summary>
    /// 点击完成按钮.
    /// </summary>
    /// <param name="obj">Object.</param>
    public void OnEndButClick(GameObject obj)
    {
        // Sends only the TaskDB id, so Refresh must have set m_currentTask before any click.
        NetManager.TaskDataReq.SendRequestTaskComplete(m_currentTask.TaskData.Id);
    }

    /// <summary>
    /// 点击跳转.
    /// </summary>
    public void OnJumpButClick(GameObject obj)
    {
       
        Debug.Log("OnJumpNum==" + m_currentTask.TaskData.LinkUI);
        TaskSceneJump.GetInstance().JumpScene(m_currentTask.TaskData.LinkUI);
    }
}
