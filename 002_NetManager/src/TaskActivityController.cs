/*
 * Drives the activity screen: a left list of event groups and a right list of the chosen group's
 * tasks, both drawn from TaskActivityDataManager's shared data. Awake publishes the instance and
 * listens for the reward reply, and Start builds the screen around the first event's group.
 * Clicking a left entry loads that group's tasks, moves the highlight and refreshes the right
 * list. A successful reward reply marks the claimed task as got and redraws its entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活动控制器
/// </summary>
public class TaskActivityController : MonoBehaviour
{
    public ActivityDetailedWarpController m_activityWrapRight = null;
    public TaskActivityWarpController m_activityWrapLeft      = null;
    public List<TaskLeftEveryInfo> m_listLeftObj              = null;
    public List<ActivityDetailedController> m_listRightObj    = null;
    public GameObject explain = null;

    /// <summary>
    /// Set in Awake and read by each left entry to find the highlighted group; a newer screen
    /// replaces it.
    /// </summary>
    public static TaskActivityController instance = null;
    /// <summary>
    /// -1 until ParentSpriteStateChange first runs, so entries drawn before then all get the plain
    /// background.
    /// </summary>
    public int currentGroupId = -1;
    void Awake()
    {
        instance = this;
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.taskHandler.getActTaskReward", OnNetComPleteTask);
    }

    // Use this for initialization
    void Start () {
        Init();
    }
	
    void OnDestroy()
    {
        // This removes this screen's listener by name and handler, matching the registration in
        // Awake, so a destroyed screen gets no more replies.
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.taskHandler.getActTaskReward", OnNetComPleteTask);
    }

    //---------------------------------------------------------
    //界面初始化
    public void Init()
    {
        explain.SetActive(true);
        // Needs at least one event in m_acpData, which InitData fills; an empty list makes the [0]
        // index throw.
        TaskActivityDataManager.GetInstance().DetailedActivityInfo(TaskActivityDataManager.GetInstance().m_acpData[0].MGroup);
        // Runs after DetailedActivityInfo so the right list draws the group's freshly built
        // m_activityData.
        m_activityWrapRight.Refresh(true);
        m_activityWrapLeft.Refresh();
        ParentSpriteStateChange(TaskActivityDataManager.GetInstance().m_acpData[0].MGroup);
    }

    //---------------------------------------------------------
    //关闭界面
    public void CancleOpen()
    {
        Destroy(this.gameObject);
        // Resetting the flag lets the next opening again keep group 305's mark on its first entry.
        TaskActivityDataManager.GetInstance().isNotFrist = false;
    }

    //---------------------------------------------------------
    //通过父节点类型来更新右边内容
    //"refreshPosition" 是指是否需要刷新右边列表的位置
    public void OnClickWhichOneParent(int groupID, bool refreshPosition = false)
    {
        TaskActivityDataManager.GetInstance().DetailedActivityInfo(groupID);
        //绘制部分
        ParentSpriteStateChange(groupID);
        m_activityWrapRight.Refresh(refreshPosition);
    }

    //点击时候状态改变
    public void ParentSpriteStateChange(int groupID)
    {
        currentGroupId = groupID;
        for (int i = 0; i < m_listLeftObj.Count; i++)
        {
            if (m_listLeftObj[i].getQuest.MGroup == groupID)
            {
                m_listLeftObj[i].m_BackIcon.spriteName = "Activity_Key2";
            }
            else
            {
                m_listLeftObj[i].m_BackIcon.spriteName = "Activity_Key1";
            }
        }
    }

    void OnNetComPleteTask(EventCustom ev)
    {
        int Result = ev.GetInt("ErrCode");
        // Here -1 means success; any other code shows its error box and leaves every entry
        // unchanged.
        if (Result != -1)
        {
            UIMessageBox.ShowErrorCodeBox(Result);
            return;
        }
        UIMessageBox.ShowInfoBox("领取成功");
        for (int i = 0; i < m_listRightObj.Count; i++)
        {
            // activityCompleteId is set by ComPlete as the successful reply is handled, before this
            // event. State 2 is the finished state ComPleteDeal gives to finished ids.
            if (m_listRightObj[i].getQuest.Id == TaskActivityDataManager.GetInstance().activityCompleteId)
            {
                m_listRightObj[i].m_currentTask.state = (int)QuestType_ConditionState.HAS_GOT;
                m_listRightObj[i].EndInit();
            }
        }
    }


} 
