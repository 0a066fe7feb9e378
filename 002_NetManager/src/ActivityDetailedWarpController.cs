using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The right list of the activity screen: one ActivityDetailedController row per task of the
/// chosen group, fed to a UIWrapContent (rows 0, -1, -2... map to tasks 0, 1, 2...).
/// </summary>
public class ActivityDetailedWarpController : MonoBehaviour
{
    public UIWrapContent m_WrapContent;
    public UIScrollView m_scrollView;

    void Awake()
    {
        m_WrapContent.onInitializeItem = OnInitializeItem;
    }

    /// <summary>refreshPosition scrolls the list back to its top.</summary>
    public void Refresh(bool refreshPosition)
    {
        m_WrapContent.minIndex = -TaskActivityDataManager.GetInstance().m_activityData.Count + 1;
        m_WrapContent.maxIndex = 0;
        if (refreshPosition)
        {
            m_scrollView.ResetPosition();
        }
        m_WrapContent.SortBasedOnScrollMovement();
        m_WrapContent.WrapContent();
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        List<TaskDB> tasks = TaskActivityDataManager.GetInstance().m_activityData;
        int index = m_WrapContent.maxIndex - realIndex;
        // A row past the end is given no task, which hides it.
        go.GetComponent<ActivityDetailedController>().Refresh(index >= 0 && index < tasks.Count ? tasks[index] : null, index);
    }
}
