/*
 * Pages a list of monster records through a fixed set of slot objects, showing one page at a time
 * with a "current/total" label and left and right buttons. Start gets the records from
 * CollectionDataManager, hooks up the buttons, works out the page count and calls Refresh. Refresh
 * hides every slot and disables both buttons, then UpdateInfo fills the slots for the current page
 * and enables only the buttons that lead to another page. The click handlers keep m_currentPage
 * within 1..m_maxPage and call Refresh again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 
/// 怪物收集
/// </summary>
public class MonstersController : MonoBehaviour 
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
    /// 怪物物品的页数
    /// </summary>
    public UILabel             m_ItemPageNumber;
    /// <summary>
    /// 怪物对象
    /// </summary>
    public List<CollectionMonster> m_MonsterList = new List<CollectionMonster>();

    /// <summary>
    ///
    ///  显示怪物数据
    ///  
    /// </summary>
    private List<CollectMonsterData> m_MonsterDataList;
    /// <summary>
    /// 当前页数
    /// </summary>
    private int m_currentPage = 1;

    /// <summary>
    /// 总页数
    /// </summary>
    private int m_maxPage;

    // Use this for initialization
    private void Start()
    {
        m_MonsterDataList = CollectionDataManager.GetInstance().MonsterDataList;
        UIEventListener.Get(m_LeftButton.gameObject).onClick = OnClickLeft;
        UIEventListener.Get(m_RightButton.gameObject).onClick = OnClickRight;
        // This is ceiling division of records by slots: 10 records over 4 slots give 10/4 = 2,
        // plus one for the remainder, so 3 pages. The slot list must not be empty, because a count
        // of zero makes the integer division throw.
        m_maxPage = m_MonsterDataList.Count / m_MonsterList.Count;
        if(m_MonsterDataList.Count % m_MonsterList.Count != 0)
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
        for (int i = 0; i < m_MonsterList.Count; i++)
        {
            m_MonsterList[i].gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// 界面刷新
    /// </summary>
    public void Refresh()
    {
        Reset();
        // With no records the page count is 0, so the page is forced to 0 as well. The label then
        // reads 0/0 and UpdateInfo fills nothing.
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
    /// 更新怪物显示
    /// </summary>
    private void UpdateInfo()
    {
        if (m_currentPage > 0)
        {
            // Page 3 with 4 slots starts at record 8. Records 8 and 9 fill slots 0 and 1, and the
            // other slots stay hidden from Reset.
            int startIndex = (m_currentPage - 1) * m_MonsterList.Count;
            int j = 0;
            for (int i = startIndex; i < m_MonsterDataList.Count; i++)
            {
                if (j >= m_MonsterList.Count)
                {
                    break;
                }
                m_MonsterList[j].gameObject.SetActive(true);
                m_MonsterList[j].Refresh(m_MonsterDataList[i]);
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
