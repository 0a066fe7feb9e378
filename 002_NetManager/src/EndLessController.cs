/*
 * Drives the endless-mode ranking screen. Awake limits the UI camera to the UI layer and registers
 * the handler for the friend-data reply. It also takes one-time copies of the friend ranking, the
 * player's own ranking entry and the server time, then writes the countdown to the weekly reset.
 * Start fills the player's own row and builds one ranking row per entry. The fight button checks
 * the remaining attempts before requesting friend data, and a successful reply switches to the
 * BattlePrepare scene. The handler is removed again in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EndLessController : MonoBehaviour
{

    public GameObject EarthScrollView;							//积分排行榜的ScrollView
    public GameObject IntroducePanel;							//荣誉列表详情界面	
    /// <summary>
    /// Friend ranking entries, read once in Awake, so later changes in PlayerDataManager do not
    /// show until the screen is built again.
    /// </summary>
    private List<RankBase> rankEarth;
    public UIGrid arenaEarthGrid;

    public GameObject myIconShow;								//显示我的段位图标	
    public GameObject myRankShow;								//显示我的排名
    public GameObject myScoreShow;								//显示我的积分
    public GameObject myNameShow;								//显示我的名称

    public UILabel countDown;                                   // 倒计时
    /// <summary>
    /// Player's own ranking entry; besides filling the own row, its Count is the number of attempts
    /// that OnClickFightAction requires to be above zero.
    /// </summary>
    private RankBase m_rankBase;
    public UILabel m_countLabel;                                // 剩余挑战次数

    private List<PVPRankInfoDB> rankInfoList;                   //段位数据组

    /// <summary>
    /// Server time in seconds, read once in Awake and used only by InitTime, so the countdown is
    /// not refreshed while the screen stays open.
    /// </summary>
    private long currentTime;
    public GameObject boxEmpty;                                // 空显示


    private string selfId = string.Empty;
    void Awake()
    {
        // Only the UI layer is drawn and receives NGUI events after this, so rows created later
        // must sit on that layer.
        UICamera.mainCamera.cullingMask = 1 << LayerMask.NameToLayer("UI");
        UICamera.mainCamera.GetComponent<UICamera>().eventReceiverMask = 1 << LayerMask.NameToLayer("UI");

        // The same event name and handler must be passed to UnRegisterNetEventListener in
        // OnDestroy, or the dispatcher keeps calling this destroyed component.
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.getFriendData", OnNetFriendListInfo);
        selfId = ManagerHelper.GetGameDataManager().GetPlayerInfo().Id.ToString();
        rankEarth = PlayerDataManager.GetInstance().EndLessFriendRank.Value;
        m_rankBase = PlayerDataManager.GetInstance().EndLessOwnRank.Value;
        currentTime = PlayerDataManager.GetInstance().GetServerCurrentTime();

        InitTime();
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.getFriendData", OnNetFriendListInfo);
    }

    // Use this for initialization
    void Start()
    {
        selfDataInit();
        UpdateEarthScrollView();
    }


    /// <summary>
    /// Time left until the reset at Monday 05:00, counted in the hours of the server-epoch
    /// DateTime. Example: Wednesday 10:20 gives 4 days, 18 hours and 40 minutes.
    /// </summary>
    void InitTime()
    {
        // These starting values never reach the label: the branches below assign day, hour and
        // minute in every case.
        int day = 6;
        int hour = 15;
        int minute = 54;
        DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0);
        // 10,000,000 ticks make one second, so currentTime is taken as seconds since 1970. No
        // time-zone conversion is applied, so weekday and hour are those of offset zero.
        DateTime dtNow = dtStart.AddTicks(currentTime * 10000000);
        DayOfWeek currentDay = dtNow.DayOfWeek;
        int currentHour = dtNow.TimeOfDay.Hours;
        int currentMinute = dtNow.Minute;

        // Full days left from tomorrow's 05:00 until the Monday reset: Monday gives 6, Sunday
        // gives 0. Every weekday is covered below, so the value 0 here is overwritten or kept only
        // for Sunday.
        int lastDay = 0;
        if (currentDay == DayOfWeek.Monday)
        {
            lastDay = 6;
        }
        else if (currentDay == DayOfWeek.Tuesday)
        {
            lastDay = 5;
        }
        else if (currentDay == DayOfWeek.Wednesday)
        {
            lastDay = 4;
        }
        else if (currentDay == DayOfWeek.Thursday)
        {
            lastDay = 3;
        }
        else if (currentDay == DayOfWeek.Friday)
        {
            lastDay = 2;
        }
        else if (currentDay == DayOfWeek.Saturday)
        {
            lastDay = 1;
        }
        else if (currentDay == DayOfWeek.Sunday)
        {
            lastDay = 0;
        }
        // From 05:00 onward the day counts from 05:00 tomorrow, so 29 = 24 + 5. Before 05:00 one
        // more day is added (none on Monday, the reset day) and hours count to 05:00 today. The -1
        // applies because the partly used hour is shown as minutes.
        if (currentHour >= 5)
        {
            day = lastDay;
            hour = 29 - currentHour - 1;
        }
        else
        {
            // Example: Sunday 03:30 gives day (0+1)%7 = 1, hour 5-3-1 = 1, minute 30. Monday 03:30
            // gives (6+1)%7 = 0 days, 1 hour, 30 minutes.
            day = (lastDay + 1) % 7;
            hour = 5 - currentHour - 1;
        }

        // At minute 0 the minutes show 59 without changing the hour. Wednesday 10:00 therefore
        // shows 4 days, 18 hours, 59 minutes.
        if (currentMinute == 0)
        {
            minute = 59;
        }
        else
        {
            minute = 60 - currentMinute;
        }

        // The day is passed as a plain number, while hour and minute are zero-padded to two digits
        // ("D2"), e.g. 4, "08", "05".
        countDown.text = Localization.Format("time_format3", day, hour.ToString("D2"), minute.ToString("D2"));
    }
    void introduceIconDealWith(int IconType, int i)
    {
    }
    //////////////////////////////////////////////////////////////////积分排行榜
    void UpdateEarthScrollView()
    {
        // New rows go under the child named Grid, and arenaEarthGrid.Reposition lays them out
        // afterwards.
        GameObject gridObj = EarthScrollView.transform.FindChild("Grid").gameObject;
        GameObject arenaEveryInfoObj = GetLuaBehaviour.LuaInstance.GetGameObject("EndLessRanking");
        for (int i = 0; i < rankEarth.Count; i++)
        {
            GameObject arenaEveryInfo = PublicTools.NewGameObject(arenaEveryInfoObj, Vector3.zero, gridObj);
            // The row takes the grid's layer so the UI camera, limited to the UI layer in Awake,
            // draws it and sends it events.
            arenaEveryInfo.layer = gridObj.gameObject.layer;
            ArenaEveryInfo everyInfo = arenaEveryInfo.GetComponent<ArenaEveryInfo>();
            everyInfo.setEndLessEveryInfo(rankEarth[i]);
        }
        arenaEarthGrid.Reposition();

        // The empty placeholder is shown only when the ranking has no entries.
        boxEmpty.SetActive(rankEarth.Count == 0);
    }

    //////////////////////////////////////////////////////////////////自己信息初始化
    void selfDataInit()
    {
        // All four own-row values come from the ranking entry read in Awake, while the head
        // texture below uses the current player's HeadId.
        myRankShow.GetComponent<UILabel>().text = m_rankBase.Rank.ToString();
        myScoreShow.GetComponent<UILabel>().text = m_rankBase.Score.ToString();
        myNameShow.GetComponent<UILabel>().text = m_rankBase.Nick;
        m_countLabel.text = m_rankBase.Count.ToString();
        myIconShow.GetComponent<UITexture>().mainTexture = PublicTools.GetPlayerHeadImageNew(ManagerHelper.GetGameDataManager().GetPlayerInfo().HeadId);
    }

    //////////////////////////////////////////////////////积分图标显示
    void scoreIconShow(int score)
    {
        //倒叙显示数据
        if (rankInfoList.Count != 6)
        {
            // Any list size other than six leaves the sprite untouched, because the tier checks
            // below index entries 0 to 5.
            return;
        }
        // If the score falls in no tier, the empty name is still assigned to the sprite.
        String iconName = string.Empty;
        //1段
        if (score >= rankInfoList[0].MinScore)
        {
            // Tier 1 has no upper bound: any score at or above entry 0's MinScore matches. Tiers 2
            // to 6 need MinScore <= score <= MaxScore inclusive, checked in list order.
            iconName = "Arena_Dan1";
        }
            //2段
        else if (score >= rankInfoList[1].MinScore && score <= rankInfoList[1].MaxScore)
        {
            iconName = "Arena_Dan2";
        }
            //3段
        else if (score >= rankInfoList[2].MinScore && score <= rankInfoList[2].MaxScore)
        {
            iconName = "Arena_Dan3";
        }
            //4段
        else if (score >= rankInfoList[3].MinScore && score <= rankInfoList[3].MaxScore)
        {
            iconName = "Arena_Dan4";
        }
            //5段
        else if (score >= rankInfoList[4].MinScore && score <= rankInfoList[4].MaxScore)
        {
            iconName = "Arena_Dan5";
        }
            //6段
        else if (score >= rankInfoList[5].MinScore && score <= rankInfoList[5].MaxScore)
        {
            iconName = "Arena_Dan6";
        }
        myIconShow.GetComponent<UISprite>().spriteName = iconName;
    }

    // 返回按钮
    public void onReturnButtonClick()
    {
        // The battle type goes back to NoneFight before leaving for the PVP instance scene.
        FightDataManager.Instance().SetBattle(NoneFight.Name);
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.InstancePVP);
    }
    ///////////////////////////////////////////////////////////荣誉列表详情
    public void OnClickIntroducePanelCancle()
    {
        IntroducePanel.SetActive(false);
    }

    public void OnClickIntroducePanelOpen()
    {
        IntroducePanel.SetActive(true);
    }


    public void OnClickFightAction()
    {
        // With no attempts left, only a warning appears and no request is sent. Otherwise the
        // scene change waits for OnNetFriendListInfo.
        if (m_rankBase.Count <= 0)
        {
            UIMessageBox.ShowInfoBox("@warn_fight_limit_times");
            return;
        }
        NetManager.CommonDataReq.SendRequestGetFriendInfoData();
    }

    private void OnNetFriendListInfo(EventCustom ev)
    {
        int errorcode = ev.GetInt("ErrCode");
        // ErrCode -1 marks success; any other code is shown to the player and the screen stays.
        if (errorcode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorcode);
            return;
        }
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.BattlePrepare);
    }

}
