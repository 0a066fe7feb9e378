using UnityEngine;

/// <summary>A monster cell of the collection: head, name and the boss tag.</summary>
public class CollectionMonster : MonoBehaviour
{
    public UISprite m_HeadSprite;
    public UILabel m_NameLabel;
    public GameObject m_BossTag;

    public void Refresh(CollectMonsterData data)
    {
        SoldierModel model = data.MonsterData.GetModelData();
        m_HeadSprite.spriteName = PublicTools.GetSoldierHeadAllName(model.Skl, model.Grade);
        m_NameLabel.text = model.Name;
        m_BossTag.SetActive(data.MonsterData.IsBoss == 1);
    }
}
