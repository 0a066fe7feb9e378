using UnityEngine;

/// <summary>
/// A material slot of the evolve screen (m_item, how many the player owns). A click shows the
/// material and the special copies that drop it in place of panel; closing brings panel back.
/// </summary>
public class StuffController : MonoBehaviour
{
    public ItemBase m_item;
    public int m_ownedCount;
    public GameObject panel;
    public GameObject m_InfoPanel;
    public UILabel m_NameLabel;
    public UILabel m_CountLabel;
    public FromSourceController m_FromSource;

    void OnClick()
    {
        panel.SetActive(false);
        m_InfoPanel.SetActive(true);
        m_NameLabel.text = m_item.Name;
        m_CountLabel.text = m_ownedCount.ToString();
        m_FromSource.Refresh(m_item.Id);
    }

    public void OnCloseButtonClick()
    {
        m_InfoPanel.SetActive(false);
        panel.SetActive(true);
    }
}
