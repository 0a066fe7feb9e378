/*
 * Shows every soldier in a wrapping NGUI scroll strip, marks a chosen run of consecutive soldiers
 * and scrolls it to the middle, and claims a soldier's reward over the network. Awake registers
 * the reward reply handler, resets each record's Depth and IsSelected, and binds the wrap content
 * to the record list; OnDestroy removes the handler. SelectSoldiersGroup clears the old group's
 * marks and stores the new group. UpdateInfo then marks the new group, redraws the soldier objects
 * and starts a timed scroll, which Update carries out. GetSoldierReward keeps the soldier and its
 * record so the reply handler can refresh them after the server answers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoldiersController : MonoBehaviour 
{
    public UIScrollView m_ScrollView;
    public UIWrapContent m_WrapContent;
    public UIProgressBar m_ProgressBar;
    public List<CollectionSoldier> m_SoldierObj = new List<CollectionSoldier>();
    public float m_MoveDelay = 0.5f;	// 移动延迟
    private bool m_bMoveScroll = false; //是否移动
    private float m_MoveSpeed = 1000.0f;    //移动速度
    private float m_MoveDistance = 0.0f;    //移动的距离
    private float m_CurMoveDistance = 0.0f; //当前的移动的距离
    private Transform m_ScrollViewTrans;
    private float m_ViewWidth;
    private float m_ScrollViewMinX;    //显示对象最小值
    private float m_ScrollViewMaxX;    //显示对象最大值
    private int m_SelectGroupID;   //选择士兵的分组

    private List<CollectSoldierData> m_SoldierDataList;// 士兵团队的数据
    private CollectSoldierData m_RewardSoldierData;    //当前掉落士兵的数据
    private CollectionSoldier  m_RewardSoldier;        // 当前掉落的士兵的对象
    private CollectGroupData m_SelectGroup;             //选择士兵的分组

    private static SoldiersController g_Instance = null;
    public static SoldiersController Instance
    {
        get { return g_Instance; }
    }


    private void Awake()
    {
        g_Instance = this;
        // The route string and handler here must match the ones OnDestroy unregisters.
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.soldierHandler.getMaxLevelReward", OnNetGetSoldierAward);
        m_SoldierDataList = CollectionDataManager.GetInstance().SoldierDataList;
        for (int i = 0; i < m_SoldierDataList.Count; i++)
        {
            m_SoldierDataList[i].Depth = 30;
            m_SoldierDataList[i].IsSelected = 0;
        }
        m_WrapContent.minIndex = 0;
        m_WrapContent.maxIndex = m_SoldierDataList.Count - 1;
        m_WrapContent.onInitializeItem = OnInitaliszeItem;
        m_WrapContent.SortBasedOnScrollMovement();
        m_WrapContent.WrapContent();
    }

    private void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.soldierHandler.getMaxLevelReward", OnNetGetSoldierAward);
    }

	// Use this for initialization
	void Start () 
    {
        StartCoroutine(AddOnMove());
        m_ProgressBar.value = 0;
        m_ViewWidth = m_ScrollView.panel.GetViewSize().x;
        m_ScrollViewTrans = m_ScrollView.transform;
        m_ScrollViewMaxX = m_ScrollView.transform.localPosition.x;
        // x starts at its first value and may go down by the total strip width minus the view
        // width. For example, 20 soldiers of size 100 in a 400 view, starting at 0, give a minimum
        // of -1600.
        m_ScrollViewMinX = m_ScrollViewMaxX - (m_SoldierDataList.Count * m_WrapContent.itemSize - m_ViewWidth);
     }

    IEnumerator AddOnMove()
    {
        yield return new WaitForSeconds(1f);
        m_ScrollView.panel.onClipMove += OnMove;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (!m_bMoveScroll)
        {
            return;
        }
        // Each frame advances by speed times frame time until the total reaches the target's size.
        // The sign of m_MoveSpeed sets the direction.
        m_CurMoveDistance += m_MoveSpeed * Time.deltaTime;
        m_ScrollView.MoveRelative(new Vector3(m_MoveSpeed * Time.deltaTime, 0));

        if (Mathf.Abs(m_CurMoveDistance) >= Mathf.Abs(m_MoveDistance))
        {
            m_bMoveScroll = false;
            m_CurMoveDistance = 0;
            m_MoveDistance = 0;
        }
	}

    /// <summary>
    /// 获取士兵的奖励
    /// </summary>
    /// <param name="soldier"></param>
    /// <param name="collectData"></param>
    public void GetSoldierReward(CollectionSoldier soldier, CollectSoldierData collectData)
    {
        m_RewardSoldier = soldier;
        m_RewardSoldierData = collectData;
        if (m_RewardSoldier != null)
        {
            // The request carries only the soldier's Id. The soldier and record stay stored for
            // the reply handler, and a later call before the reply replaces them. A null soldier
            // sends nothing.
            NetManager.CollectionDataReq.SendRequestGetSoldierAward(m_RewardSoldierData.SoldierData.Id);    // 发送领取奖励的请求
        }
    }

    /// <summary>
    /// 士兵获取奖励
    /// </summary>
    /// <param name="ev"></param>
    private void OnNetGetSoldierAward(EventCustom ev)
    {
        int nErrCode = ev.GetInt("ErrCode");
        // -1 is the only code treated as success. Any other value shows an error box and leaves
        // the soldier as it was.
        if (nErrCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(nErrCode);
            return;
        }
        m_RewardSoldier.RefreshSelf();
        UIMessageBox.ShowInfoBox("恭喜你获得" + m_RewardSoldierData.SoldierData.Diamond + "个钻石");
    }

    /// <summary>
    /// 初始化显示对象
    /// </summary>
    /// <param name="go">显示对象</param>
    /// <param name="wrapIndex">包装的的uid</param>
    /// <param name="realIndex">显示对象的对应数据index</param>
    private void OnInitaliszeItem(GameObject go, int wrapIndex, int realIndex) 
    {
        go.GetComponent<CollectionSoldier>().Refresh(m_SoldierDataList[realIndex]);
    }

    /// <summary>
    /// 滚动滚动条
    /// </summary>
    /// <param name="panel"></param>
    private void OnMove(UIPanel panel)
    {
        // This uses the same measure as the head strip: the distance moved from the start over the
        // scrollable length, clamped to 0..1.
        float movedDis = m_SoldierDataList.Count * m_WrapContent.itemSize - m_ViewWidth;
        float progress = (Mathf.Abs(m_ScrollViewTrans.localPosition.x) - Mathf.Abs(m_ScrollViewMaxX));
        m_ProgressBar.value = Mathf.Clamp(progress / movedDis, 0f, 1f);
    }

    /// <summary>
    /// 重置 
    /// </summary>
    private void Reset()
    {
        if (m_SelectGroup == null)
        {
            return;
        }
        // Puts the stored group's range, including EndIndex, back to unselected with Depth 6.
        for (int i = m_SelectGroup.StartIndex; i <= m_SelectGroup.EndIndex; i++)
        {
            m_SoldierDataList[i].IsSelected = 0;
            m_SoldierDataList[i].Depth = 6;
        }
    }

    /// <summary>
    /// 更新显示方法
    /// </summary>
    private void UpdateInfo()
    {
        if (m_SelectGroup == null)
        {
            return;
        }
        // Each soldier is marked by its place in the group, and all get Depth 80. A one-soldier
        // group gets 4; otherwise the first gets 1, the last gets 3 and any in between get 2. So a
        // group from 3 to 5 gives marks 1, 2, 3.
        if (m_SelectGroup.StartIndex == m_SelectGroup.EndIndex)
        {
            m_SoldierDataList[m_SelectGroup.StartIndex].IsSelected = 4;
            m_SoldierDataList[m_SelectGroup.StartIndex].Depth = 80;
        }
        else
        {
            for (int i = m_SelectGroup.StartIndex; i <= m_SelectGroup.EndIndex; i++)
            {
                if (i == m_SelectGroup.StartIndex)
                {
                    m_SoldierDataList[i].IsSelected = 1;
                }
                else if (i == m_SelectGroup.EndIndex)
                {
                    m_SoldierDataList[i].IsSelected = 3;
                }
                else
                {
                    m_SoldierDataList[i].IsSelected = 2;
                }
                m_SoldierDataList[i].Depth = 80;
            }
        }
        
        for (int i = 0; i < m_SoldierObj.Count; i++)
        {
            m_SoldierObj[i].RefreshSelf();
        }

        float itemSize = m_WrapContent.itemSize;
        // The raw distance puts the group's first soldier at the left edge. Both branches then add
        // (view width - group width) / 2, which centers the whole group. With limit 0, start 3,
        // end 5, item size 100, view 400 and x 0, -300 plus (400 - 300) / 2 gives -250.
        m_MoveDistance = m_ScrollViewMaxX - m_SelectGroup.StartIndex * itemSize - m_ScrollViewTrans.localPosition.x;
        float direction = m_MoveDistance >= 0 ? 1 : -1;
        if (direction == -1)
        {
            m_MoveDistance = direction * (Mathf.Abs(m_MoveDistance) + ((m_SelectGroup.EndIndex - m_SelectGroup.StartIndex + 1) * itemSize - m_ViewWidth) / 2);
        }
        else
        {
            m_MoveDistance = Mathf.Abs(m_MoveDistance) + (m_ViewWidth - (m_SelectGroup.EndIndex - m_SelectGroup.StartIndex + 1) * itemSize) / 2;
        }

        // The destination is clamped to the scroll limits and moves smaller than 10 are skipped.
        // The speed is the distance over m_MoveDelay, so -250 over 0.5 moves at -500 per second.
        float viewWillpos = m_ScrollViewTrans.localPosition.x + m_MoveDistance;
        if (viewWillpos <= m_ScrollViewMinX)
        {
            m_MoveDistance = m_ScrollViewMinX - m_ScrollViewTrans.localPosition.x;
        }
        else if (viewWillpos >= m_ScrollViewMaxX)
        {
            m_MoveDistance = m_ScrollViewMaxX - m_ScrollViewTrans.localPosition.x;
        }
        direction = m_MoveDistance >= 0 ? 1 : -1;
        if (m_MoveDistance >= 10 || m_MoveDistance <= -10)
        {
            m_CurMoveDistance = 0;
            m_MoveSpeed = (direction * Mathf.Abs(m_MoveDistance)) / m_MoveDelay;
            m_bMoveScroll = true;
        }
    }

    public void SelectSoldiersGroup(CollectGroupData collectGroup)
    {
        // Reset must run before m_SelectGroup is replaced, because it clears the range of the
        // group stored before this call.
        Reset();
        m_SelectGroup = collectGroup;
        UpdateInfo();
    }

}
