/*
 * Fills one row of an activity list from a TaskDB record and sets its right-hand buttons to match
 * the task's state. Refresh first hides the row and both layouts, stores the task, then UpdateInfo
 * shows the row again. UpdateInfo picks either the single-activity layout (ShowId 0) or the small
 * layout with icon and progress text. For the small layout it then passes the task to the
 * ActivityDetailedInfoDeal on m_rewardContent to build reward icons and calls
 * rightShowButtonStateChange. OnEndButClick sends a completion request for the stored task, so
 * Refresh must have run first.
 */
using UnityEngine;

public class ActivityDetailedController : MonoBehaviour {

    public GameObject m_rewardContent;
    public UISprite m_leftIcon;
    public GameObject m_leftTimeNode;
    public UILabel m_leftTimeRealy;
    public UILabel m_middleTaskType;
    public UILabel m_middleTaskName;
    public UILabel m_middleTaskDesc;
    public UILabel m_rightTaskProgress;
    public GameObject m_rightShowButton;
    public GameObject m_rightGetButton;
    public GameObject m_rightEndButton;

    //单个活动信息
    public UILabel m_oneTop;
    public UILabel m_oneBottom;

    //小型活动信息
    public UILabel m_SmallLeft;
    public UILabel m_SmallRight;        //直接展示
    public UILabel m_SmallRightLeft;    //左边进度
    public UISprite m_SmallIconP;
    public UISprite m_SmallIconA;
    public UISprite m_SmallIconM;
    public UISprite m_SmallIconY;

    public GameObject m_topObj;
    public GameObject m_otherObj;
    public GameObject m_ShowPostion;

    /// <summary>
    /// Set by Refresh, and getQuest returns this same reference; UpdateInfo writes Progress back
    /// into it in the diamond case, so other holders of the TaskDB see that change.
    /// </summary>
    public TaskDB m_currentTask;
    public TaskDB getQuest
    {
        get { return m_currentTask; }
    }

    /// <summary>
    /// Shows only the button passed in and hides the other two, matching it against the three
    /// fields by hash code; a button that matches none leaves every button as it was.
    /// </summary>
    public void rightShowButtonStateChange(GameObject button)
    {
        if (button.GetHashCode() == m_rightShowButton.GetHashCode())
        {
            m_rightGetButton.SetActive(false);
            m_rightEndButton.SetActive(false);
            m_rightShowButton.SetActive(true);
        }
        else if (button.GetHashCode() == m_rightGetButton.GetHashCode())
        {
            m_rightShowButton.SetActive(false);
            m_rightEndButton.SetActive(false);
            m_rightGetButton.SetActive(true);
        }
        else if (button.GetHashCode() == m_rightEndButton.GetHashCode())
        {
            m_rightShowButton.SetActive(false);
            m_rightGetButton.SetActive(false);
            m_rightEndButton.SetActive(true);
        }
    }

       
        
    


    //初始化状态
    public void Init()
    {
      
    }

    /// <summary>
    /// Leaves only the get button visible, the same result as
    /// rightShowButtonStateChange(m_rightGetButton).
    /// </summary>
    public void EndInit()
    {
        m_rightShowButton.SetActive(false);
        m_rightEndButton.SetActive(false);
        m_rightGetButton.SetActive(true);
    }


    /// <summary>
    /// Hides the whole row as well as both layouts; only UpdateInfo turns the row back on, and only
    /// when a task is present.
    /// </summary>
    void Reset()
    {
        gameObject.SetActive(false);
        m_topObj.SetActive(false);
        m_otherObj.SetActive(false);
    }

    //刷新整个界面
    public void Refresh(TaskDB task, int index)
    {
        // Reset runs before the task is stored, so a null task leaves the row hidden because
        // UpdateInfo returns at once.
        Reset();
        m_currentTask = task;
        UpdateInfo();

    }


    void UpdateInfo()
    {
        if (m_currentTask == null)
            return;

        transform.FindChild("Node").gameObject.SetActive(true);
        gameObject.SetActive(true);
        // ShowId 0 selects the single-activity layout: parent name on top and the parent
        // description passed through PublicTools.strDealWith with 27. It returns early, so the
        // rewards and button states are not updated for this layout.
        if (m_currentTask.ShowId == 0)
        {
            m_topObj.SetActive(true);
            m_otherObj.SetActive(false);

            m_oneTop.text = m_currentTask.ParentName;
            m_oneBottom.text = PublicTools.strDealWith(m_currentTask.ParentDesc,27);
            return;

        }
        else
        {
            m_otherObj.SetActive(true);
            m_topObj.SetActive(false);

            m_SmallLeft.text = m_currentTask.Name;

            m_SmallIconA.gameObject.SetActive(false);
            m_SmallIconM.gameObject.SetActive(false);
            m_SmallIconP.gameObject.SetActive(false);
            m_SmallIconY.gameObject.SetActive(false);

            //IconShow  展示数字类型 成长达到 1 直接展示type; 2展示count; 3展示完成度，后面没有数字


            if(m_currentTask.IconShow == 1)//直接展示
            {
                // In IconShow 1 mode the position node sits at x 130; the non-diamond branch below
                // moves it to 160, keeping the current y.
                m_ShowPostion.SetActive(true);
                m_ShowPostion.transform.localPosition = new Vector3(130,m_ShowPostion.transform.localPosition.y, 0);


                m_SmallRight.text = m_currentTask.Desc;

                // A SmallIcon of "zuanshi" selects the diamond sprite; the progress label stays
                // hidden, and the diamond icon is shown only when MGroup is 306.
                if(m_currentTask.SmallIcon == "zuanshi")
                {
                    m_SmallIconP.spriteName = "MailReward_2";
                    m_SmallRightLeft.gameObject.SetActive(false);

                    if(m_currentTask.MGroup == 306)
                    {
                        // For MGroup 306, Progress is clamped to Count and, when state is 2,
                        // replaced by Desc parsed as an integer. The labels then read Progress and
                        // "/" + Desc; e.g. Progress 12, Count 10, Desc "10" shows "10" and "/10".
                        if(m_currentTask.Progress >= m_currentTask.Count)
                        {
                            m_currentTask.Progress = m_currentTask.Count;
                        }

                        if(m_currentTask.state == 2)
                        {
                            // Convert.ToInt32 throws FormatException when Desc is not a whole
                            // number.
                            m_currentTask.Progress = System.Convert.ToInt32(m_currentTask.Desc);
                        }

                        m_SmallIconP.transform.localPosition = new Vector3(-20, 0, 0);
                        m_SmallRight.transform.localPosition = new Vector3(60, 0, 0);

                        m_SmallRightLeft.transform.localPosition = new Vector3(60, 0, 0);
                        m_SmallRightLeft.gameObject.SetActive(true);

                        m_SmallRight.text = "/" + m_currentTask.Desc;
                        m_SmallRightLeft.text = m_currentTask.Progress.ToString();

                        m_SmallIconP.gameObject.SetActive(true);
                    }
                }
                else
                {
                    m_ShowPostion.transform.localPosition = new Vector3(160, m_ShowPostion.transform.localPosition.y, 0);


                    // ConType 17 treats SmallIcon as an item id (int.Parse throws on non-numeric
                    // text) and shows that item's icon with a "CL_" prefix. ConType 15 shows the Y
                    // icon resized to 26 by 26, and any other type uses "Activity_" + SmallIcon.
                    if(m_currentTask.ConType == 17)
                    {
                        ItemBase item = ManagerHelper.GetDBDataManager().GetItemBase(int.Parse(m_currentTask.SmallIcon));
                        m_SmallIconM.spriteName = "CL_" + System.Convert.ToString(item.Icon);
                        m_SmallIconM.transform.localPosition = Vector3.zero;
                        m_SmallIconM.gameObject.SetActive(true);
                    }
                    else if(m_currentTask.ConType == 15)
                    {
                        m_SmallIconY.transform.localPosition = Vector3.zero;
                        m_SmallIconY.gameObject.SetActive(true);
                        m_SmallIconY.SetDimensions(26,26);
                            
                    }
                    else
                    {
                        m_SmallIconA.spriteName = "Activity_" + m_currentTask.SmallIcon;
                        m_SmallIconA.transform.localPosition = Vector3.zero;
                        m_SmallIconA.gameObject.SetActive(true);
                    }

                    // Every non-diamond icon shares this label position, and the progress label
                    // and diamond icon are hidden.
                    m_SmallRight.transform.localPosition = new Vector3(22, 0, 0);
                    m_SmallRightLeft.gameObject.SetActive(false);
                    m_SmallIconP.gameObject.SetActive(false);
                }


                
            }
            else if(m_currentTask.Count > 1)//显示数目
            {
                // Used when IconShow is not 1 and Count is above 1; e.g. Progress 3 and Count 5
                // show "3/5". Count 1 or less hides the whole position node.
                m_SmallRight.text = m_currentTask.Progress + "/" + m_currentTask.Count;
                m_SmallRightLeft.gameObject.SetActive(false);
                m_ShowPostion.SetActive(true);
            }
            else//隐藏
            {
                m_ShowPostion.SetActive(false);
            }
        }

       


        // Rewards are rebuilt on each refresh; RewardShow destroys the previous reward objects
        // first.
        m_rewardContent.GetComponent<ActivityDetailedInfoDeal>().RewardShow(m_currentTask);

        // state 0 shows the show button, 1 the end button and 2 the get button; any other value
        // leaves the buttons as they were last set.
        if(m_currentTask.state == 0)
        {

            rightShowButtonStateChange(m_rightShowButton);
        }
        else if(m_currentTask.state == 1)
        {    
            rightShowButtonStateChange(m_rightEndButton);

        }
        else if(m_currentTask.state == 2)
        {
            rightShowButtonStateChange(m_rightGetButton);
        }



    }


	// Use this for initialization
	void Start () {
	
	}


    public void OnEndButClick(GameObject obj)
    {
        
        // Uses the Id of the last task given to Refresh.
        NetManager.TaskDataReq.SendRequestActivityComplete(m_currentTask.Id);

        
    }

  
}
