using UnityEngine;

/// <summary>
/// A group head of the collection: the head of the group's first soldier, lit while the group is
/// selected. A click selects the group here and in the soldier strip.
/// </summary>
public class CollectionSoldierHead : MonoBehaviour
{
    public UISprite m_HeadSprite;
    public GameObject m_SelectLight;
    private CollectGroupData m_Data;

    public void Refresh(CollectGroupData data)
    {
        m_Data = data;
        RefreshSelf();
    }

    public void RefreshSelf()
    {
        if (m_Data == null)
        {
            return;
        }
        SoldierModel model = CollectionDataManager.GetInstance().SoldierDataList[m_Data.StartIndex].SoldierData.GetModelData();
        m_HeadSprite.spriteName = PublicTools.GetSoldierHeadAllName(model.Skl, model.Grade);
        m_SelectLight.SetActive(m_Data.IsSelected);
    }

    void OnClick()
    {
        SoldierHeadsController.Instance.SelectSoldierHead(m_Data);
        SoldiersController.Instance.SelectSoldiersGroup(m_Data);
    }
}
