/*
 * Fills a recycling NGUI wrap list with the current tasks of one category. Init splits
 * TaskDataManager's list into main tasks and all others, then keeps the chosen category. It drops
 * expired event tasks, sorts the rest, and sets the wrap index range. Both Refresh overloads rerun
 * Init, scroll back to the top and force a re-layout. That re-layout calls OnTaskInitaliszeItem to
 * bind each visible row. The category is remembered in taskTypeTemp, so the parameterless Refresh
 * reuses the last tab.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskScrollWarpController : MonoBehaviour
{
    public UIWrapContent m_WrapContent;                //WrapContent对象
    public UIScrollView m_scrollView;                  //ScrollView对象

    private List<Quest> m_currentTask;

    /// <summary>
    /// Skips the refresh on the first OnEnable, because Awake has already run Init(1).
    /// </summary>
    private bool m_bFristRefresh = true;

    private int taskTypeTemp = -1;
    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {
        // Runs before the callback is hooked up, and reads TaskPanelController.Instance, so the
        // panel's Awake must already have run.
        Init(1);
        //初始化回调
        m_WrapContent.onInitializeItem = OnTaskInitaliszeItem;
    }


    public void Init(int taskType)
    {
        for (int i = 0; i < TaskPanelController.Instance.m_TaskModelList.Count; i++)
        {
            TaskPanelController.Instance.m_TaskModelList[i].transform.FindChild("Node").gameObject.SetActive(false);
        }
        taskTypeTemp = taskType;

        m_currentTask = new List<Quest>();
        List<Quest> tempTaskList = TaskDataManager.GetInstance().m_currentTaskList;
        List<Quest> mainTask = new List<Quest>();
        List<Quest> dailyTask = new List<Quest>();
        for (int i = 0; i < tempTaskList.Count; i++)
        {
            if (tempTaskList[i].TaskData.Type == (int)ETaskType.TaskMain)
            {
                mainTask.Add(tempTaskList[i]);
            }
            else
            {
                dailyTask.Add(tempTaskList[i]);
            }
        }
        // 1 selects main tasks; any other value selects the rest.
        if (taskType == 1)
        {
            m_currentTask = mainTask;
        }
        else
        {
            m_currentTask = dailyTask;
        }
        //清除过期活动
        int nowTime = (int)PlayerDataManager.GetInstance().GetServerCurrentTime();
        List<int> clearList = new List<int>();
        for (int i = 0; i < m_currentTask.Count; i++)
        {
            // Only quests with an id above 300000 are checked for expiry, against the server's
            // current time.
            if (m_currentTask[i].QuestId > 300000 && nowTime > m_currentTask[i].TaskData.EndTime)
            {
                clearList.Add(m_currentTask[i].TaskData.Id);
            }
        }
        // Walks backwards so that removing an entry does not skip the next one. Matching is by
        // TaskData.Id.
        for (int i = m_currentTask.Count - 1; i >= 0; i--)
        {
            for (int j = 0; j < clearList.Count; j++)
            {
                if (m_currentTask[i].TaskData.Id == clearList[j])
                {
                    m_currentTask.Remove(m_currentTask[i]);
                    break;
                }
            }
        }
        //任务排序
        TaskSort();

        //设置上下限
        m_WrapContent.minIndex = -m_currentTask.Count + 1;
        // Wrap indices run from -(Count-1) up to 0, so 3 tasks give -2..0.
        m_WrapContent.maxIndex = 0;     

    }

    /// <summary>
    /// 任务排序
    /// </summary>
    private void TaskSort()
    {
        // Higher State comes first, and equal states go by ascending QuestId. For example, (state
        // 2, id 5), (0, 1), (2, 3) sort to (2, 3), (2, 5), (0, 1).
        m_currentTask.Sort((Quest x, Quest y) =>
        {
            if (y.State == x.State)
            {
                return x.QuestId - y.QuestId;
            }
            return y.State - x.State;
        });
    }

    //刷新WrapContent
    public void Refresh()
    {
        Init(taskTypeTemp);

        //滚动条回到顶端
        m_scrollView.MoveRelative(new Vector3(0, -m_scrollView.transform.localPosition.y, 0));
        m_scrollView.DisableSpring();
        m_WrapContent.SortBasedOnScrollMovement();
        m_WrapContent.WrapContent();
    }



    public void Refresh(int typeTask)
    {
        Init(typeTask);
        //滚动条回到顶端
        m_scrollView.MoveRelative(new Vector3(0, -m_scrollView.transform.localPosition.y, 0));
        m_scrollView.DisableSpring();
        // Clears leftover scroll momentum so the reset-to-top position holds.
        m_scrollView.currentMomentum = Vector2.zero;

        m_WrapContent.SortBasedOnScrollMovement();
        m_WrapContent.WrapContent();

    }

    void OnEnable()
    {
        if (!m_bFristRefresh)
        {
            Refresh();
        }
        m_bFristRefresh = false;
    }

    //初始化回调
    void OnTaskInitaliszeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Maps the wrap's realIndex onto the list: realIndex 0 becomes task 0, and -2 becomes task
        // 2. Rows outside the list are left untouched.
        int index = m_WrapContent.maxIndex - realIndex;
        if (index < 0)
        {
            return;
        }
        if (index < m_currentTask.Count)
        {

            go.GetComponent<TaskModelController>().Refresh(m_currentTask[index]);
            return;
        }
    }

}
