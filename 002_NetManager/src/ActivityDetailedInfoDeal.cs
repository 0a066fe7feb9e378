/*
 * Builds the row of reward icons for a TaskDB. RewardShow destroys the existing children, resets
 * the horizontal offset and calls SetReward for the four item slots in order. SetReward creates
 * the prefab mapped from the item type and fills its label or icon from the matching data table.
 * It places the result at slot index times 80 plus the running offset, so a skipped slot leaves a
 * gap.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityDetailedInfoDeal : MonoBehaviour {


    /// <summary>
    /// Extra x shift added to later slots; it grows by 10 after each soldier reward within one
    /// RewardShow call.
    /// </summary>
    float _offset = 0;

    /// <summary>
    /// Maps item type codes to prefab names in the "Activity" module; SetReward skips any type not
    /// listed here, such as 8.
    /// </summary>
    public Dictionary<int, string> PrefabName = new Dictionary<int, string>()
    {
        {0,"Reward_Power"},
        {1,"Reward_SpPower"},
        {2,"Reward_Diamond"},
        {3,"Reward_Gold"},
        {4,"Reward_FriendShip"},
        {5,"Reward_Solider"},
        {6,"Reward_Skill"},
        {7,"Reward_Item"},
        {9,"Reward_Exp"},
        {13,"Reward_Equip"}
    };

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Children are copied to a list first, then destroyed; Unity's Destroy takes effect after the
    /// current update, so the old objects remain children until then.
    /// </summary>
    public void RemoveAllChildren()
    {
        List<GameObject> goList = new List<GameObject>();
        for (int i = 0; i < transform.childCount; i++)
        {
            goList.Add(transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < goList.Count; i++)
        {
            Destroy(goList[i]);
        }
    }


    public void RewardShow(TaskDB rewardInfo)
    {
        RemoveAllChildren();
        // Reset before slot 0 so soldier shifts from an earlier refresh do not carry over.
        _offset = 0f;
        SetReward(0,rewardInfo.ItemT1,rewardInfo.ItemId1,rewardInfo.ItemNum1);
        SetReward(1,rewardInfo.ItemT2,rewardInfo.ItemId2,rewardInfo.ItemNum2);
        SetReward(2,rewardInfo.ItemT3,rewardInfo.ItemId3,rewardInfo.ItemNum3);
        SetReward(3,rewardInfo.ItemT4,rewardInfo.ItemId4,rewardInfo.ItemNum4);
    }

    /// <summary>
    /// 设置单个奖励
    /// </summary>
    /// <param name="index">索引</param>
    /// <param name="itemType">itemT类型</param>
    /// <param name="itemId">ID</param>
    /// <param name="itemNum">数量</param>
    public void SetReward(int index,int itemType,int itemId, int itemNum)
    {
        // -1 marks an empty slot; nothing is created and the offset does not change.
        if(itemType == -1)
        {
            return;
        }

        if (!PrefabName.ContainsKey(itemType))
        {
            return;
        }
        GameObject rewardObj = NGUITools.AddChild(this.gameObject, LuaFramework.Util.LoadModulePrefab("Activity", PrefabName[itemType]));
        // Currency-like types only show the count with a leading space. Soldiers use a head sprite
        // from model Skl and Grade and a frame from Star. Skills show the count and a prop icon.
        // Items show star, name and count. Type 13 shows the equipment icon and stars.
        switch (itemType)
        {
            case (int)EItemType.Power://体力
            case (int)EItemType.SpecialPower://精力
            case 2://钻石
            case (int)EItemType.Gold://金币
            case (int)EItemType.FriendShip://友情
            case (int)EItemType.EXP://经验
                {
                    rewardObj.GetComponentInChildren<UILabel>().text = " " + itemNum;
                }break;
            case (int)EItemType.Soldier:
                {
                    SoldierBase sd = SQLiteDataManager.GetInstance().GetSoldierData(itemId);
                    rewardObj.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = sd.GetModelData().Skl + "_head_" + sd.GetModelData().Grade;
                    rewardObj.transform.FindChild("Back").GetComponent<UISprite>().spriteName = "Public_head_kuang_0" + sd.Star;
                }break;
            case (int)EItemType.Skill:
                {
                    rewardObj.GetComponentInChildren<UILabel>().text = " " + itemNum;
                    PropSkill ps = ManagerHelper.GetDBDataManager().GetPropSkillData(itemId);
                    rewardObj.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "Prop_skill_0" + ps.SkIcon;
                }break;
            case (int)EItemType.Item:
                {
                    ItemBase ib = ManagerHelper.GetDBDataManager().GetItemBase(itemId);
                    rewardObj.GetComponentInChildren<UILabel>().text = " " + ib.Star + " " + ib.Name + " " + itemNum;
                    rewardObj.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "CL_" + ib.Icon;
                }break;
            case 13:
                {
                    EquipmentDataDB db = ManagerHelper.GetDBDataManager().GetEquipmentData(itemId);
                    rewardObj.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = "Equipment_icon_" + db.Icon;
                    PublicTools.CreateSoldierStar(rewardObj.transform.FindChild("Box").gameObject,db.Star,new Vector3(4,0,0),false);
                }break;
        }
        if (rewardObj != null)
        {
            // Example: slot 0 is a soldier and slot 1 an item; the soldier goes to x 0, the offset
            // becomes 10, and the item goes to 80 + 10 = 90.
            rewardObj.transform.localPosition = new Vector3(index * 80 + _offset, 0);
        }

        // The shift is added after placement, so it moves only the slots after the soldier.
        if (itemType == (int)EItemType.Soldier)
        {
            _offset += 10f;
        }
    }
    
}
