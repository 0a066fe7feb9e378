/*
 * Runs a two-tab task panel. Awake publishes this component as Instance and subscribes to the
 * task-reward response. Each tab button toggles its highlight and asks the scroll controller to
 * rebuild with task type 1 or 2. A successful reward response shows a notice and refreshes the
 * list. Closing notifies the prompt controller and destroys the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskPanelController : MonoBehaviour
{

    public GameObject m_TaskOneBtn;
    public GameObject m_TaskTwoBtn;
    public List<TaskModelController> m_TaskModelList = new List<TaskModelController>();
    public TaskScrollWarpController m_taskPanel;
    /// <summary>
    /// Set in Awake. TaskScrollWarpController.Init and the reward rows reach the task rows and this
    /// object through it, so it must be assigned before they run.
    /// </summary>
    public static TaskPanelController Instance = null;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
		// Must stay paired with the unregister in OnDestroy; the listener is keyed by route name
		// and handler.
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.taskHandler.getTaskReward", OnNetComPleteTask);
    }

	void OnDestroy()
	{
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.taskHandler.getTaskReward", OnNetComPleteTask);
	}

    void Start()
    {
        m_TaskOneBtn.SetActive(true);
        m_TaskTwoBtn.SetActive(false);
    }

    void OnNetComPleteTask(EventCustom ev)
    {
        int errCode = ev.GetInt("ErrCode");
        // -1 means success. Any other code is shown in an error box and the list is left as it
        // was.
        if(errCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errCode);
            return;
        }

        UIMessageBox.ShowInfoBox("领取成功");

        for (int i = 0; i < m_TaskModelList.Count; i++)
        {

            m_taskPanel.Refresh();
        }

    }

    public void ClickOneBtn()
    {
        m_TaskOneBtn.SetActive(true);
        m_TaskTwoBtn.SetActive(false);
        // The number passed here becomes the scroll controller's remembered task type, which its
        // parameterless Refresh reuses later.
        m_taskPanel.Refresh(1);

    }


    public void ClickTwoBtn()
    {
        m_TaskOneBtn.SetActive(false);
        m_TaskTwoBtn.SetActive(true);
        m_taskPanel.Refresh(2);

    }

    public void OnCancleBut()
    {
        FeaturesPromptController.Instance.TaskRefresh();
        Destroy(gameObject);
    }
}
