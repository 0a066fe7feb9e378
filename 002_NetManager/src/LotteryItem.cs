/*
 * Represents one cell of the lottery strip. Create loads a prefab chosen by the item's type and
 * parents it with the parent's layer. It then fills the cell through UpdateInfo, or returns null
 * for null data. UpdateInfo keeps the item so GetItemData can be compared later, and sets labels
 * and sprites for each known type. Equipment also sets its star display.
 */
using UnityEngine;
using System;

public class LotteryItem : MonoBehaviour
{

    public UISprite image;
    public UIGrid starGrid;
    public UISprite starTag;
    public UISprite icon;

    public UILabel name;
    // Use this for initialization

    private CommonItem itemData;
    void Start()
    {

    }

    // Update is called once per frame  
    void Update()
    {

    }

    public static LotteryItem Create(GameObject parent, CommonItem itemData)
    {
        if (itemData == null)
        {
            return null;
        }
        // The prefab name comes from the type number: type 5 gives "LotteryItem_5". Each type
        // shown in the lottery therefore needs its own prefab carrying this component.
        string path = "LotteryItem_" + itemData.Type;
        GameObject Go = GetLuaBehaviour.LuaInstance.GetGameObject(path);
        GameObject obj = PublicTools.NewGameObject(Go, Vector3.zero, parent);
        obj.layer = parent.layer;
        LotteryItem item = obj.GetComponent<LotteryItem>();
        item.UpdateInfo(itemData);
        return item;
    }

    public void UpdateInfo(CommonItem item)
    {
        itemData = item;
        // For any type not listed, the data is still stored but the view is left as the prefab
        // built it.
        switch (item.Type)
        {
            case 3:
                // This type shows only the amount: Num 200 gives "+200".
                name.text = "+" + item.Num;
                break;
            case 6: //道具
                // The KeyId is looked up in a different table for each type, so it must be an id
                // in that type's table.
                PropSkill propSkill = ManagerHelper.GetDBDataManager().GetPropSkillData(item.KeyId);
                icon.spriteName = PublicTools.GetBattleItemIcon(propSkill.SkIcon);
                name.text = propSkill.Name;
                break;
            case 5: //士兵 
                SoldierBase soldierData = ManagerHelper.GetDBDataManager().GetSoldierBase(item.KeyId);
                image.spriteName = PublicTools.GetSoldierHeadAllName(soldierData.GetModelData().Skl, soldierData.GetModelData().Grade);
                image.MakePixelPerfect();
                name.text = soldierData.Name;
                break;
            case 7:
                ItemBase itemBase = ManagerHelper.GetDBDataManager().GetItemBase(item.KeyId);
                icon.spriteName = "CL_" + Convert.ToString(itemBase.Icon);
                name.text = itemBase.Name;
                break;
            case 13:
                EquipmentDataDB equipmentData = ManagerHelper.GetDBDataManager().GetEquipmentData(item.KeyId);
                image.spriteName = "Equipment_icon_" + Convert.ToString(equipmentData.Icon);
                name.text = equipmentData.Name;
                UpdateStars(equipmentData.Star);
                break;
        }
    }

    public CommonItem GetItemData()
    {
        return itemData;
    }

    private void UpdateStars(int star)
    {
        // Above five stars, a single tag sprite replaces the grid. Its suffix is star - 4, so 7
        // stars gives "Public_stars_03".
        if(star> 5)
        {
            starTag.gameObject.SetActive(true);
            starGrid.gameObject.SetActive(false);
            starTag.spriteName = "Public_stars_0" + Convert.ToString(star - 4);
        }
        else
        {
            starTag.gameObject.SetActive(false);
            starGrid.gameObject.SetActive(true);
            for (int i = 0; i < starGrid.transform.childCount; i++)
            {
                // Shows the first star children: star 3 with five children turns on the first
                // three.
                starGrid.transform.GetChild(i).gameObject.SetActive(i < star);
            }
            starGrid.Reposition();
        }

    }
}
