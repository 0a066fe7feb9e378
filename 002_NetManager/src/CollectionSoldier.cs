using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A soldier cell of the collection strip: head, name and stars, a mask until the player has
/// collected the soldier, its group's selection frame (IsSelected 1 first, 2 middle, 3 last,
/// 4 single) drawn at Depth, and the button of its max-level diamond reward (Reward 1 ready,
/// 2 taken; none on a friend's collection).
/// </summary>
public class CollectionSoldier : MonoBehaviour
{
    public UISprite m_HeadSprite;
    public UILabel m_NameLabel;
    public StarLevelController m_Star;
    public GameObject m_NotGetMask;
    public List<UISprite> m_SelectFrames = new List<UISprite>();
    public GameObject m_RewardButton;
    public GameObject m_RewardGot;
    private CollectSoldierData m_Data;

    void Awake()
    {
        UIEventListener.Get(m_RewardButton).onClick = OnClickReward;
    }

    public void Refresh(CollectSoldierData data)
    {
        m_Data = data;
        RefreshSelf();
    }

    public void RefreshSelf()
    {
        // Cells the strip has not filled yet have nothing to show.
        if (m_Data == null)
        {
            return;
        }
        SoldierBase soldier = m_Data.SoldierData;
        SoldierModel model = soldier.GetModelData();
        m_HeadSprite.spriteName = PublicTools.GetSoldierHeadAllName(model.Skl, model.Grade);
        m_NameLabel.text = soldier.Name;
        m_Star.SetLevel(soldier.Star, false);
        for (int i = 0; i < m_SelectFrames.Count; i++)
        {
            m_SelectFrames[i].gameObject.SetActive(m_Data.IsSelected == i + 1);
            m_SelectFrames[i].depth = m_Data.Depth;
        }

        CollectionSoldierData collected = null;
        List<CollectionSoldierData> collectedList = PlayerDataManager.GetInstance().CollectionDataList.Value;
        for (int i = 0; i < collectedList.Count; i++)
        {
            if (collectedList[i].SId == soldier.Id)
            {
                collected = collectedList[i];
                break;
            }
        }
        m_NotGetMask.SetActive(collected == null);
        m_RewardButton.SetActive(collected != null && collected.Reward == 1 && !CollectionDataManager.GetInstance().IsFriend);
        m_RewardGot.SetActive(collected != null && collected.Reward == 2);
    }

    void OnClickReward(GameObject obj)
    {
        SoldiersController.Instance.GetSoldierReward(this, m_Data);
    }
}
