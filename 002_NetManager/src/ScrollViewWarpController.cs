/*
 * Pairs an NGUI UIWrapContent item that shows an integer in its label with a controller that maps
 * each wrapped row to an entry of m_DataList. The list is read in reverse from the wrap content's
 * maxIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollItem : MonoBehaviour
{
    public UILabel m_Label;

    private int m_Index = 0;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Reset()
    {
    }

    public void Refresh(int index)
    {
        Reset();

        m_Index = index;
        UpdateInfo();
    }

    void UpdateInfo()
    {
        m_Label.text = m_Index.ToString();
    }
}


public class ScrollViewWarpController : MonoBehaviour
{
    public UIWrapContent m_WrapContent;
    public List<int> m_DataList = new List<int>();

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnInitaliszeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Example: with maxIndex 9, realIndex 0 reads entry 9 and realIndex 9 reads entry 0.
        // Positions at or past the list's end leave the item as it was.
        int trueIndex = m_WrapContent.maxIndex - realIndex;
        if (trueIndex < m_DataList.Count)
        {
            int data = m_DataList[trueIndex];
            go.GetComponent<ScrollItem>().Refresh(data);
        }
    }
}
