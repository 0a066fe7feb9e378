/*
 * Coordinates the battle preparation screen: items are chosen first, then a support player, and
 * then a battle entry request is sent. Awake subscribes one handler to five battle entry responses
 * and wires the callbacks of the item and support panels; OnDestroy removes the same
 * subscriptions. Picking items stores them in PlayerDataManager and swaps to the support panel.
 * Picking support checks power and sends the request, and a successful response plays the start
 * effect before loading the fight scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattlePrepareController : MonoBehaviour {

    public BattleItemSelectController battleItemsSelect;
    public SupportSelectController supportSelect;

	// Use this for initialization
	void Awake () {
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.entryEndless", new EventListener.CallBack(OnNetFightSettleInfo));
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.entryBoss", new EventListener.CallBack(OnNetFightSettleInfo));
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.entryPVP", new EventListener.CallBack(OnNetFightSettleInfo));
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.entryFriend", new EventListener.CallBack(OnNetFightSettleInfo));
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.entryCopies", new EventListener.CallBack(OnNetFightSettleInfo));
        

        
        //对战斗道具选择界面的委托
        battleItemsSelect.returnCallback = OnBattleItemSelectReturn;
        // Both the item panel and the support panel must be assigned in the inspector before Awake
        // runs.
        battleItemsSelect.itemSelectCallback = OnBattleItemSelected;

        //对助阵界面委托
        supportSelect.returnCallback = OnSupportSelectReturn;
        supportSelect.supportSelectCallback = OnSupportSelected;

        string battleType = FightDataManager.Instance().CurrentBattle.InstanceName;
	}

    /// <summary>
    /// Unregisters this screen's handler from each event name.
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.entryEndless", OnNetFightSettleInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.entryBoss", OnNetFightSettleInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.entryPVP", OnNetFightSettleInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.entryFriend", OnNetFightSettleInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.entryCopies", OnNetFightSettleInfo);
    }

    public void OnBattleItemSelectReturn()
    {
        // Backing out adds the amount that unreturned advance purchases collected in "TempDiamond"
        // to gold. It then zeroes the counter, so a later exit cannot return it twice, and clears
        // the stored item choice.
        PlayerDataManager.GetInstance().AddPlayerGold(SceneShardData.GetInstance().GetInt("TempDiamond"));
        SceneShardData.GetInstance().SetInt("TempDiamond", 0);
        PlayerDataManager.GetInstance().SetPropSkillInBattle(null);
        Battle battle = FightDataManager.Instance().CurrentBattle;
        if (battle != null)
        {
            // With no current battle, the screen stays where it is.
            ManagerHelper.GetSceneManager().ChangeSceneWithAnim(battle.LastScene);
        }
    }

    public void OnSupportSelectReturn()
    {
        battleItemsSelect.gameObject.SetActive(true);
        supportSelect.gameObject.SetActive(false);
    }

    public void OnBattleItemSelected(List<int> itemsID)
    {
        // The list is stored before the panel swap so that the support step and the request can
        // read it from PlayerDataManager.
        PlayerDataManager.GetInstance().SetPropSkillInBattle(itemsID);
        battleItemsSelect.gameObject.SetActive(false);
        supportSelect.gameObject.SetActive(true);
    }

    public void OnSupportSelected(SupportPlayer support)
    {
        PlayerDataManager.GetInstance().SetSupportData(support);

        //装载和力
        int powerNow = ManagerHelper.GetGameDataManager().GetPlayerInfo().CurPower;
        int powerSp = ManagerHelper.GetGameDataManager().GetPlayerInfo().SpPower;
        //boss战要用的数据
        int leveId = PlayerDataManager.GetInstance().GetBattleStageID();
        List<int> items = PlayerDataManager.GetInstance().GetPropSkillInBattle();

        Battle battle = FightDataManager.Instance().CurrentBattle;
        if (battle == null)
        {
            return;
        }

        // Cost type 1 needs SpPower above zero. Cost type 0 needs CurPower above zero and fewer
        // than 250 owned soldiers. Any other cost type skips both checks, and a failed check shows
        // a warning and sends nothing.
        if (battle.CostType == 1 ){ //体力判断
            if (powerSp <= 0){
                UIMessageBox.ShowInfoBox("@warn_fight_power");
                return;
            }
        }
        else if (battle.CostType == 0){ //军力判断
            if (powerNow > 0){
                if (PlayerDataManager.GetInstance().GetPlayerSoldiers().Count >= 250){
                    UIMessageBox.ShowInfoBox("@warn_fight_soldier_maxnum");
                    return;
                }
            }
            else{ //副本战斗没军力了
                UIMessageBox.ShowInfoBox("@warn_fight_power");
                return;
            }
        }

        int friendId = PlayerDataManager.GetInstance().GetFriendSignleData().playerId;
        //boss发送战斗，后台是id为-1代表佣兵
        int spId = -1;
        // No support and a mercenary both send -1; a friend sends its player ID.
        if (support != null) {
            spId = support.playerID;
            if (support.type == SupportType.Mercenary) //boss战发送协议要用的数据
                spId = -1;
        }
        battle.SupportPlayerID = spId;
        battle.PropSkills = items;
        battle.LevelID = leveId;
        battle.FriendId = friendId;
        // The reply arrives as one of the five events registered in Awake.
        battle.SendRequest();
    }

    //7010 战斗情报
    private void OnNetFightSettleInfo(EventCustom ev)
    {
        int errorCode = ev.GetInt("ErrCode");
        // ErrCode -1 means success. Any other value shows the matching error box and keeps the
        // player on this screen.
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }

        // The scene change waits for the start effect's end callback.
        StartBattleEffect.Show(gameObject, delegate()
        {
            ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Fight);
        });
    }
}
