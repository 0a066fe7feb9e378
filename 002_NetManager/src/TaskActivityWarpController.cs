using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The left list of the activity screen: one TaskLeftEveryInfo row per open activity event, fed
/// to a UIWrapContent (rows 0, -1, -2... map to events 0, 1, 2...).
/// </summary>
public class TaskActivityWarpController : MonoBehaviour
{
    public UIWrapContent m_WrapContent;
    public UIScrollView m_scrollView;

    void Awake()
    {
        m_WrapContent.onInitializeItem = OnInitializeItem;
    }

    public void Refresh()
    {
        m_WrapContent.minIndex = -TaskActivityDataManager.GetInstance().m_acpData.Count + 1;
        m_WrapContent.maxIndex = 0;
        m_scrollView.ResetPosition();
        m_WrapContent.SortBasedOnScrollMovement();
        m_WrapContent.WrapContent();
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        List<ActivityEventData> events = TaskActivityDataManager.GetInstance().m_acpData;
        int index = m_WrapContent.maxIndex - realIndex;
        // A row past the end is given nothing, which hides it.
        go.GetComponent<TaskLeftEveryInfo>().Refresh(index >= 0 && index < events.Count ? events[index] : null);
    }
}
