/*
 * Shows one battle prop skill as a card the player can toggle, and buys it in advance when the
 * player selects it without owning any. InitInfo runs from Start: it loads the highest-level prop
 * skill for the current dup and this box's itemType, fills in the icon, price and description,
 * then restores the selection saved in PlayerDataManager. Every selection change goes through
 * SetSelectState, which checks funds. SetSelectState then calls UpdateNum, which charges or
 * refunds the cost and records it in the shared "TempDiamond" counter, and UpdateSelectStateShow,
 * which restyles the card. The presell flag records that this box has charged the player and not
 * yet refunded.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BattleItemSelectBox : MonoBehaviour 
{
	public UISprite icon;
    public UILabel numLabel;
    public UILabel description;
    public UISprite freeTag;
    public UILabel costLabel;
    public UISprite selectTag;
    public UISprite selectTagBg;
    public UISprite background;
    public UISprite light;
    /// <summary>
    /// Prop skill type, set in the inspector. InitInfo reads it during Start, so it must be set
    /// before then.
    /// </summary>
    public int itemType;

    private bool selectState;
    /// <summary>
    /// True while this box holds a paid advance purchase. UpdateNum uses it so that a purchase is
    /// charged once and refunded once.
    /// </summary>
    private bool presell;

    private PropSkill propSkillData;

    /// <summary>
    /// Copied from the prop skill in InitInfo. As the branch comments mark, 3 is gold and 2 is
    /// diamond; any other value skips both the funds check and the charge.
    /// </summary>
    private int m_CostType;

	// Use this for initialization
	void Start () {
        InitInfo();
	}

    // Update is called once per frame
    void Update () {
	
	}

    public bool GetSelectState()
    {
        return selectState;
    }


    // get data
    public PropSkill GetPropSkillData()
    {
        return propSkillData;
    }

    // click event
    public void OnClick()
    {
        SetSelectState(!selectState);
    }

    public void SetSelectState(bool state)
    {
        //点亮检测
        int propSkillNum = PlayerDataManager.GetInstance().GetPropSkillNum(itemType);
        // Only selecting an item the player has none of needs funds; deselecting, or selecting an
        // owned item, goes straight through. On a shortfall the method returns before selectState
        // changes, so the card stays unselected.
        if(state && propSkillNum <= 0)
        {
            int cost = propSkillData.CostNum;
            if (m_CostType == 3) //金币
            {
                int curMoney = ManagerHelper.GetGameDataManager().GetPlayerInfo().Gold;
                if (curMoney - cost < 0)
                {
                    UIMessageBox.ShowInfoBox("@warn_money_gold");
                    return;
                }
            }
            else if (m_CostType == 2) //钻石
            {
                int curDiamond = ManagerHelper.GetGameDataManager().GetPlayerInfo().Diamond;
                if (curDiamond - cost < 0)
                {
                    UIMessageBox.ShowInfoBox("@warn_money_diamonds");
                    return;
                }
            }
        }

        selectState = state;
        // UpdateNum must run after selectState is set, because it decides from the new state
        // whether to charge or refund.
        UpdateNum();
        UpdateSelectStateShow();
    }
    // get state
    public bool GetPresellState()
    {
        return presell;
    }

    // init
    public void InitInfo()
    {
        int dupId = ManagerHelper.GetGameDataManager().GetPlayerInfo().DupNow;
        // The price and cost type come from the highest-level entry for the current dup, not from
        // the player's stock.
        propSkillData = ManagerHelper.GetDBDataManager().GetMaxLevelPropSkill(dupId, itemType);
        m_CostType = propSkillData.CostType;

        icon.spriteName = PublicTools.GetBattleItemIcon(propSkillData.SkIcon);
        int num = PlayerDataManager.GetInstance().GetPropSkillNum(itemType);
        // If the player owns any, the free tag shows. If not, the cost label with a currency icon
        // shows instead, and that label must have a child named Icon.
        if (num > 0){
            freeTag.gameObject.SetActive(true);
            costLabel.gameObject.SetActive(false);
        }
        else{
            freeTag.gameObject.SetActive(false);
            costLabel.gameObject.SetActive(true);

            UISprite moneyIcon = costLabel.transform.FindChild("Icon").GetComponent<UISprite>();
            if (m_CostType == 3) //金币
            {
                moneyIcon.spriteName = "MailReward_3";
                moneyIcon.SetDimensions(50, 50);
            }
            else if (m_CostType == 2) //钻石
            {
                moneyIcon.spriteName = "MailReward_2";
                moneyIcon.SetDimensions(50, 50);
            }
            costLabel.text = propSkillData.CostNum.ToString();
        }
        description.text = propSkillData.SkDesc;

        List<int> selectList = PlayerDataManager.GetInstance().GetPropSkillInBattle();
        // A null stored list leaves the card unselected. Restoring a true state goes through the
        // same funds check and advance purchase as a click.
        if (selectList != null){
            SetSelectState(selectList.Contains(itemType));
        }
        else{
            SetSelectState(false);
        }
    }

    void UpdateNum()
    {
        int num = PlayerDataManager.GetInstance().GetPropSkillNum(itemType);
        // A paid advance purchase is not in stock, so it is taken off the owned count. This keeps
        // num at -1 and prevents a second charge. Example: owning 0, the first select charges and
        // sets presell; a later select sees num -1 and charges nothing.
        if (presell){
            num--;
        }
        if (selectState) //选中
        {
            // Buys only when none are owned and no purchase is pending. The cost is subtracted
            // from gold or diamonds and added to "TempDiamond", so the prepare screen can return
            // it if the player backs out.
            if (num == 0 && !presell){
                presell = true;

                if(m_CostType == 3) //金币
                {
                    PlayerDataManager.GetInstance().AddPlayerGold(-propSkillData.CostNum);
                }
                else if (m_CostType == 2)   //钻石
                {
                    PlayerDataManager.GetInstance().AddPlayerDiamond(-propSkillData.CostNum);
                }

                SceneShardData.GetInstance().AddInt("TempDiamond", propSkillData.CostNum);
            }
        }
        else //未选中
        {
            // Deselecting undoes a pending purchase: the cost goes back to the same currency and
            // comes off "TempDiamond".
            if (presell){
                presell = false;

                if (m_CostType == 3) //金币
                {
                    PlayerDataManager.GetInstance().AddPlayerGold(propSkillData.CostNum);
                }
                else if (m_CostType == 2)   //钻石
                {
                    PlayerDataManager.GetInstance().AddPlayerDiamond(propSkillData.CostNum);
                }

                SceneShardData.GetInstance().AddInt("TempDiamond", -propSkillData.CostNum);
            }
        }
        // showNum is the count left after this battle uses one. Example: owning 2 and selected
        // shows 1. Owning 0 gives num 0 or -1, so the label is hidden.
        int showNum = num;
        if (selectState){
            showNum--;
        }
        numLabel.text = showNum.ToString();
        numLabel.gameObject.SetActive(num > 0);
    }

    void UpdateSelectStateShow()
    {
        selectTag.gameObject.SetActive(selectState);
        light.gameObject.SetActive(selectState);
        if (selectState){
            Color color = new Color(116f / 255, 68f / 255, 16f / 255);
            description.color = color;
            freeTag.spriteName = "Instance_free_02";
            costLabel.effectColor = color;
            selectTagBg.spriteName = "Instance_kuang_1";
            background.spriteName = "Instance_diban_2";
        }
        else{
            Color color = new Color(26f / 255, 72f / 255, 116f / 255);
            description.color = color;
            freeTag.spriteName = "Instance_free_01";
            costLabel.effectColor = color;
            selectTagBg.spriteName = "Instance_kuang_2";
            background.spriteName = "Instance_diban_1";
        }
    }
}
