/*
 * Switches between tab windows. The button, normal-state, selected-state and window lists are
 * parallel and matched by index, so each of the last three needs at least as many entries as
 * m_ButtonList. Start hooks up each button and shows the window at m_ActiveIndex. A click finds
 * the clicked button's index and shows its window.
 */
using UnityEngine;
using System.Collections.Generic;

public class TabController : MonoBehaviour 
{
    public List<GameObject> m_ButtonList = new List<GameObject>();
    public List<GameObject> m_NormalState = new List<GameObject>();
    public List<GameObject> m_SelectState = new List<GameObject>();
    public List<GameObject> m_TabWindow = new List<GameObject>();
    public GameObject m_MonsterCollect;

    public int m_ActiveIndex;

    /// <summary>
    /// 开始
    /// </summary>
	void Start () 
    {
        // The monster-collection collider is turned off when the data manager reports IsFriend, so
        // that object stops receiving clicks.
        m_MonsterCollect.GetComponent<BoxCollider>().enabled = !CollectionDataManager.GetInstance().IsFriend;
        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            UIEventListener.Get(m_ButtonList[i]).onClick = OnButtonClick;
        }
        ActiveWindow();
	}
	
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    /// <param name="obj"></param>
    public void OnButtonClick(GameObject obj)
    {
        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            // Buttons are matched by hash code. If none matches, m_ActiveIndex keeps its value and
            // the same window is shown again.
            if (m_ButtonList[i].GetHashCode() == obj.GetHashCode())
            {
                m_ActiveIndex = i;
                break;
            }
        }
        ActiveWindow();
    }

    /// <summary>
    /// 激活 窗口
    /// </summary>
    public void ActiveWindow()
    {
        // Every tab is first set to its normal look with its window hidden. Then only the active
        // tab is switched to selected with its window shown.
        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            m_SelectState[i].SetActive(false);
            m_TabWindow[i].SetActive(false);
            m_NormalState[i].SetActive(true);
        }
        m_NormalState[m_ActiveIndex].SetActive(false);
        m_SelectState[m_ActiveIndex].SetActive(true);
        m_TabWindow[m_ActiveIndex].SetActive(true);
    }

    public void onReturnButtonClick()
    {
        NetManager.VersionReq.SendRequestVersionWithScene();
    }

    public static void CreateSoldierStar(GameObject parentPosition, int starLevel)
    {
        // Replaces the parent's first child with a new shared StarLevel object, which is set to
        // the level at 0.7 scale in the style that leaves index 0 hidden. Unity's Destroy takes
        // effect at the end of the frame, so the old star is still a child when the new one is
        // added.
        if (parentPosition.transform.childCount > 0)
        {
            Transform star = parentPosition.transform.GetChild(0);
            if (star != null)
            {
                Destroy(star.gameObject);
            }
        }
        GameObject starObj = ManagerHelper.GetResManager().GetSharedGameObject("StarLevel");
        GameObject newStar = PublicTools.NewGameObject(starObj, Vector3.zero, parentPosition);
        newStar.GetComponent<StarLevelController>().SetLevel(starLevel, true);
    }
}
