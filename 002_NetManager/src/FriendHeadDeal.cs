/*
 * Shows a stage's head icon for the friends listed there and opens the friend list for that stage.
 * SetFriendInfoDeal stores the list and stage id and shows the first friend's head. A click fills
 * InstanceScene's stage panel with one FriendHeadStageInfo row per stored friend.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendHeadDeal : MonoBehaviour
{
    public List<Friend> m_friendInfo = new List<Friend>();
    public UITexture m_statgeHead;
    public UISprite m_statgeHeadNew;
    private int levelId;
    // Use this for initialization
    void Awake()
    {

    }

    void OnDestroy()
    {

    }

    /// <summary>
    ///  设置界面数据
    /// </summary>
    /// <param name="FrInfo"></param>
    public void SetFriendInfoDeal(List<Friend> FrInfo, int levelIdTemp)
    {
        m_friendInfo = FrInfo;
        levelId = levelIdTemp;
        // An empty list leaves the head texture unchanged.
        if (m_friendInfo.Count > 0)
        {
            m_statgeHead.mainTexture = PublicTools.GetPlayerHeadImage(m_friendInfo[0].headId);
        }
    }
    /// <summary>
    /// 查看好友信息
    /// </summary>
    public void ClickHeadBut()
    {
        GameObject parantObj = InstanceScene.instince.FriendInfoGrid.gameObject;
        // The panel title is formatted with the stored stage id before the panel is shown.
        InstanceScene.instince.m_stageValue.text = Localization.Format("Friend_FriendHeadDeal_stage", levelId);
        InstanceScene.instince.FriendStagePanel.SetActive(true);
        List<Friend> tempList = transform.GetComponent<FriendHeadDeal>().m_friendInfo;
        GameObject FriendStageHeadInfoObj = GetLuaBehaviour.LuaInstance.GetGameObject("FriendStageHeadInfo");
        for (int i = 0; i < tempList.Count; i++)
        {
            GameObject FriendStageHeadInfo = PublicTools.NewGameObject(FriendStageHeadInfoObj, Vector3.zero, parantObj);
            FriendHeadStageInfo stageHeadInfo = FriendStageHeadInfo.GetComponent<FriendHeadStageInfo>();
            stageHeadInfo.SetFriendInfoDeal(tempList[i]);
        }
        InstanceScene.instince.FriendInfoGrid.Reposition();
    }
}
