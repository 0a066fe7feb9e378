using UnityEngine;

/// <summary>The star help of the soldier info: a title, the help text and the soldier's stars.</summary>
public class SoldierStarHelp : MonoBehaviour
{
    public UILabel m_TitleLabel;
    public UILabel m_ContentLabel;
    public StarLevelController m_Star;

    public void Show(SoldierBase soldierBase, string title, string content)
    {
        m_TitleLabel.text = title;
        m_ContentLabel.text = content;
        m_Star.SetLevel(soldierBase.Star, false);
    }

    public void OnCloseButtonClick()
    {
        Destroy(gameObject);
    }
}
