/*
 * Shows a soldier's level, attack and HP before and after a change, in a panel built from a prefab
 * under a parent. Both public entry points go through Show and differ only in the prefab name they
 * fetch from the Lua behaviour. Show instantiates that prefab at the origin under the parent,
 * takes its CompoundResultView and fills the labels from the two soldiers.
 */
using UnityEngine;

/// <summary>
/// The result of a soldier upgrade (or star-up): the soldier's level, attack and HP before and
/// after, side by side. Closing it destroys it.
/// </summary>
public class CompoundResultView : MonoBehaviour
{
    public UISprite roleImage;
    public UILabel nameLabel;
    public UILabel oldLevelLabel;
    public UILabel newLevelLabel;
    public UILabel oldAtkLabel;
    public UILabel newAtkLabel;
    public UILabel oldHpLabel;
    public UILabel newHpLabel;

    public static CompoundResultView ShowCompoundResult(GameObject parent, PlayerSoldier oldSoldier, PlayerSoldier newSoldier)
    {
        return Show("CompoundResult", parent, oldSoldier, newSoldier);
    }

    public static CompoundResultView ShowCompoundEvolveResult(GameObject parent, PlayerSoldier oldSoldier, PlayerSoldier newSoldier)
    {
        return Show("CompoundEvolveResult", parent, oldSoldier, newSoldier);
    }

    private static CompoundResultView Show(string prefabName, GameObject parent, PlayerSoldier oldSoldier, PlayerSoldier newSoldier)
    {
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject(prefabName);
        GameObject obj = PublicTools.NewGameObject(prefab, Vector3.zero, parent);
        // The prefab's root must carry a CompoundResultView; otherwise view is null and the
        // UpdateInfo call throws.
        CompoundResultView view = obj.GetComponent<CompoundResultView>();
        view.UpdateInfo(oldSoldier, newSoldier);
        return view;
    }

    public void UpdateInfo(PlayerSoldier oldSoldier, PlayerSoldier newSoldier)
    {
        // The head sprite and the name come only from the new soldier; the old soldier supplies
        // just the old level, attack and HP.
        roleImage.spriteName = PublicTools.GetSoldierHeadAllName(newSoldier.GetModelData().Skl, newSoldier.GetModelData().Grade);
        // Resizes the sprite to the size of the head just assigned.
        roleImage.MakePixelPerfect();
        nameLabel.text = newSoldier.GetBaseData().Name;
        oldLevelLabel.text = "Lv." + oldSoldier.lv;
        newLevelLabel.text = "Lv." + newSoldier.lv;
        oldAtkLabel.text = oldSoldier.SoldierAtk.ToString();
        newAtkLabel.text = newSoldier.SoldierAtk.ToString();
        oldHpLabel.text = oldSoldier.SoldierHP.ToString();
        newHpLabel.text = newSoldier.SoldierHP.ToString();
    }

    public void OnCloseButtonClick()
    {
        Destroy(gameObject);
    }
}
