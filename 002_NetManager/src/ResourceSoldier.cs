using UnityEngine;

/// <summary>
/// A material slot of the soldier upgrade screen (slot m_Index): shows the soldier put in it, lets
/// it be dragged to another slot, and takes soldiers dropped on it, all through IResourceSoldier.
/// </summary>
public class ResourceSoldier : MonoBehaviour
{
    public int m_Index;
    public UISprite roleImage;
    public UILabel levelLabel;
    public GameObject m_EmptyTag;
    private PlayerSoldier soldier = null;
    private IResourceSoldier iResourceSoldier;

    public void SetInterface(IResourceSoldier resourceSoldier)
    {
        iResourceSoldier = resourceSoldier;
    }

    public PlayerSoldier GetSoldier()
    {
        return soldier;
    }

    public void UpdateSoldier(PlayerSoldier pSoldier)
    {
        soldier = pSoldier;
        m_EmptyTag.SetActive(pSoldier == null);
        roleImage.gameObject.SetActive(pSoldier != null);
        levelLabel.gameObject.SetActive(pSoldier != null);
        if (pSoldier != null)
        {
            roleImage.spriteName = PublicTools.GetSoldierHeadAllName(pSoldier.GetModelData().Skl, pSoldier.GetModelData().Grade);
            roleImage.MakePixelPerfect();
            levelLabel.text = "Lv." + pSoldier.lv;
        }
    }

    public void OnDrag(Vector2 delta)
    {
        if (soldier != null && iResourceSoldier.GetDraggingSoldier() == null)
        {
            iResourceSoldier.StartDragSoldier(m_Index, soldier);
        }
    }

    public void OnDrop(GameObject obj)
    {
        iResourceSoldier.DropDraggingSoldier(m_Index);
    }

    /// <summary>A release away from the slots and cards drops the drag.</summary>
    public void OnPress(bool state)
    {
        if (!state && iResourceSoldier.GetDraggingSoldier() != null
            && (UICamera.hoveredObject == null || !UICamera.hoveredObject.tag.Equals("RoleObject")))
        {
            iResourceSoldier.CancelDragSoldier();
        }
    }
}
