/*
 * Drives the arena screen. On creation it fills the player's rank card, the world and friend rank
 * lists, the settle and shop countdowns, and an optional opening-grade panel, all from data
 * already held by PlayerDataManager and the DB tables. Button handlers send PVP requests, and the
 * replies arrive on net routes registered in Awake. Record and reward replies fill scroll views, a
 * shop reply opens the shop control, and revenge or friend-room replies switch scenes. The static
 * instance lets rank rows hand a chosen opponent back to this controller. Awake loads the two
 * timestamps that InitTime reads, both in Awake and again in Start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaFramework;

public class ArenaController : MonoBehaviour
{
    public GameObject mEarthRankList;
    public GameObject mFriendRankList;
    public GameObject mGradeInfo;
    public UILabel mNameLabel;
    public UISprite mGradeSprite;
    public UILabel mGradeLabel;
    public UILabel mRankLabel;
    public UILabel mScoreLabel;
    public UILabel mCountDown;
    public UILabel mShopTimeLabel;

    long currentTime;
    long shopCountdown;
    string mStrShopTime = string.Empty;

    /// <summary>
    /// Set by ArenaEveryInfo.OnClickHeadIcon when the clicked player is not a friend.
    /// OnNetPVPOtherPlayer passes it to PlayerDataManager before switching to the friend-fight
    /// scene.
    /// </summary>
    public RankBase m_RankBaseDataTemp;

    /// <summary>
    /// Assigned in Awake, so rank rows can write m_RankBaseDataTemp on the latest controller.
    /// </summary>
    public static ArenaController instance = null;
    public GameObject RecordScrollView;
    public GameObject RewardScrollView;
    public GameObject battleRecord;
    public GameObject battleReward;
  
    public UIGrid recordInfoGrid;
    public UIGrid rewardInfoGrid;

    /// <summary>
    /// Taken from PlayerDataManager when the record or reward route succeeds. They stay null until
    /// then, which UpdateRecordScrollView and UpdateRewardScrollView check.
    /// </summary>
    private List<ArenaRecordData> m_RankRecord;
    private List<ArenaRewardData> m_RankReward;

    //开服开启特殊界面
    public GameObject m_Openobj;
    public UISprite m_OpenLeftS;
    public UILabel m_OpenLeftL;
    public UISprite m_OpenRightS;
    public UILabel m_OpenRightL;
    public GameObject m_OpenRightObj;
    public UILabel m_DescTop;
    public GameObject boxEmpty;
    public GameObject boxRewardEmpty;

    /// <summary>
    /// Must be set before a successful getReward reply arrives, because OnNetRecRewardInfo
    /// dereferences it without a check.
    /// </summary>
    public ArenaRewardInfo m_RewardTemp;


    private void Awake()
    {
        // Limits the main UI camera to drawing and receiving events on the layer named UI only; 1
        // << index turns the layer index into its mask bit.
        UICamera.mainCamera.cullingMask = 1 << LayerMask.NameToLayer("UI");
        UICamera.mainCamera.GetComponent<UICamera>().eventReceiverMask = 1 << LayerMask.NameToLayer("UI");

        instance = this;

        // Each reply carries ErrCode. Every handler here treats -1 as success and shows the error
        // box for any other value.
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.entryFriendRoom", OnNetPVPOtherPlayer);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.getFriendData", OnNetFriendListInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.getArenaRecord", OnNetRecordInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.getArenaRewardData", OnNetRewardInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.revenge", OnNetRevengeInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.getReward", OnNetRecRewardInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.shopHandler.getArenaShopData", OnNetShopInfo);

        // Both timestamps are read before InitTime so the countdown labels are filled already
        // during Awake.
        currentTime = PlayerDataManager.GetInstance().PVPSettleTimes.Value;
        shopCountdown = PlayerDataManager.GetInstance().PVPShopTimes.Value;
        InitTime();
    }
    void OnDestroy()
    {
        // Removes each route that Awake registered.
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.shopHandler.getArenaShopData", OnNetShopInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.entryFriendRoom", OnNetPVPOtherPlayer);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.getReward", OnNetRecRewardInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.arenaHandler.realizePlayerInfo", OnNetPVPOtherPlayer);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.getFriendData", OnNetFriendListInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.getArenaRecord", OnNetRecordInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.revenge", OnNetRevengeInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.getArenaRewardData", OnNetRewardInfo);
    }

    void Start()
    {


        InitTime();
        InitPlayerInfo();
        InitEarthRankList();
        InitFriendRankList();
        InitOpenGradeInfo();
    }
    /// <summary>
    /// Writes two countdowns. The settle countdown is worked out from the weekday and time of day
    /// of currentTime. The shop countdown reads shopCountdown directly as a duration. Also shows
    /// the empty box for a player without a grade.
    /// </summary>
    void InitTime()
    {
        RankBase rankBase = PlayerDataManager.GetInstance().OwnPVPRank.Value;

        int DayCount = 6;
        int HourCount = 15;
        int MinCount = 54;
        long settleSeconds = currentTime;

        DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0);
        // A tick is 100 ns, so seconds times 10,000,000 ticks adds the Unix seconds to the epoch.
        // No time-zone conversion is made, so weekday, hour and minute are those of UTC.
        DateTime dtOri = dtStart.AddTicks(settleSeconds * 10000000);
        DayOfWeek dayOfShow = dtOri.DayOfWeek;
        int HourShow = dtOri.TimeOfDay.Hours;
        int MinShow = dtOri.Minute;
        int NumberDayShow = 0;

        // Days left until the next Sunday. Sunday itself gives 0 and Monday gives 6.
        NumberDayShow = (7 - (int)dayOfShow) % 7;
        // 05:00 is the day boundary of the reset at Monday 05:00. A settle time of Wednesday 10:20
        // gives 4 days, 18 hours and 40 minutes; Monday 03:00 gives 0 days.
        if (HourShow >= 5)
        {
            DayCount = NumberDayShow;
            // 28 minus the hour, holding one hour back for the minute count to borrow. Hour 5
            // gives 23 and hour 23 gives 5.
            HourCount = (29 - HourShow) - 1;
        }
        else
        {
            // Before 05:00 the reset lies one day further than the count to Sunday. Sunday 02:30
            // gives 1 day, 2 hours and 30 minutes.
            DayCount = (NumberDayShow + 1) % 7;
            HourCount = (5 - HourShow) - 1;
        }

        // A time on a whole hour shows 59 minutes rather than 60, so the minute field stays below
        // 60.
        if (MinShow == 0)
        {
            MinCount = 59;
        }
        else
        {
            MinCount = 60 - MinShow;
        }

        mCountDown.text = Localization.Format("time_format3", DayCount, HourCount, MinCount);
        //商店顶部倒计时
        TimeSpan shopTimeLeft = TimeSpan.FromSeconds(shopCountdown);
        mStrShopTime = Localization.Format("time_format3", Convert.ToString(shopTimeLeft.Days), Convert.ToString(shopTimeLeft.Hours), Convert.ToString(shopTimeLeft.Minutes));
        mShopTimeLabel.text = mStrShopTime;

        // This box is shared with the record list: UpdateRecordScrollView later sets it again from
        // the record count.
        if (rankBase.Grade == -1)
        {
            boxEmpty.SetActive(true);
        }
    }
    void InitPlayerInfo()
    {
        RankBase rankBase = PlayerDataManager.GetInstance().OwnPVPRank.Value;

        PlayerInfo playerInfo = ManagerHelper.GetGameDataManager().GetPlayerInfo();
        if (playerInfo != null)
        {
            mNameLabel.text = playerInfo.Nick;
        }
        mScoreLabel.text = rankBase.Score.ToString();

        // Grade -1 shows a dash for rank and hides the grade block. Otherwise the grade's DB row
        // supplies the icon.
        if (rankBase.Grade == -1)
        {
            mRankLabel.text = "--";
            mGradeInfo.SetActive(false);
        }
        else
        {
            mRankLabel.text = rankBase.Rank.ToString();
            PVPRankInfoDB info = ManagerHelper.GetDBDataManager().GetRankInfoByGrade(rankBase.Grade);
            if (info != null)
            {
                mGradeSprite.spriteName = "Arena_Dan" + (info.Icon % 1000 / 100);
                int count = info.Icon % 10;
                mGradeLabel.text = string.Empty;
                for (int i = 0; i < count; i++)
                {
                    mGradeLabel.text += "I";
                }
                PublicTools.UISpriteAdapt(mGradeSprite, 100, 100);
            }
        }
    }

    void InitEarthRankList()
    {
        List<RankBase> rankDataList = PlayerDataManager.GetInstance().PVPRankDataList.Value;
        List<PVPRankInfoDB> rankInfoList = ManagerHelper.GetDBDataManager().GetRankInfoList();
        List<PVPRankRewardDB> rankRewardList = ManagerHelper.GetDBDataManager().GetRankRewardList();

        GameObject grid = mEarthRankList.gameObject;

        GameObject otherPlayerInfo = GetLuaBehaviour.LuaInstance.GetGameObject("EarthRanking");
        for (int i = 0; i < rankDataList.Count; i++)
        {
            // One row is cloned from the Lua-held EarthRanking template per entry. The clone takes
            // the grid's layer, so it falls under the same camera mask as the list.
            GameObject go_child = PublicTools.NewGameObject(otherPlayerInfo, Vector3.zero, grid);
            go_child.layer = grid.gameObject.layer;
            go_child.GetComponent<ArenaEveryInfo>().setEveryInfo(rankDataList[i], rankInfoList, rankRewardList);

        }
        // Layout runs once, after all rows exist. An empty list adds no rows.
        mEarthRankList.GetComponent<UIGrid>().Reposition();
    }
    /// <summary>
    /// Same as InitEarthRankList, but uses the friend ranking data and the FriendRanking template.
    /// </summary>
    void InitFriendRankList()
    {
        List<RankBase> rankDataList = PlayerDataManager.GetInstance().FriendRankDataList.Value;
        List<PVPRankInfoDB> rankInfoList = ManagerHelper.GetDBDataManager().GetRankInfoList();
        List<PVPRankRewardDB> rankRewardList = ManagerHelper.GetDBDataManager().GetRankRewardList();

        GameObject grid = mFriendRankList.gameObject;

        GameObject otherPlayerInfo = GetLuaBehaviour.LuaInstance.GetGameObject("FriendRanking");
        for (int i = 0; i < rankDataList.Count; i++)
        {
            GameObject go_child = PublicTools.NewGameObject(otherPlayerInfo, Vector3.zero, grid);
            go_child.layer = grid.gameObject.layer;
            go_child.GetComponent<ArenaEveryInfo>().setEveryInfo(rankDataList[i], rankInfoList, rankRewardList);
        }
        mFriendRankList.GetComponent<UIGrid>().Reposition();
    }
    
    /// <summary>
    /// Fills and shows the opening panel for the player's own grade. State -1 returns first and
    /// leaves the panel as it was. The grade must exist in the DB table, because info is used
    /// without a null check.
    /// </summary>
    void InitOpenGradeInfo()
    {
        RankBase ownRankBase = PlayerDataManager.GetInstance().OwnPVPRank.Value;
        if (ownRankBase.State == -1)
        {
            return;
        }
        PVPRankInfoDB info = ManagerHelper.GetDBDataManager().GetRankInfoByGrade(ownRankBase.Grade);
        // The sprite comes from Icon's hundreds digit, as in InitPlayerInfo. Icon 1203 gives three
        // "I" marks and Arena_Dan2.
        int count = info.Icon % 100;
        string gradestring = string.Empty;
        for (int i = 0; i < count; i++)
        {
            gradestring += "I";
        }

        //段位阶层
        m_Openobj.transform.FindChild("RankNode").gameObject.SetActive(true);
        m_Openobj.transform.FindChild("LabelValue").GetComponent<UILabel>().text = info.Name;
        m_Openobj.transform.FindChild("RankNode").FindChild("Label").GetComponent<UILabel>().text = gradestring.ToString();     
        m_Openobj.transform.FindChild("RankIcon").GetComponent<UISprite>().spriteName = "Arena_Dan" + (info.Icon % 1000 / 100);
        m_Openobj.transform.FindChild("RankIcon").GetComponent<UISprite>().MakePixelPerfect();
     

        // States 0, 2 and 3 each reveal one description child and set the top text. State 1 shows
        // the reward row, with the same top text as state 2. Any other State shows only the grade
        // part.
        if (ownRankBase.State == 0)
        {
            Transform descNode = m_Openobj.transform.FindChild("DescNode");
            descNode.FindChild("DescDeValue").gameObject.SetActive(true);
            descNode.gameObject.SetActive(true);

            m_DescTop.text = Localization.Get("Arena_ArenaController_desc_top1");
        }
        else if (ownRankBase.State == 2)
        {
            Transform descNode = m_Openobj.transform.FindChild("DescNode");
            descNode.FindChild("DescSuValue").gameObject.SetActive(true);
            descNode.gameObject.SetActive(true);
            m_DescTop.text = Localization.Get("Arena_ArenaController_desc_top2");
        }
        else if (ownRankBase.State == 3)
        {
            Transform descNode = m_Openobj.transform.FindChild("DescNode");
            descNode.FindChild("DescFaValue").gameObject.SetActive(true);
            descNode.gameObject.SetActive(true);

            m_DescTop.text = Localization.Get("Arena_ArenaController_desc_top3");
        }
        else if (ownRankBase.State == 1)
        {
            m_DescTop.text = Localization.Get("Arena_ArenaController_desc_top2");
            // Item type 2 fills the left slot and type 14 fills the right slot. Other types are
            // skipped, and a later entry of the same type overwrites an earlier one.
            for (int i = 0; i < ownRankBase.Reward.Count; i++)
            {
                if (ownRankBase.Reward[i].ItemType == 2)
                {
                    m_OpenLeftS.spriteName = "MailReward_2";
                    m_OpenLeftL.text = ownRankBase.Reward[i].ItemNum.ToString();
                    m_OpenLeftS.SetDimensions(40, 40);
                }
                else if (ownRankBase.Reward[i].ItemType == 14)
                {
                    m_OpenRightS.spriteName = "Arena_jingjidian_icon";
                    m_OpenRightL.text = ownRankBase.Reward[i].ItemNum.ToString();
                }
            }
            // With exactly one reward the right slot is hidden, whichever type that reward has.
            if (ownRankBase.Reward.Count == 1)
            {
                m_OpenRightObj.SetActive(false);
            }
            m_Openobj.transform.FindChild("RewardObj").gameObject.SetActive(true);
        }

        // The panel stays up until CloseOpenDescPanel hides it.
        m_Openobj.SetActive(true);
    }
    void OnNetRecordInfo(EventCustom ev)
    {
        Int32 errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }


        m_RankRecord = PlayerDataManager.GetInstance().PVPRecordList.Value;
        // Sorts in place with the largest Time first: Times 100, 300 and 200 come out as 300, 200
        // and 100.
        m_RankRecord.Sort((ArenaRecordData x, ArenaRecordData y) => { return y.Time - x.Time; });
        
        UpdateRecordScrollView();

        // The rows are built before the window is shown.
        battleRecord.SetActive(true);
    }
    void OnNetRewardInfo(EventCustom ev)
    {
        Int32 errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
        m_RankReward = PlayerDataManager.GetInstance().PVPRewardList.Value;
        UpdateRewardScrollView();
        // The empty-reward box follows the reward count, so an empty list still opens the window.
        boxRewardEmpty.SetActive(m_RankReward.Count == 0);
        battleReward.SetActive(true);
    }
    void OnNetRevengeInfo(EventCustom ev)
    {
        Int32 errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
        // Marks the next battle as a PVP fight, then requests friend data. The switch to
        // BattlePrepare happens in OnNetFriendListInfo once a getFriendData reply succeeds.
        FightDataManager.Instance().SetBattle(PVPFight.Name);
        NetManager.CommonDataReq.SendRequestGetFriendInfoData();
    }

    void OnNetRecRewardInfo(EventCustom ev)
    {
        Int32 errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
        // On a successful claim, the row's claim button is hidden and its received button is
        // shown.
        m_RewardTemp.m_Button.SetActive(false);
        m_RewardTemp.m_ButtonRec.SetActive(true);
    }
    void OnNetPVPOtherPlayer(EventCustom ev)
    {
        Int32 errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
        // Hands over the opponent saved from the clicked rank row before the scene changes.
        PlayerDataManager.GetInstance().setRankBase(m_RankBaseDataTemp);
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.FriendFight);
    }
    void OnNetFriendRoomApply(EventCustom ev)
    {
        Int32 errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
    }
    void OnNetFriendListInfo(EventCustom ev)
    {
        Int32 errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }

        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.BattlePrepare);
    }

    void OnNetShopInfo(EventCustom ev)
    {
        Int32 errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
        // Passes the shop countdown text built in InitTime to the new shop control.
        ManagerHelper.GetControlManager().CreateCtrl("Arena", "ArenaShop", mStrShopTime);
    }

    public void CloseOpenDescPanel()
    {
        m_Openobj.SetActive(false);
    }

    /// <summary>
    /// Appends one row per record under the scroll view's Grid child and removes nothing.
    /// OnClickCloseRecord clears recordInfoGrid when the window closes. The empty box shows for a
    /// null or empty list.
    /// </summary>
    void UpdateRecordScrollView()
    {

        if (m_RankRecord != null)
        {
            GameObject grid = RecordScrollView.transform.FindChild("Grid").gameObject;
            GameObject go = GetLuaBehaviour.LuaInstance.GetGameObject("ArenaBattleInfo");

            for (int i = 0; i < m_RankRecord.Count; i++)
            {
                Debug.Log("UpdateRecordScrollView==" + i);

                GameObject go_child = PublicTools.NewGameObject(go, Vector3.zero, grid);
                go_child.layer = grid.gameObject.layer;
                go_child.GetComponent<ArenaRecordInfo>().setEveryInfo(m_RankRecord[i]);
            }
            recordInfoGrid.Reposition();
        }
        boxEmpty.SetActive(m_RankRecord == null || m_RankRecord.Count == 0);
        
    }
    /// <summary>
    /// Follows the record pattern with the ArenaReward template. OnNetRewardInfo sets the empty box
    /// afterwards, and OnClickCloseReward clears the rows.
    /// </summary>
    void UpdateRewardScrollView()
    {

        if (m_RankReward != null)
        {
            GameObject grid = RewardScrollView.transform.FindChild("Grid").gameObject;

            GameObject go = GetLuaBehaviour.LuaInstance.GetGameObject("ArenaReward");
            for (int i = 0; i < m_RankReward.Count; i++)
            {
                Debug.Log("UpdateRecordScrollView==" + i);

                GameObject go_child = PublicTools.NewGameObject(go, Vector3.zero, grid);
                go_child.layer = grid.gameObject.layer;
                go_child.GetComponent<ArenaRewardInfo>().setEveryInfo(m_RankReward[i]);
            }
            rewardInfoGrid.Reposition();
        }
    }

    public void OnClickRecordButton()
    {
        // The window is not opened here; OnNetRecordInfo opens it after a successful reply.
        NetManager.PVPDataReq.SendRequestPvpRecord();
    }
    public void OnClickRewardButton()
    {
        NetManager.PVPDataReq.SendRequestPvpReward();
    }

    public void OnClickShopButton()
    {
        NetManager.PVPDataReq.SendRequestPvpShop(0);
    }

    public void OnClickIntroduceButton()
    {
        ManagerHelper.GetControlManager().CreateCtrl("Arena", "ArenaIntroduce");
    }

    /// <summary>
    /// Destroys the rows added by UpdateRecordScrollView, so the next successful reply builds from
    /// an empty grid.
    /// </summary>
    public void OnClickCloseRecord()
    {

        LuaFramework.Util.ClearChild(recordInfoGrid.transform);
        battleRecord.SetActive(false);
    }
    public void OnClickCloseReward()
    {

        LuaFramework.Util.ClearChild(rewardInfoGrid.transform);
        battleReward.SetActive(false);
    }
}
