using UnityEngine;

/// <summary>The level help of the soldier info: the soldier's name, its level of the max and the help text.</summary>
public class SoldierLvHelp : MonoBehaviour
{
    public UILabel m_NameLabel;
    public UILabel m_LevelLabel;
    public UILabel m_ContentLabel;

    public void Show(PlayerSoldier soldier, SoldierBase soldierBase, string content)
    {
        m_NameLabel.text = soldierBase.Name;
        m_LevelLabel.text = soldier.lv + "/" + soldier.maxLv;
        m_ContentLabel.text = content;
    }

    public void OnCloseButtonClick()
    {
        Destroy(gameObject);
    }
}
