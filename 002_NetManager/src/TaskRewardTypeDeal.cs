using System.Collections.Generic;
using LuaFramework;
using UnityEngine;

#if UNITY_5
public class TaskRewardTypeDeal : MonoBehaviour
{
	public List<GameObject> m_RewardTypeObj;


	void Start ()
	{
	}


	void Update ()
	{		
	}

	public void RewardShow(TaskDB rewardInfo)
	{
        this.ResetData();

        float halfWeith=0;
        float totleWeith=0;
        GameObject rewardObj=null;
        for(int i=0;i<4;i++)
        {
            int rewardType = -100;
            int itemId = -100;
            int rewardNum = -100;
            if (i == 0)
            {
                rewardType = rewardInfo.ItemT1;
                itemId = rewardInfo.ItemId1;
                rewardNum = rewardInfo.ItemNum1;
            }
            if (i == 1)
            {
                rewardType = rewardInfo.ItemT2;
                itemId = rewardInfo.ItemId2;
                rewardNum = rewardInfo.ItemNum2;
            }
            if (i == 2)
            {
                rewardType = rewardInfo.ItemT3;
                itemId = rewardInfo.ItemId3;
                rewardNum = rewardInfo.ItemNum3;
            }
            if (i == 3)
            {
                rewardType = rewardInfo.ItemT4;
                itemId = rewardInfo.ItemId4;
                rewardNum = rewardInfo.ItemNum4;
            }
            if (rewardType == -1)
            {
                continue;
            }
            totleWeith += halfWeith;

            GameObject rewardObjNode = null;

            if (rewardType == (int)EItemType.Power)
            {
                rewardObjNode = TaskPanelController.Instance.gameObject.GetComponent<LuaBehaviour>().GetGameObject("NodePower");
                rewardObj=PublicTools.NewGameObject(rewardObjNode, Vector3.zero, transform.gameObject);
            
                rewardObj.transform.FindChild("Label").GetComponent<UILabel>().text = " " + rewardNum;
                halfWeith = rewardObj.GetComponent<BoxCollider>().size.x;
            }
            else if (rewardType == (int)EItemType.SpecialPower)
            {
                rewardObjNode = TaskPanelController.Instance.gameObject.GetComponent<LuaBehaviour>().GetGameObject("NodeSpPower");
                rewardObj = PublicTools.NewGameObject(rewardObjNode, Vector3.zero, transform.gameObject);

                rewardObj.transform.FindChild("Label").GetComponent<UILabel>().text = " " + rewardNum;
                halfWeith = rewardObj.GetComponent<BoxCollider>().size.x;
            }
            else if (rewardType == (int)EItemType.SpecialSp)
            {
                rewardObjNode = TaskPanelController.Instance.gameObject.GetComponent<LuaBehaviour>().GetGameObject("NodeSpPower");
                rewardObj = PublicTools.NewGameObject(rewardObjNode, Vector3.zero, transform.gameObject);

                rewardObj.transform.FindChild("Label").GetComponent<UILabel>().text = " " + rewardNum;
                halfWeith = rewardObj.GetComponent<BoxCollider>().size.x;
            }
            else if (rewardType == (int)EItemType.Gold)
            {
                rewardObjNode = TaskPanelController.Instance.gameObject.GetComponent<LuaBehaviour>().GetGameObject("NodeGold");
                rewardObj = PublicTools.NewGameObject(rewardObjNode, Vector3.zero, transform.gameObject);

                rewardObj.transform.FindChild("Label").GetComponent<UILabel>().text = " " + rewardNum;
                halfWeith = rewardObj.GetComponent<BoxCollider>().size.x;
            }
            else if (rewardType == (int)EItemType.FriendShip)
            {
                rewardObjNode = TaskPanelController.Instance.gameObject.GetComponent<LuaBehaviour>().GetGameObject("NodeFriendShip");
                rewardObj = PublicTools.NewGameObject(rewardObjNode, Vector3.zero, transform.gameObject);

                rewardObj.transform.FindChild("Label").GetComponent<UILabel>().text = " " + rewardNum;
                halfWeith = rewardObj.GetComponent<BoxCollider>().size.x;
            }
            else if (rewardType == (int)EItemType.Soldier)
            {
                rewardObjNode = TaskPanelController.Instance.gameObject.GetComponent<LuaBehaviour>().GetGameObject("NodeSolider");
                rewardObj = PublicTools.NewGameObject(rewardObjNode, Vector3.zero, transform.gameObject);

                SoldierBase soldierBase= SQLiteDataManager.GetInstance().GetSoldierData(itemId);
                string soldierName= PublicTools.GetSoldierName(soldierBase.Star)+soldierBase.Name+" ";
                rewardObj.transform.FindChild("Label").GetComponent<UILabel>().text = " " + soldierName+rewardNum;
                halfWeith = rewardObj.GetComponent<BoxCollider>().size.x;
            }
            else if (rewardType == (int)EItemType.Skill)
            {               
                rewardObjNode = TaskPanelController.Instance.gameObject.GetComponent<LuaBehaviour>().GetGameObject("NodeSkill"+itemId);
                rewardObj = PublicTools.NewGameObject(rewardObjNode, Vector3.zero, transform.gameObject);

                rewardObj.transform.FindChild("Label").GetComponent<UILabel>().text = " " + rewardNum;
                halfWeith = rewardObj.GetComponent<BoxCollider>().size.x;
            }
            else if (rewardType == (int)EItemType.Item)
            {
                rewardObjNode = TaskPanelController.Instance.gameObject.GetComponent<LuaBehaviour>().GetGameObject("NodeItem");
                rewardObj = PublicTools.NewGameObject(rewardObjNode, Vector3.zero, transform.gameObject);

                ItemBase itemBase = ManagerHelper.GetDBDataManager().GetItemBase(itemId);
                string itemName = itemBase.Star + " " + itemBase.Name + " ";
                rewardObj.transform.FindChild("Label").GetComponent<UILabel>().text = " " + itemName + rewardNum;
                halfWeith = rewardObj.GetComponent<BoxCollider>().size.x;
            }
            else if (rewardType == (int)EItemType.Hero)
            {
                halfWeith = 0;
                continue;
            }
            else if (rewardType == (int)EItemType.EXP)
            {
                rewardObjNode = TaskPanelController.Instance.gameObject.GetComponent<LuaBehaviour>().GetGameObject("NodeExp");
                rewardObj = PublicTools.NewGameObject(rewardObjNode, Vector3.zero, transform.gameObject);

                rewardObj.transform.FindChild("Label").GetComponent<UILabel>().text =  " " + rewardNum;
                halfWeith = rewardObj.GetComponent<BoxCollider>().size.x;
            }
            else if (rewardType == (int)EItemType.Medai)
            {
                halfWeith = 0;
                continue;
            }
            else
            {
                halfWeith = 0;
                continue;
            }

            if (i != 0)
            {
                rewardObj.transform.localPosition = new Vector3(totleWeith, 0, 0);
            }
            rewardObj.SetActive(true);

        }

	}

    public void ResetData()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

}
#endif
