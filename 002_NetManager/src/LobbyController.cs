/*
 * Drives the lobby screen: Awake registers handlers for server reply routes, wires and shows
 * buttons, and sets the initial panel states; Start then fills in the player panel and badges.
 * Most buttons follow one pattern: the click checks that the system is open and sends a request
 * through NetManager, and the matching reply handler opens a scene or panel. Each handler treats
 * ErrCode -1 as success; any other code shows an error box and stops. Shared player, recharge and
 * version data come from PlayerDataManager and the game data manager, and OnDestroy removes the
 * listeners by route and handler.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;


public class LobbyController : MonoBehaviour, ISoldierInfoView{

	public UILabel playerName;
	public UILabel playerLevel;
	public UITexture playerImage;
	public UIProgressBar playerExpBar;
	public GameObject OptionPanel;
    public SkeletonAnimation mailBoxAnim;
	public GameObject mailTip;
	public UISprite m_fightType;
	public UISprite m_Vip;
	public GameObject m_ReCharge;
	public GameObject m_CardShop;
	/// <summary>
	/// Set in Refresh from PlayerDataManager; its State decides whether the recharge entry is
	/// shown, and its RecId selects the recharge and reward rows.
	/// </summary>
	NetReChargeData m_reChargeData;     //充值活动数据

	private EventListener m_PlayerInfoListener;

	/// <summary>
	/// Reloaded from SQLite on every Refresh, for the current RecId.
	/// </summary>
	public List<ReChargeRewardDB> m_RewardDB;
	private EventListener m_Listener;

	private AniState Curstate;
	public SkeletonAnimation mBtnBattleAnim;
	public GameObject mBtnPVPBattle;
	public GameObject mBtnCopiesBattle;
	public GameObject m_Activity;
	public GameObject m_ActivityIconNew;
	public GameObject mBtnTeam;
	public GameObject mBtnUpgrade;
	public GameObject mBtnFriend;
	public GameObject mBtnCollection;
	public GameObject mBtnTreasure;
	public GameObject mBtnTask;
	public GameObject mBtnMail;
	public GameObject mBtnLottery;
	public GameObject mBtnRoulette;
	public GameObject m_BtnRouletteIconNew;
	private bool isNotGo;

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened lobby.
	/// </summary>
	public static LobbyController instince = null;

	void ISoldierInfoView.EvolveSoldier(PlayerSoldier pSoldier)
	{
	}

	void ISoldierInfoView.UpgradeSoldier(PlayerSoldier pSoldier)
	{
		// The soldier is stored before the scene change is started, so the value is already set
		// when the change begins.
		PlayerDataManager.GetInstance().SetPromoteSoldier(pSoldier);
		ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.SoldierCompound);
	}

	void ISoldierInfoView.SellSoldier(PlayerSoldier pSoldier)
	{
	}

	void ISoldierInfoView.ChangeSoldierLockState(PlayerSoldier pSoldier)
	{
	}

	void Awake () {

		instince = this;
		// Stays hidden until UpdatePlayerInfo in Start or a successful buyVIP reply shows it.
		m_Vip.gameObject.SetActive(false);

		EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.buyVIP", OnNetBuyVIP);
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.taskHandler.getTaskData", OnNetTaskList);
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.recharge", OnNetChargeInfo);
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.getFriendData", OnNetFriendListInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.mailHandler.getMailData", OnNetMailData);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.lotteryHandler.getLottery", OnNetGetLotteryInfo);
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.soldierHandler.getCollectionData", OnNetCollectionData);
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.entryFund", OnNetStateFund);
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.taskHandler.getActTaskData", OnNetActivityList);
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.rouletteHandler.getData", OnNetRouletteData);
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.playerHandler.resetNick", OnNetNickChangeData);
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.activityHandler.getCDKReward", OnNetCDKData);
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.getLimitTimeShop", OnNetShopInfo);
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.playerHandler.getDataVersion", OnNetGetVersion);
	
		// These two names are local events, not server routes, but they go through the same net
		// listener API; they refresh the player panel and the news badges.
		EventDispatcher.GetInstance().RegisterNetEventListener("GetExp", OnRefreshInfo);
		EventDispatcher.GetInstance().RegisterNetEventListener(EventDefine.Refresh_News, OnRefreshNews);
		// entryFund now has two handlers, so every reply runs both OnNetStateFund and
		// OnNetGetState; only OnNetGetState opens the ActivitySet panel.
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.entryFund", OnNetGetState);

		// Both handles are kept so OnDestroy can remove exactly these listeners; the net listeners
		// are removed by route name and handler instead.
		m_PlayerInfoListener = EventDispatcher.GetInstance().RegisterFixedEventListener(EventDefine.PlayerInfo, OnFixQuestEvent);
        m_Listener = EventDispatcher.GetInstance().RegisterCustomEventListener(EventDefine.Activity, OnRechargeEvent);
		
		// 挂载按钮事件    
		UIEventListener.Get(mBtnPVPBattle).onClick = OnClickPVPBattle;
        UIEventListener.Get(mBtnCopiesBattle).onClick = OnClickCopiesBattle;

        // Visibility is checked once, in Awake; this class does not re-check it when a system
        // opens later.
        mBtnTeam.SetActive(PublicTools.IsSystemVisable(SystemOpenType.Team));
        mBtnUpgrade.SetActive(PublicTools.IsSystemVisable(SystemOpenType.Strengthen));
        mBtnFriend.SetActive(PublicTools.IsSystemVisable(SystemOpenType.Friend));
        mBtnCollection.SetActive(PublicTools.IsSystemVisable(SystemOpenType.Collection));
        mBtnTreasure.SetActive(PublicTools.IsSystemVisable(SystemOpenType.Treasure));
        mBtnTask.SetActive(PublicTools.IsSystemVisable(SystemOpenType.Task));
        mBtnMail.SetActive(PublicTools.IsSystemVisable(SystemOpenType.Mail));
        mBtnLottery.SetActive(PublicTools.IsSystemVisable(SystemOpenType.Lottery));
		mBtnRoulette.SetActive(PublicTools.IsSystemVisable(SystemOpenType.Roulette));

		// Init runs after the listeners are registered, so the card shop, activity and recharge
		// entries have their states before Start.
		Init();

	}

	/// <summary>
	/// Removal is by route name and handler, so other listeners on the same route stay.
	/// </summary>
	void OnDestroy()
	{
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.buyVIP", OnNetBuyVIP);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.playerHandler.resetNick", OnNetNickChangeData);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.activityHandler.getCDKReward", OnNetCDKData);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.getVIPData", OnNetBuyVIP);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.entryFund", OnNetStateFund);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.soldierHandler.getCollectionData", OnNetCollectionData);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.getFriendData", OnNetFriendListInfo);
		EventDispatcher.GetInstance().UnRegisterFixedEventListener(m_PlayerInfoListener);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.recharge", OnNetChargeInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.mailHandler.getMailData", OnNetMailData);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.taskHandler.getActTaskData", OnNetActivityList);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.rouletteHandler.getData", OnNetRouletteData);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.lotteryHandler.getLottery", OnNetGetLotteryInfo);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.getLimitTimeShop", OnNetShopInfo);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.playerHandler.getDataVersion", OnNetGetVersion);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.entryFund", OnNetGetState);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.taskHandler.getTaskData", OnNetTaskList);
		EventDispatcher.GetInstance().UnRegisterNetEventListener("GetExp", OnRefreshInfo);
		EventDispatcher.GetInstance().UnRegisterNetEventListener(EventDefine.Refresh_News, OnRefreshNews);
        EventDispatcher.GetInstance().RemoveEventListener(m_Listener);
	}

    void OnRechargeEvent(EventCustom ev)
    {
        string evName = ev.GetString("EventName");

        // Only a custom Activity event named "Recharge" hides the recharge entry; other event
        // names are ignored.
        if (evName == "Recharge")
        {
            m_ReCharge.SetActive(false);
        }
	}

	// Use this for initialization
	void Start() 
	{
		// Order: the player panel is filled first, then the sign-in reward panel may open, then
		// the roulette and mail badges are set.
		UpdatePlayerInfo();

		OnEnableReward();

		UpdateNews();

		isNotGo = false;
		Curstate = AniState.Change;
		mBtnBattleAnim.SetAnim("stand", true);
	}

	void OnClickPVPBattle(GameObject obj)
	{
        // The mask takes the UI layer out of event delivery, so no UI clicks land while the button
        // animation plays. If UI is layer 5, the mask is ~32, which covers every layer except 5.
        UICamera.mainCamera.GetComponent<UICamera>().eventReceiverMask = ~(1 << LayerMask.NameToLayer("UI"));
		mBtnBattleAnim.SetAnim("click1", false);
        
        // When the animation completes, the mask is set back to the UI layer alone, not to its
        // earlier value, and the scene change starts.
        mBtnBattleAnim.AddCompleteListener((state, trackIndex, loopCount) =>
                                           {
                UICamera.mainCamera.GetComponent<UICamera>().eventReceiverMask = 1 << LayerMask.NameToLayer("UI");
                ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.InstancePVP);
            }
            );
	}

    void OnClickCopiesBattle(GameObject obj)
    {
        // If the Copies system is not open, no animation plays and the mask is left unchanged.
        if (PublicTools.IsSystemOpenWithBox(SystemOpenType.Copies))
        {
            UICamera.mainCamera.GetComponent<UICamera>().eventReceiverMask = ~(1 << LayerMask.NameToLayer("UI"));
            mBtnBattleAnim.SetAnim("click2", false);

            mBtnBattleAnim.AddCompleteListener((state, trackIndex, loopCount) =>
                                               {
                    UICamera.mainCamera.GetComponent<UICamera>().eventReceiverMask = 1 << LayerMask.NameToLayer("UI");
                    ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.BattleLoading);
                }
                );
        }
    }

	void OnNetChargeInfo(EventCustom ev)
	{
		int errorCode = ev.GetInt("ErrCode");
		if (errorCode != -1)
		{
			UIMessageBox.ShowErrorCodeBox(errorCode);
			return;
		}

		// State 0 in the refreshed recharge data is the success case. It removes the charge panel,
		// confirms to the player, hides the entry and asks for the news to be refreshed.
		if(PlayerDataManager.GetInstance().ReChargeData.Value.State == 0)
		{
			// FindChild searches only the direct children of the parent, not deeper levels.
			Transform panel = transform.parent.FindChild("ActivityChargePanel");

			if (panel != null)
			{
				Destroy (panel.gameObject);
			}

			UIMessageBox.ShowInfoBox("@tips_get_succuss");

			m_ReCharge.SetActive (false);
			EventHelper.SendRefreshNews();
			
		}
	}

	public void OnClickCardShop()
	{
		NetManager.CardShopDataReq.SendRequestCardShop(0);
	}

	void OnNetShopInfo(EventCustom ev)
	{
		int errorCode = ev.GetInt("ErrCode");
		if (errorCode != -1)
		{
			UIMessageBox.ShowErrorCodeBox(errorCode);
			return;
		}

		string budFreshTime = string.Empty;

		// The remaining seconds become a TimeSpan whose parts are padded to two digits. For
		// example, 90061 seconds is 1 day, 1 hour, 1 minute and 1 second, which gives "01", "01",
		// "01"; the seconds are dropped.
		TimeSpan left = TimeSpan.FromSeconds(ManagerHelper.GetGameDataManager().GetCardShopTimeC());
		budFreshTime = Localization.Format("time_format3",left.Days.ToString("D2"),left.Hours.ToString("D2"),left.Minutes.ToString("D2"));

		ManagerHelper.GetControlManager().CreateCtrl("CardShop", "CardShop", budFreshTime);
	}

	void OnNetNickChangeData(EventCustom ev)
	{
		int errorCode = ev.GetInt("ErrCode");
		if (errorCode != -1)
		{
			UIMessageBox.ShowErrorCodeBox (errorCode);
			return;
		}

		// The new nick is read back from the game data manager, not from the event.
		playerName.text = ManagerHelper.GetGameDataManager().GetPlayerInfo().Nick;
	}

	void OnNetCDKData(EventCustom ev)
	{
		int errorCode = ev.GetInt("ErrCode");
		if (errorCode != -1)
		{
			UIMessageBox.ShowErrorCodeBox(errorCode);
			return;
		}

		UIMessageBox.ShowInfoBox("@tips_exchange_succuss");
	}

	void OnFixQuestEvent(EventCustom ev)
	{
		string evName = ev.GetString("EventName");
		// Only the PlayerLevelTaskReward event updates the label; other PlayerInfo events are
		// ignored.
		if (evName == "PlayerLevelTaskReward")
		{
			playerLevel.text = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level.ToString();
		}
	}

	void OnNetBuyVIP(EventCustom ec)
	{
		int errorCode = ec.GetInt("ErrCode");
		if (errorCode != -1)
		{
			UIMessageBox.ShowErrorCodeBox (errorCode);
			return;
		}
		m_Vip.gameObject.SetActive (true);
	}

	void OnNetGetVersion(EventCustom ec)
	{
		int errorCode = ec.GetInt("ErrCode");
		if (errorCode != -1)
		{
			UIMessageBox.ShowErrorCodeBox (errorCode);
			return;
		}
		UpdateNews ();
	}

	public void UpdateNews()
	{
		// The roulette badge shows whenever rouletteVersion is above zero; the mail box state is
		// then updated from the same version data.
		m_BtnRouletteIconNew.SetActive (PlayerDataManager.GetInstance ().VersionData.Value.rouletteVersion > 0);
		UpdateMailBoxState();
	}

	public void UpdateMailBoxState()
	{
		// A positive mailVersion loops the "stand2" animation and shows the tip; zero or less
		// loops "stand1" and hides it.
		if (PlayerDataManager.GetInstance().VersionData.Value.mailVersion > 0)
		{
			mailBoxAnim.SetAnim("stand2", true);
			mailTip.SetActive(true);
		} else {
			mailBoxAnim.SetAnim("stand1", true);
			mailTip.SetActive(false);
		}
	}

	public void UpdateActivityState()
	{

		if (PlayerDataManager.GetInstance().OpenActivityData.Value == null)
		{
			return;
		}

	}

	public void OpenActivityPanel()
	{
		// The activity prompt is closed before the request is sent; the Activity panel opens
		// later, in OnNetActivityList, when the reply succeeds.
		FeaturesPromptController.Instance.CloseFeature(Feature.Activity);
		NetManager.TaskDataReq.SendRequestActivity();
	}

    void OnNetFriendListInfo(EventCustom ev)
    {
        int errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }

        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Friend);
    }

	void OnEnableReward()
	{
        // The sign-in panel opens only when getR is 1 and the Sign system is visible. Login7Reword
        // sets getR back to 0 in its Start, so the panel does not open again on a later lobby
        // Start.
        if (PlayerDataManager.GetInstance().GetPlayerReward().getR == 1 && PublicTools.IsSystemVisable(SystemOpenType.Sign))
        {
			ManagerHelper.GetControlManager().CreateCtrl("Activity","ActivityRegister");
        }
    }

	void Init()
    {
		// The card shop entry is hidden when GetCardShopTime returns String.Empty and shown
		// otherwise.
		if(ManagerHelper.GetGameDataManager ().GetCardShopTime()==String.Empty)
		{
			m_CardShop.SetActive(false);
		}else{
			m_CardShop.SetActive(true);      
		}
	  	// Both entries start hidden. The activity entry comes back only when OpenTask is 1, and
	  	// Refresh decides the recharge entry.
	  	m_Activity.SetActive(false);
		m_ReCharge.SetActive(false);

		PlayerInfo info = ManagerHelper.GetGameDataManager().GetPlayerInfo ();
		if(info.OpenTask == 1){
			m_Activity.SetActive(true);
		}

        Refresh();
    }

	void Refresh()
	{
		m_reChargeData = PlayerDataManager.GetInstance().ReChargeData.Value;
		// The recharge row is looked up by RecId even when the entry ends up hidden.
		ReChargeDB rechargeDB = SQLiteDataManager.GetInstance().GetReChargeData(m_reChargeData.RecId);
		m_ReCharge.SetActive(m_reChargeData.State == 1);
		// activeSelf reflects the SetActive call just above, so SetData runs only when State is 1.
		if (m_ReCharge.activeSelf) {
			m_ReCharge.GetComponent<RechargeShowController>().SetData(rechargeDB);
		}

		m_RewardDB = SQLiteDataManager.GetInstance().GetReChargeRewardData(m_reChargeData.RecId);

	}
	#region 邮件
	void OnNetMailData(EventCustom ev)
	{
		int errorcode = ev.GetInt("ErrCode");
		if(errorcode != -1)
		{
			UIMessageBox.ShowErrorCodeBox(errorcode);
			return;
		}

		ManagerHelper.GetControlManager().CreateCtrl("Mail","Mail");
	}

    public void OnMailBoxClick()
    {
        if (PublicTools.IsSystemOpenWithBox(SystemOpenType.MailBox))
        {
            // The Mail panel is created in OnNetMailData once the reply succeeds.
            NetManager.MailDataReq.SendRequestGetMailData();
        }
	}
	
	#endregion

    void OnNetGetLotteryInfo(EventCustom ev)
    {
        int errorcode = ev.GetInt("ErrCode");
        if (errorcode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorcode);
            return;
        }

        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Lottery);

    }

    public void OnLotteryButtonClick()
    {
        if (PublicTools.IsSystemOpenWithBox(SystemOpenType.Lottery))
        {
            NetManager.LotteryDataReq.SendRequestLotteryInfo();
        }
    }

    void OnNetCollectionData(EventCustom ev)
    {
        int errorCode = ev.GetInt ("ErrCode");
        if (errorCode != -1) {
            UIMessageBox.ShowErrorCodeBox (errorCode);
            return;
        }
		// The Collect feature condition is cleared before the Collection scene is entered.
		FeatureManager.GetInstance().SetMeetCondition(Feature.Collect, false);
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Collection);
    }

	public void OnCollectButtonClick()
	{
        if (PublicTools.IsSystemOpenWithBox(SystemOpenType.Collection))
        {
            NetManager.CollectionDataReq.SendRequestCollectionData();
        }
    }
	
	void OnNetStateFund(EventCustom ev)
	{
		int errorCode = ev.GetInt("ErrCode");
		if (errorCode != -1)
		{
			UIMessageBox.ShowErrorCodeBox(errorCode);
			return;
		}
		
	}
	/// <summary>
	/// OnFundButtonClick and OnClickActivitySet send the same fund request.
	/// </summary>
	public void OnFundButtonClick()
	{
		NetManager.ActivityDataReq.SendRequestGetFundData();
	}

	public void OnClickActivitySet()
	{
		NetManager.ActivityDataReq.SendRequestGetFundData();
	}
	void OnNetGetState(EventCustom ev)
	{
		int errorCode = ev.GetInt("ErrCode");
		if (errorCode != -1) {
			UIMessageBox.ShowErrorCodeBox(errorCode);
			return;
		}
		ManagerHelper.GetControlManager().CreateCtrl("Activity","ActivitySet");
	}

    public void OnFriendButtonClick()
    {
        if (PublicTools.IsSystemOpenWithBox(SystemOpenType.Friend))
        {
			FeaturesPromptController.Instance.CloseFeature(Feature.Friend);
			// The prompt is closed and the temporary apply-version flag is set before the jump, so
			// both are already in place when it runs.
			PlayerDataManager.GetInstance().VersionDataTemp.Value.fApplyVersionTemp = 1;
            TaskSceneJump.GetInstance().JumpScene(107);
        }
    }

    void OnNetTaskList(EventCustom ec)
    {
        int errorCode = ec.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }

        ManagerHelper.GetControlManager().CreateCtrl("Task","Task");
    }

	public void OnTaskButtonClick()
	{
        if (PublicTools.IsSystemOpenWithBox(SystemOpenType.Task))
        {
			FeaturesPromptController.Instance.CloseFeature(Feature.Task);
            NetManager.TaskDataReq.SendRequestTask();
        }
	}

	void OnNetActivityList(EventCustom ec)
	{
		int errorCode = ec.GetInt("ErrCode");
		if (errorCode != -1)
		{
			UIMessageBox.ShowErrorCodeBox(errorCode);
			return;
		}

		// The activity data is initialised before the Activity panel is created.
		TaskActivityDataManager.GetInstance().InitData();
		ManagerHelper.GetControlManager().CreateCtrl("Activity","Activity");
	}

	void OnNetRouletteData(EventCustom ev)
	{
		int errorCode = ev.GetInt("ErrCode");
		if (errorCode != -1)
		{
			UIMessageBox.ShowErrorCodeBox(errorCode);
			return;
		}

		ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Roulette);
	}

	public void OnRouletteButtonClick()
	{	
		if (PublicTools.IsSystemOpenWithBox(SystemOpenType.Roulette))
		{
			NetManager.RouletteDataReq.SendRequestGetRoulette();
		}
	}
	
	void UpdatePlayerInfo()
	{
		// Every field is read fresh, so this method can be re-run whenever a GetExp event arrives.
		PlayerInfo info = ManagerHelper.GetGameDataManager().GetPlayerInfo();

		playerName.text = info.Nick.ToString();

		playerImage.mainTexture = PublicTools.GetPlayerHeadImageNew(info.HeadId);

		playerLevel.text = info.Level.ToString();

        playerExpBar.value = PlayerDataManager.GetInstance().GetPlayerExpPercent();
		// The class sprite name is built from the player type; for example, Type 2 gives
		// "Lobby_class2".
		m_fightType.spriteName = "Lobby_class" + ManagerHelper.GetGameDataManager().GetPlayerInfo().Type;

		// A getVipOverplus of zero still counts as VIP and shows the icon; only a negative value
		// hides it.
		if (PlayerDataManager.GetInstance().getVipOverplus () >= 0) {
			m_Vip.gameObject.SetActive(true);
		}else{
			m_Vip.gameObject.SetActive(false);
		}
	}

	void OnRefreshInfo(EventCustom ec)
	{
		UpdatePlayerInfo();
	}

	void OnRefreshNews(EventCustom ec)
	{
		UpdateNews();
	}

	public void ClickOptionBut() {
		
		// Only activates the panel; nothing in this class hides it again.
		OptionPanel.SetActive(true);
	}


}
