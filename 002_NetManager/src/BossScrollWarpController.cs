using System.Collections.Generic;
using UnityEngine;
using LuaFramework.Manager;

/// <summary>
/// A scroll list of the boss screen, fed to a UIWrapContent (rows 0, -1, -2... map to entries 0,
/// 1, 2...): either the rank rewards (BossRewardEveryInfo rows, from the bossreward table) or the
/// boss ranking (ArenaEveryInfo rows, as on the endless screen).
/// </summary>
public class BossScrollWarpController : MonoBehaviour
{
    public UIWrapContent m_WrapContent;
    public UIScrollView m_scrollView;
    private List<BossReward> m_RewardList = new List<BossReward>();
    private List<RankBase> m_RankList = new List<RankBase>();

    void Awake()
    {
        m_WrapContent.onInitializeItem = OnInitializeItem;
    }

    public void clearList()
    {
        m_RewardList = new List<BossReward>();
        m_RankList = new List<RankBase>();
    }

    public void setWrapContent()
    {
        m_RewardList = DBDataManager.LoadDataApi<BossReward>("bossreward");
        Wrap(m_RewardList.Count);
    }

    public void setBossRankWrapContent(List<RankBase> rankList)
    {
        m_RankList = rankList;
        Wrap(m_RankList.Count);
    }

    private void Wrap(int count)
    {
        m_WrapContent.minIndex = -count + 1;
        m_WrapContent.maxIndex = 0;
        m_scrollView.ResetPosition();
        m_WrapContent.SortBasedOnScrollMovement();
        m_WrapContent.WrapContent();
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        int index = m_WrapContent.maxIndex - realIndex;
        go.SetActive(index >= 0 && index < m_RewardList.Count + m_RankList.Count);
        if (index >= 0 && index < m_RewardList.Count)
        {
            go.GetComponent<BossRewardEveryInfo>().setRewardShowValue(m_RewardList[index], index, m_RewardList.Count - 1);
        }
        else if (index >= 0 && index < m_RankList.Count)
        {
            go.GetComponent<ArenaEveryInfo>().setEndLessEveryInfo(m_RankList[index]);
        }
    }
}
