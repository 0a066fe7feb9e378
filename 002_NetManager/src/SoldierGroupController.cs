/*
 * Pages soldier-group records through a fixed list of CollectionGroup slots, one page at a time,
 * with a "current/total" label and left and right buttons. Start reads the records from
 * CollectionDataManager, hooks up the buttons, works out the page count and calls Refresh. Refresh
 * hides all slots and disables both buttons, then UpdateInfo fills the page and enables only the
 * buttons that lead to another page. Clicks move m_currentPage within 1..m_maxPage and refresh
 * again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 
/// 士兵的集合 
/// </summary>
public class SoldierGroupController : MonoBehaviour 
{
    /// <summary>
    /// 左边按钮
    /// </summary>
    public UIButton            m_LeftButton;
    /// <summary>
    /// 右边按钮
    /// </summary>
    public UIButton            m_RightButton;
    /// <summary>
    /// 士兵物品的页数
    /// </summary>
    public UILabel             m_ItemPageNumber;
    public List<CollectionGroup> m_CollectGroupList = new List<CollectionGroup>();
    private List<CollectSoldierGroupData> m_CollectGroupDataList;

    /// <summary>
    /// 当前页数
    /// </summary>
    private int m_currentPage = 1;

    /// <summary>
    /// 总页数
    /// </summary>
    private int m_maxPage;


    // Use this for initialization
    void Start()
    {
        m_CollectGroupDataList = CollectionDataManager.GetInstance().SoldierGroupList;
        UIEventListener.Get(m_LeftButton.gameObject).onClick = OnClickLeft;
        UIEventListener.Get(m_RightButton.gameObject).onClick = OnClickRight;
        // This rounds up: 7 records over 3 slots give 7/3 = 2, plus 1 for the remainder, so 3
        // pages. An empty slot list makes this division throw.
        m_maxPage = m_CollectGroupDataList.Count / m_CollectGroupList.Count;
        if (m_CollectGroupDataList.Count % m_CollectGroupList.Count != 0)
        {
            m_maxPage = m_maxPage + 1;
        }
        Refresh();
    }

    /// <summary>
    /// 初始化界面成初始化界面初始状态
    /// </summary>
    private void Reset()
    {
        for (int i = 0; i < m_CollectGroupList.Count; i++)
        {
            m_CollectGroupList[i].gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// 界面刷新
    /// </summary>
    public void Refresh()
    {
        Reset();
        // No records means 0 pages, so the page drops to 0 and the label reads 0/0. Nothing is
        // filled and both buttons stay disabled.
        if (m_maxPage == 0)
        {
            //总页数为0
            m_currentPage = 0;
        }
        m_ItemPageNumber.text = Convert.ToString(m_currentPage) + "/" + Convert.ToString(m_maxPage);

        m_LeftButton.isEnabled = false;
        m_RightButton.isEnabled = false;
        UpdateInfo();

    }

    /// <summary>
    /// 更新显示 士兵团队显示信息
    /// </summary>
    private void UpdateInfo()
    {
        if (m_currentPage > 0)
        {
            // Page 3 with 3 slots starts at record 6, so only record 6 fills slot 0 and the rest
            // stay hidden. On full pages the j check stops the loop at the slot count.
            int startIndex = (m_currentPage - 1) * m_CollectGroupList.Count;
            int j = 0;
            for (int i = startIndex; i < m_CollectGroupDataList.Count; i++)
            {
                if (j >= m_CollectGroupList.Count)
                {
                    break;
                }
                m_CollectGroupList[j].gameObject.SetActive(true);
                m_CollectGroupList[j].Refresh(m_CollectGroupDataList[i]);
                j++;

            }
        }
        m_LeftButton.isEnabled = m_currentPage > 1;
        m_RightButton.isEnabled = m_currentPage < m_maxPage;
        m_ItemPageNumber.text = Convert.ToString(m_currentPage) + "/" + Convert.ToString(m_maxPage);
    }

    private void OnClickLeft(GameObject obj)
    {
        if (m_currentPage > 1)
        {
            m_currentPage--;
            Refresh();
        }
    }

    private void OnClickRight(GameObject obj)
    {
        if (m_currentPage < m_maxPage)
        {
            m_currentPage++;
            Refresh();
        }
    }
}
