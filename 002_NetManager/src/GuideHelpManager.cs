/*
 * Keeps the list of guide ids still to be shown and tracks the guide currently running. The list
 * is built from the local guide table minus the ids the server sends. SetGuideDate rebuilds it,
 * then ErrorGuideDealWith drops guides whose completion condition is already met and sends those
 * ids to the server. StartGuide and FinishGuide bracket one running guide, and FinishGuide removes
 * it from the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuideHelpManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. GetInstance returns null before any instance has woken, and the most recent
    /// one if several have.
    /// </summary>
    private static GuideHelpManager g_Instance;

    public int currentId;//当前引导表的ID，

    [SerializeField]
    private List<int> _guideList = new List<int>();

    List<int> errorGuideList = new List<int>();
    private int _guideDupNow = -1;//从网络获取到的 当前的副本curDup 

    public static GuideHelpManager GetInstance()
    {
        return g_Instance;
    }

    void Awake()
    {
        g_Instance = this;        
    }

    /// <summary>
    /// Returns a copy, so callers cannot change the internal list.
    /// </summary>
    public List<int> GetGuideDate()
    {
        List<int> currentList = new List<int>();
        currentList.AddRange(_guideList);
        return currentList;
    }
    /// <summary>
    /// 根据获取到查到的Id进行对比，进行引导表里面ID得过滤 
    /// </summary>
    /// <param name="guideD"></param>
    public void SetGuideDate(List<int> guideD)
    {
        // Duplicates are removed in place, so the caller's list is changed too.
        guideD = removeDuplicate(guideD);
        List<GuideDB> GuideDataList = SQLiteDataManager.GetInstance().m_GuideData;
        _guideList = new List<int>();        
        for (int i = 0; i < GuideDataList.Count; i++)
        {
            if (guideD.IndexOf(GuideDataList[i].Id) == -1)
            {
                _guideList.Add(GuideDataList[i].Id);
            }
        }

        

        SetGuideDupNow(ManagerHelper.GetGameDataManager().GetPlayerInfo().DupNow);
        ErrorGuideDealWith(_guideList);
    }
    /// <summary>
    /// 有问题引导存储起来，对引导表的未完成引导进行筛选 
    /// 强行发送给后台，让他知道
    /// </summary>
    /// <param name="currentGuide"></param>
    void ErrorGuideDealWith(List<int> currentGuide)
    {
        errorGuideList.Clear();
        int curdup = ManagerHelper.GetGameDataManager().GetPlayerInfo().DupNow;
        List<PlayerSoldier> playerSoldierList = ManagerHelper.GetGameDataManager().GetPlayerSoldierList();
        for (int i = 0; i < currentGuide.Count; i++)
        {
            GuideDB guideDB = SQLiteDataManager.GetInstance().GetGuideById(currentGuide[i]);
            // Finish 2 treats the guide as done once DupNow is past FinishPar. Finish 3 treats it
            // as done if any owned soldier's keyId equals FinishPar.
            if (guideDB.Finish == 2)
            {
                if (curdup > guideDB.FinishPar)
                {
                    errorGuideList.Add(currentGuide[i]);
                }
            }
            else if (guideDB.Finish == 3)
            {
                for (int j = 0; j < playerSoldierList.Count; j++)
                {
                    if (playerSoldierList[j].keyId == guideDB.FinishPar)
                    {
                        errorGuideList.Add(currentGuide[i]);
                    }
                }
            }
        }
        for (int i = 0; i < errorGuideList.Count; i++)
        {
            if (_guideList.Contains(errorGuideList[i]))
            {
                _guideList.Remove(errorGuideList[i]);
            }
        }

        if (errorGuideList.Count != 0)
        {
            NetManager.GuideSendReq.SendRequestGuideData(errorGuideList);
            return;
        }

    }

    /// <summary>
    /// 删除重复得Id
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public List<int> removeDuplicate(List<int> list)
    {
        // Keeps the first occurrence of each value. The inner loop runs backwards so RemoveAt does
        // not shift entries still to be checked, e.g. [3,5,3,7,5] becomes [3,5,7].
        for (int i = 0; i < list.Count - 1; i++)
        {
            for (int j = list.Count - 1; j > i; j--)
            {
                if (list[j] == list[i])
                {
                    list.RemoveAt(j);
                }
            }
        }
        return list;
    }
    /// <summary>
    /// 通过ID 删除 引导表中得新手引导 
    /// </summary>
    /// <param name="guideId"></param>
    public void RemoveGuideNew(int guideId)
    {
        _guideList.Remove(guideId);
    }

    /// <summary>
    /// 开始引导 
    /// </summary>
    /// <param name="guideId"></param>
    public void StartGuide(int guideId)
    {
        currentId = guideId;
    }
    /// <summary>
    /// 结束引导 
    /// </summary>
    public void FinishGuide()
    {
        _guideList.Remove(currentId);
        // Zero marks that no guide is running.
        currentId = 0;
    }

    public void SetGuideDupNow(int value)
    {
        _guideDupNow = value;
    }
    public int GetGuideDupNow()
    {
        return _guideDupNow;
    }
}
