/*
 * Runs the battle item selection panel. On Start it shows the one return button that matches the
 * current battle's InstanceName; for main-line battles it also fills in the level number, the
 * level name and the grid of soldiers the stage can drop. The children under battleItemNode are
 * BattleItemSelectBox cards. Next sends their selected prop skill ids to itemSelectCallback, and
 * Return calls returnCallback; the owning prepare screen assigns both. The static Instance points
 * at the most recently awakened panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BattleItemSelectController : MonoBehaviour {

    public delegate void ReturnDelegate();

    public UILabel levelIndexLabel;
    public UILabel levelNameLabel;

    public GameObject dropNode;
    public UIGrid dropGrid;

    public GameObject battleItemNode;

    public static BattleItemSelectController Instance = null;

    public ReturnDelegate returnCallback;
    public Action<List<int>> itemSelectCallback;

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        // Each return button is looked up by child name, so all six must exist. All are hidden
        // first so that at most one ends up visible; a battle type that matches no branch leaves
        // none visible.
        GameObject returnButton = transform.FindChild("ReturnButton").gameObject;
        GameObject returnFriend = transform.FindChild("ReturnFriend").gameObject;
        GameObject returnPVP = transform.FindChild("ReturnPVP").gameObject;
        GameObject returnSpecial = transform.FindChild("ReturnSpecial").gameObject;
        GameObject returnEndLess = transform.FindChild("ReturnEndLess").gameObject;
        GameObject returnBoss = transform.FindChild("ReturnBoss").gameObject;

        returnButton.SetActive(false);
        returnFriend.SetActive(false);
        returnPVP.SetActive(false);
        returnSpecial.SetActive(false);
        returnEndLess.SetActive(false);
        returnBoss.SetActive(false);

        string battleType = FightDataManager.Instance().CurrentBattle.InstanceName;
        if (battleType == NormalFight.Name) // 00主线
        {
            returnButton.SetActive(true);
            UpdateLevelBaseInfo();
            UpdateDropSoldiers();
        }
        else
        {
            // Other battle types hide the drop list and the level name but leave the level index
            // label as it is.
            dropNode.SetActive(false);
            levelNameLabel.gameObject.SetActive(false);
            if(battleType == FriendFight.Name || battleType == StageFight.Name)// 17.18
            {
                returnFriend.SetActive(true);
            }
            else if (battleType == PVPFight.Name || battleType == NoFriend.Name)// 07.11
            {
                returnPVP.SetActive(true);
            }
            else if (battleType == SpecialFight.Name)// 02
            {
                returnSpecial.SetActive(true);
            }
            else if (battleType == EndLessFight.Name) // 10
            {
                returnEndLess.SetActive(true);
            }
            else if (battleType == BossFight.Name) // 14
            {
                returnBoss.SetActive(true);
            }
        }
	}

	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// If no callback is assigned, the click does nothing.
    /// </summary>
    public void OnNextButtonClick()
    {
        if(itemSelectCallback != null){
            itemSelectCallback(GetSelectedBattleItems());
        }
    }

    public void OnReturnButtonClick()
    {
        if (returnCallback != null){
            returnCallback();
        }
    }

    void UpdateLevelBaseInfo()
    {
        int stageId = PlayerDataManager.GetInstance().GetBattleStageID();
        CopiesDB dbData = SQLiteDataManager.GetInstance().GetCopiesDBData(stageId);
        // A stage missing from the copies table only logs a message and leaves both labels
        // unchanged.
        if(dbData == null){
            Debug.Log("Can not found copies data!ID:" + stageId.ToString());
            return;
        }
        levelIndexLabel.text = dbData.Id.ToString();
        levelNameLabel.text = dbData.Name;
    }

    
    void UpdateDropSoldiers()
    {
        int stageId = PlayerDataManager.GetInstance().GetBattleStageID();
        // Only the stage's soldier-type drops are listed.
        List<CopiesItem> itemList = SQLiteDataManager.GetInstance().GetCopiesItem(stageId, (int)EItemType.Soldier);
        List<SoldierBase> soldierList = new List<SoldierBase>();
        for (int i = 0; i < itemList.Count; i++)
        {
            SoldierBase soldierBase = SQLiteDataManager.GetInstance().GetSoldierData(itemList[i].GoodsId);
            // Drops without soldier data are logged by item Id and skipped, so the grid shows
            // fewer icons.
            if (soldierBase != null)
            {
                soldierList.Add(soldierBase);
            }
            else
            {
                Debug.Log("Can not found soldier base data!ID:" + itemList[i].Id.ToString());
            }
        }
        // Sorts by Star in descending order: stars 3, 5, 4 become 5, 4, 3.
        soldierList.Sort((x, y) => y.Star - x.Star);

        // Fills the grid children in order, and each child needs a DropSoldierIcon. Extra children
        // are hidden, and soldiers beyond the child count are not shown.
        for (int i = 0; i < dropGrid.transform.childCount; i++)
        {
            if (i < soldierList.Count){
                dropGrid.transform.GetChild(i).gameObject.SetActive(true);
                dropGrid.transform.GetChild(i).GetComponent<DropSoldierIcon>().UpdateSoldier(
                    soldierList[i].GetModelData(),soldierList[i].Star);
            }
            else{
                dropGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        dropGrid.Reposition();
    }


    /// <summary>
    /// Every child of battleItemNode must carry a BattleItemSelectBox. The result holds the
    /// PropSkill Id of each selected card in child order; with nothing selected it is an empty
    /// list, not null.
    /// </summary>
    List<int> GetSelectedBattleItems()
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < battleItemNode.transform.childCount; i++)
        {
            BattleItemSelectBox box = battleItemNode.transform.GetChild(i).GetComponent<BattleItemSelectBox>();
            if (box.GetSelectState()){
                ids.Add(box.GetPropSkillData().Id);
            }
        }
        return ids;
    }

    /// <summary>
    /// For each card holding an advance purchase, adds its cost to gold and lowers the owned count
    /// of its type by one.
    /// </summary>
    void CancelPresellBattleItems()
    {
        for (int i = 0; i < battleItemNode.transform.childCount; i++)
        {
            BattleItemSelectBox box = battleItemNode.transform.GetChild(i).GetComponent<BattleItemSelectBox>();
            if (box.GetPresellState()){
                PropSkill propSkillDta = box.GetPropSkillData();
                PlayerDataManager.GetInstance().AddPlayerGold(propSkillDta.CostNum);
                PlayerDataManager.GetInstance().AddPlayerPropSkillByType(propSkillDta.Type, -1);
            }
        }
    }
}
