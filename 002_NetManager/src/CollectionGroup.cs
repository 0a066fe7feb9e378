using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A soldier family of the collection: its name, its members' heads and its reward, which the
/// player claims here (not on a friend's collection); its page redraws it on the reply.
/// </summary>
public class CollectionGroup : MonoBehaviour
{
    public UILabel m_NameLabel;
    public List<UISprite> m_MemberHeads = new List<UISprite>();
    public GameObject m_GetButton;
    public GameObject m_GotTag;
    private CollectSoldierGroupData m_Data;
    /// <summary>The groups awake: the first listens for the reward reply for its page, the last stops.</summary>
    private static int s_Awake;
    private static EventListener.CallBack s_OnReward;

    void Awake()
    {
        UIEventListener.Get(m_GetButton).onClick = OnClickGet;
        if (s_Awake++ == 0)
        {
            EventDispatcher.GetInstance().RegisterNetEventListener("connector.soldierHandler.getGroupReward", s_OnReward = OnNetGetGroupReward);
        }
    }

    void OnDestroy()
    {
        if (--s_Awake == 0)
        {
            EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.soldierHandler.getGroupReward", s_OnReward);
        }
    }

    public void Refresh(CollectSoldierGroupData data)
    {
        m_Data = data;
        SoldierFamilyDB family = ManagerHelper.GetDBDataManager().GetSoldierFamilyData(data.GroupId);
        m_NameLabel.text = family.Name;
        int[] members = { family.Member1, family.Member2, family.Member3, family.Member4, family.Member5 };
        for (int i = 0; i < m_MemberHeads.Count; i++)
        {
            SoldierBase soldier = i < members.Length ? SQLiteDataManager.GetInstance().GetSoldierData(members[i]) : null;
            m_MemberHeads[i].gameObject.SetActive(soldier != null);
            if (soldier != null)
            {
                SoldierModel model = soldier.GetModelData();
                m_MemberHeads[i].spriteName = PublicTools.GetSoldierHeadAllName(model.Skl, model.Grade);
            }
        }
        m_GetButton.SetActive(!data.IsGetReward && !CollectionDataManager.GetInstance().IsFriend);
        m_GotTag.SetActive(data.IsGetReward);
    }

    void OnClickGet(GameObject obj)
    {
        NetManager.CollectionDataReq.SendRequestGetSpecialGroupAward(m_Data.GroupId);
    }

    void OnNetGetGroupReward(EventCustom ev)
    {
        int errCode = ev.GetInt("ErrCode");
        if (errCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errCode);
            return;
        }
        NGUITools.FindInParents<SoldierGroupController>(gameObject).Refresh();
    }
}
