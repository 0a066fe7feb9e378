/*
 * Shows one head per soldier group in a wrapping NGUI scroll strip, with a progress bar for the
 * scroll position and an animated scroll that brings a chosen group into view. Awake clears every
 * group's selection and binds the wrap content to the group list. Start measures the view and
 * records the scroll limits, and a coroutine subscribes the progress update one second later.
 * SelectSoldierHead moves the single selected flag and redraws the heads.
 * SelectSoldierHeadWithMove also works out a distance and speed, which Update then applies frame
 * by frame. The static Instance is whichever object ran Awake last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 
/// 士兵头像 
/// </summary>
public class SoldierHeadsController : MonoBehaviour 
{
    public UIScrollView  m_ScrollView;
    public UIWrapContent m_WrapContent;
    public UIProgressBar m_ProgressBar;
    private Transform    m_ScrollViewTrans;
    private float        m_ViewWidth;
    private float        m_ScrollViewMinX;    //显示对象最小值
    private float        m_ScrollViewMaxX;    //显示对象最大值

    public List<CollectionSoldierHead> m_SoldierHeadList = new List<CollectionSoldierHead>();   // 士兵显示对象
    
    private List<CollectGroupData> m_SoldierGroupList;
    private CollectGroupData m_CurCollectGroup;

    public float m_MoveDelay = 0.5f;	// 移动延迟
    private bool m_bMoveScroll = false; //是否移动
    private float m_MoveSpeed = 1000.0f;    //移动速度
    private float m_MoveDistance = 0.0f;    //移动的距离
    private float m_CurMoveDistance = 0.0f; //当前的移动的距离


    private static SoldierHeadsController g_Instance = null;
    public static SoldierHeadsController Instance
    {
        get { return g_Instance; }
    } 


    private void Awake()
    {
        g_Instance = this;
        m_SoldierGroupList = CollectionDataManager.GetInstance().SoldierGroupDataList;
        for (int i = 0; i < m_SoldierGroupList.Count; i++)
        {
            m_SoldierGroupList[i].IsSelected = false;
        }
        m_WrapContent.minIndex = 0;
        m_WrapContent.maxIndex = m_SoldierGroupList.Count - 1;
        m_WrapContent.onInitializeItem = OnInitaliszeItem;
        m_WrapContent.SortBasedOnScrollMovement();
        m_WrapContent.WrapContent();
    }

    // Use this for initialization
    void Start ()
    {
        StartCoroutine(AddOnMove());
        m_ProgressBar.value = 0;
        m_ViewWidth = m_ScrollView.panel.GetViewSize().x;
        m_ScrollViewTrans = m_ScrollView.transform;
        m_ScrollViewMaxX = m_ScrollView.transform.localPosition.x;
        // Scroll x runs from the start position down to the point where the last item meets the
        // view's right edge. For example, 10 items of size 100 in a view 400 wide, starting at 0,
        // give a minimum of -600.
        m_ScrollViewMinX = m_ScrollViewMaxX - (m_SoldierGroupList.Count * m_WrapContent.itemSize - m_ViewWidth);
     }

    IEnumerator AddOnMove()
    {
        yield return new WaitForSeconds(1.0f);
        m_ScrollView.panel.onClipMove += OnMove;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!m_bMoveScroll)
        {
            return;
        }
        // Each frame moves speed times frame time and adds that to the running total. Once the
        // total's size reaches the target's size the move stops, so it can overshoot by up to one
        // frame's step.
        m_CurMoveDistance += m_MoveSpeed * Time.deltaTime;
        m_ScrollView.MoveRelative(new Vector3(m_MoveSpeed * Time.deltaTime, 0));

        if (Mathf.Abs(m_CurMoveDistance) >= Mathf.Abs(m_MoveDistance))
        {
            m_bMoveScroll = false;
            m_CurMoveDistance = 0;
            m_MoveDistance = 0;
        }
    }

    private void OnInitaliszeItem(GameObject go, int wrapIndex, int realIndex)
    {
        go.GetComponent<CollectionSoldierHead>().Refresh(m_SoldierGroupList[realIndex]);
    }

    /// <summary>
    /// 滚动滚动条
    /// </summary>
    /// <param name="panel"></param>
    private void OnMove(UIPanel panel)
    {
        float movedDis = m_SoldierGroupList.Count * m_WrapContent.itemSize - m_ViewWidth;
        // The progress is the distance scrolled past the start divided by the scrollable length.
        // At x = -300 with limits 0 and -600, the bar reads 0.5.
        float progress = (Mathf.Abs(m_ScrollViewTrans.localPosition.x) - Mathf.Abs(m_ScrollViewMaxX));
        m_ProgressBar.value = Mathf.Clamp(progress / movedDis, 0f, 1f);
    }

    /// <summary>
    /// 是否移动的显示对象
    /// </summary>
    /// <param name="groupData"></param>
    public void SelectSoldierHeadWithMove(CollectGroupData groupData)
    {
        SelectSoldierHead(groupData);

        float itemSize = m_WrapContent.itemSize;
        // GroupId is used as the item's position in the strip, and this raw distance puts that
        // item at the left edge. Both branches then come to the same thing: the distance plus
        // (view width - item size) / 2, which centers the item. With limit 0, GroupId 5, item size
        // 100, view 400 and x 0, the raw -500 becomes -350.
        m_MoveDistance = m_ScrollViewMaxX - m_CurCollectGroup.GroupId * itemSize - m_ScrollViewTrans.localPosition.x;
        float direction = m_MoveDistance >= 0 ? 1 : -1;
        if (direction == -1)
        {
            m_MoveDistance = direction * (Mathf.Abs(m_MoveDistance) + (itemSize - m_ViewWidth) / 2);
        }
        else
        {
            m_MoveDistance = Mathf.Abs(m_MoveDistance) + (m_ViewWidth - itemSize) / 2;
        }

        // The destination is clamped into the scroll limits. Moves smaller than 10 are dropped.
        float viewWillpos = m_ScrollViewTrans.localPosition.x + m_MoveDistance;
        if(viewWillpos <= m_ScrollViewMinX)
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
            // The speed is the distance divided by m_MoveDelay, so the move takes about that long;
            // for example, -350 over 0.5 gives -700 per second.
            m_MoveSpeed = (direction * Mathf.Abs(m_MoveDistance)) / m_MoveDelay;
            m_bMoveScroll = true;
        }
        
    }

    /// <summary>
    /// 选中显示对象
    /// </summary>
    /// <param name="groupData"></param>
    public void SelectSoldierHead(CollectGroupData groupData)
    {
        // Only one group holds IsSelected at a time: the previous group is cleared before the new
        // one is set. Every head object then redraws itself from the flags.
        if (m_CurCollectGroup != null)
        {
            m_CurCollectGroup.IsSelected = false;
        }

        m_CurCollectGroup = groupData;
        m_CurCollectGroup.IsSelected = true;
        m_CurCollectGroup = groupData;

        for (int i = 0; i < m_SoldierHeadList.Count; i++)
        {
            m_SoldierHeadList[i].RefreshSelf();
        }
    }
}
