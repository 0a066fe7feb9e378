/*
 * Runs the post-battle reward lottery. Init adds one LotteryItem per eligible reward row of the
 * battle to the wrap content. It then either starts a countdown or hides the timer. StopLottery is
 * reached from the countdown or the stop button. It plays the item sound, hides the timer and stop
 * button, and shows the confirm button, plus the team button for soldier rewards. It then tells
 * the AutoScrollLottery on the wrap content to stop at the child that matches the battle result's
 * item.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class BattleSettleLotteryView : MonoBehaviour
{
    public UIWrapContent m_WrapContent;
    public UIButton m_StopButton;
    public UIButton m_ConfirmButton;
    public UIButton m_TeamButton;
    public AudioClip m_ItemClip;

    private AudioSource m_AudioSound;

    public UILabel txtTime;  //倒计时

    public CommonItem m_RewardItem;
	public System.Action confimCallback;

    private int _time;
    // Use this for initialization
    void Start()
    {
        m_AudioSound = transform.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int battleId, CommonItem item)
    {
        m_RewardItem = item;
		List<CommonItem> itemList = GetLotteryItemList(battleId);
        for (int i = 0; i < itemList.Count; i++)
        {
            LotteryItem.Create(m_WrapContent.gameObject, itemList[i]);
        }

        // The countdown runs only when the guide's currentId is 0. Otherwise the timer is hidden
        // and only the stop button ends the lottery.
        if (GuideHelpManager.GetInstance().currentId == 0)
        {
            _time = 4;
            txtTime.text = _time.ToString();
            StartCoroutine(Countdown());
        }
        else
        {
            txtTime.gameObject.SetActive(false);
        }

    }

    IEnumerator Countdown()
    {
        // Trace with _time = 4: shows 3, 2, 1, waiting one second after each, then leaves the loop
        // at 1. StopLottery runs about three seconds after Init.
        while (_time > 1)
        {
            _time--;
            txtTime.text = _time.ToString();
            yield return new WaitForSeconds(1f);
        }
        StopLottery();
    }

    public void OnStopButtonClick()
    {
        StopLottery();
    }


    //停止滚动
    private void StopLottery()
    {
        // Stops the countdown, so a manual stop is not followed by a second StopLottery from the
        // coroutine.
        StopAllCoroutines();

        m_AudioSound.loop = false;
        m_AudioSound.clip = m_ItemClip;
        m_AudioSound.Play();
        txtTime.gameObject.SetActive(false);
        m_StopButton.gameObject.SetActive(false);
        if (m_RewardItem.Type == (int)EItemType.Soldier) //士兵类型的话
        {
            m_TeamButton.gameObject.SetActive(true);
        }
        m_ConfirmButton.gameObject.SetActive(true);
        // The grid is laid out again after the buttons are toggled, so it places only the buttons
        // now active.
        m_ConfirmButton.transform.parent.GetComponent<UIGrid>().Reposition();
        int itemIndex = GetRewardItemIndex();
        m_WrapContent.GetComponent<AutoScrollLottery>().StopAtChild(itemIndex);
    }

    //加入小队
    private bool JoinTeam(List<int> teamList, PlayerSoldier soldier)
    {
        // Slots holding -1 are empty, and only the first empty one is kept. Any occupied slot with
        // the same star and baseID returns false at once. Example: [-1, 12, -1] with no match puts
        // the soldier's id into slot 0.
        int emptyIndex = -1;
        PlayerSoldier addedSoldier = null;
        for (int i = 0; i < teamList.Count; i++)
        {
            if (teamList[i] == -1)
            {
                if (emptyIndex == -1)
                {
                    emptyIndex = i;
                }
            }
            else
            {
                addedSoldier = PlayerDataManager.GetInstance().GetSoldier(teamList[i]);
                if (addedSoldier.star == soldier.star && addedSoldier.baseID == soldier.baseID)
                {
                    return false;
                }
            }
        }

        if (emptyIndex != -1)
        {
            teamList[emptyIndex] = soldier.id;
            PlayerDataManager.GetInstance().SetPlayerSoldierMark(soldier.id); //角色解锁
            return true;
        }
        return false;
    }

    public void OnConfirmButtonClick()
    {
		if(confimCallback != null)
		{
			confimCallback();
			// Cleared after the call, so a second click does not run it again.
			confimCallback = null;
		}
        gameObject.SetActive(false);
    }

    //hero按钮
    public void OnTeamButtonClick()
    {
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Team);
    }

    //获取多余Item的下标值
    private int GetRewardItemIndex()
    {
        BattleResult result = PlayerDataManager.GetInstance().BattleResult.Value;
        // Looks for the first child whose item matches the result on Type, KeyId and Num. If none
        // matches, it returns 0, the first child.
        for (int i = 0; i < m_WrapContent.transform.childCount; i++)
        {
            LotteryItem itemBox = m_WrapContent.transform.GetChild(i).GetComponent<LotteryItem>();
            CommonItem itemData = itemBox.GetItemData();
            if (itemData.Type == result.Item.Type && itemData.KeyId == result.Item.KeyId && itemData.Num == result.Item.Num)
            {
                return i;
            }
        }
        return 0;
    }

    //获取protoId为endID的战斗内奖励内容id
    private List<CommonItem> GetLotteryItemList(int battleId)
    {
        List<CopiesItem> dataList = SQLiteDataManager.GetInstance().GetCopiesItem(battleId);
        List<CommonItem> itemList = new List<CommonItem>();
        for (int i = 0; i < dataList.Count; i++)
        {
			// Only rows of these five types become lottery items. Their order from the database
			// sets the child order that GetRewardItemIndex searches.
			if(dataList[i].GdsType == (int)EItemType.Gold
                || dataList[i].GdsType == (int)EItemType.Skill
                || dataList[i].GdsType == (int)EItemType.Soldier //士兵
                || dataList[i].GdsType == (int)EItemType.Item
                || dataList[i].GdsType == 13 // 装备
                )
            {
                CommonItem commonItem = new CommonItem();
                commonItem.Type = dataList[i].GdsType;
                commonItem.KeyId = dataList[i].GoodsId;
                commonItem.Num = dataList[i].GdsCount;
                commonItem.BackId = -1;
                itemList.Add(commonItem);
            }
        }
        return itemList;
    }

}
