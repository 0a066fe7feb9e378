/*
 * Runs the boss fight screen, filling it from the boss data already held in
 * PlayerDataManager.bossShowData. Awake limits the UI camera to the UI layer, registers two
 * network replies and calls RefreshData. RefreshData looks up the boss, its skill and its
 * background, then fills the player's labels, the time caption, the expiry time and the rank list.
 * Update redraws the countdown whenever the server clock changes. Once time runs out it asks the
 * server for new boss data, and the reply comes back through OnBossInfo into RefreshData. The
 * attack button first checks the attack count and Flag, then requests friend data; a successful
 * reply moves to the battle preparation scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
///  oss主界面
/// </summary>
public class BossFightController : MonoBehaviour
{
    /// <summary>
    /// 奖励图片
    /// </summary> 
    private List<RankBase> rankEarth;
    /// <summary>
    /// 个人图像
    /// </summary>
    public GameObject myIconShow;
    /// <summary>
    /// 个人排名
    /// </summary>
    public GameObject myRankShow;
    /// <summary>
    /// 个人积分 
    /// </summary>
    public GameObject myScoreShow;
    /// <summary>
    ///  
    /// 个人名字
    /// </summary>
    public GameObject myNameShow;

    /// <summary>
    ///  距离结束时间
    /// </summary>
    public UILabel countDown;

    /// <summary>
    /// 奖励界面         
    /// </summary>
    public BossScrollWarpController m_reward;

    /// <summary>
    ///  Boss界面
    /// </summary>
    public BossScrollWarpController m_bossrank;
    /// <summary>
    ///  奖励排行榜选项
    /// </summary>
    public GameObject m_rankRewardPanel;
    /// <summary>
    ///  排行界面
    /// </summary>
    public GameObject m_rankBossPanel;

    /// <summary>
    /// Caption above the countdown; RefreshData picks its localized text from Flag.
    /// </summary>
    public UILabel m_timeLable;

    public UITexture m_backGround;

    /// <summary>
    /// Shows myBoss.Count, the same value OnClickFightAction checks before it lets an attack start.
    /// </summary>
    public UILabel m_countValue;

    /// <summary>
    /// Source of the rank, score and nick that selfDataInit writes; it must be non-null before that
    /// method runs.
    /// </summary>
    private RankBase m_rankBase;

    /// <summary>
    /// 技能
    /// </summary>
    private PropSkill m_propKill;
    /// <summary>
    /// Boss数据
    /// </summary>
    private BossMonsterBase m_bossData;

    /// <summary>
    /// 是否继续
    /// </summary>

    private bool m_isRequested = false;

    /// <summary>
    /// 当前过期时间
    /// </summary>
    private long m_expireTime;

    /// <summary>
    /// Server time that the countdown was last drawn against; Update compares it with the live
    /// server time, so InitTime only reruns when that value changes.
    /// </summary>
    private long currentTime;
    /// <summary>
    /// 本地玩家名字
    /// </summary>
    string selfName = string.Empty;

    /// <summary>
    /// 当前是否活动
    /// </summary>
    private int Flag = -1;

    /// <summary>
    /// RefreshData reads bossShowData.Value straight away, so that data must already be present
    /// when this component wakes.
    /// </summary>
    void Awake()
    {
        // Both masks are set to a single-bit mask for the "UI" layer, so the camera draws and
        // takes input from that layer only.
        UICamera.mainCamera.cullingMask = 1 << LayerMask.NameToLayer("UI");
        UICamera.mainCamera.GetComponent<UICamera>().eventReceiverMask = 1 << LayerMask.NameToLayer("UI");

        // Each listener here is removed in OnDestroy with the same method, which keeps the
        // registrations balanced for the life of this object.
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.getBossData", OnBossInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.getFriendData", OnNetFriendListInfo);
        RefreshData();

    }
    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.getBossData", OnBossInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.getFriendData", OnNetFriendListInfo);
    }

    /// <summary>
    /// An ErrCode of -1 counts as success; any other code shows an error box and leaves the screen
    /// as it was. On success the screen is rebuilt from PlayerDataManager, not from the event
    /// itself.
    /// </summary>
    void OnBossInfo(EventCustom ev)
    {
        int _errCode = ev.GetInt("ErrCode");
        if (_errCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(_errCode);
            return;
        }
        RefreshData();
    }


    /// <summary>
    /// 更新数据信息
    /// </summary>
    void RefreshData()
    {

        //获得Boss背景信息为了获得技能图标信息
        int _bossId = PlayerDataManager.GetInstance().bossShowData.Value.bossInfo.BossId;
        // m_bossData is kept for its SkillId, and m_propKill supplies the name and description
        // that OnClickBossKillInfo shows.
        m_bossData = SQLiteDataManager.GetInstance().GetBossData(_bossId);
        m_propKill = ManagerHelper.GetDBDataManager().GetPropSkillData(m_bossData.SkillId);

        BossCopies _bossCopies = SQLiteDataManager.GetInstance().GetBossDBData(_bossId);

        // BottomPicture is appended to the Resources path, so each boss record selects its own
        // background texture.
        m_backGround.mainTexture = Resources.Load<Texture2D>("Boss/Texture/BossBackground" + _bossCopies.BottomPicture);

        selfName = ManagerHelper.GetGameDataManager().GetPlayerInfo().Nick;
        myNameShow.GetComponent<UILabel>().text = selfName.ToString();

        // A negative rank is shown as "--".
        int _rank = PlayerDataManager.GetInstance().bossShowData.Value.myBoss.Rank;

        if (_rank < 0)
        {
            myRankShow.GetComponent<UILabel>().text = "--";
        }
        else
        {
            myRankShow.GetComponent<UILabel>().text = _rank.ToString();
        }
        // A zero Harm overrides whatever rank was written above, because this check runs
        // afterwards. For example, rank 3 with harm 0 still shows "--".
        if (PlayerDataManager.GetInstance().bossShowData.Value.myBoss.Harm == 0)
        {
            myRankShow.GetComponent<UILabel>().text = "--";
        }

        m_countValue.text = PlayerDataManager.GetInstance().bossShowData.Value.myBoss.Count.ToString();
        myScoreShow.GetComponent<UILabel>().text = PlayerDataManager.GetInstance().bossShowData.Value.myBoss.Harm.ToString();
        myIconShow.GetComponent<UITexture>().mainTexture = PublicTools.GetPlayerHeadImageNew(ManagerHelper.GetGameDataManager().GetPlayerInfo().HeadId);

        // Flag sets the time caption here and also decides later whether OnClickFightAction may
        // request a fight; only the value 1 allows one.
        Flag = PlayerDataManager.GetInstance().bossShowData.Value.bossInfo.Flag;

        if (Flag == 1)
        {
            //状态1击杀挑战时间 
            m_timeLable.text = Localization.Get("Boss_BossFightController_time_label1");
        }
        else
        {
            //状态200公示结果时间
            m_timeLable.text = Localization.Get("Boss_BossFightController_time_label2");
        }

        // InitTime subtracts currentTime from m_expireTime and reads the difference as seconds.
        m_expireTime = PlayerDataManager.GetInstance().bossShowData.Value.bossInfo.Duration;
        currentTime = PlayerDataManager.GetInstance().GetServerCurrentTime();
        InitTime();
        // Keeps the rank list that was current at this refresh; OnClickBossRank passes this list
        // to the rank panel.
        rankEarth = PlayerDataManager.GetInstance().bossShowData.Value.rankList;
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Polls every frame, but the label is only rebuilt when the server time value differs from
        // the last one drawn.
        if (currentTime != PlayerDataManager.GetInstance().GetServerCurrentTime())
        {
            currentTime = PlayerDataManager.GetInstance().GetServerCurrentTime();
            InitTime();
        }

    }

    /// <summary>
    /// 时间初始化程序
    /// </summary>

    void InitTime()
    {
        // Seconds left. For example, an expiry of 100000 against a server time of 96340 leaves
        // 3660, which is 1 hour and 1 minute.
        long _subTime = (m_expireTime - currentTime);

        // Once time has run out, new boss data is requested only once; m_isRequested is never
        // cleared here, so later expiries send no further request.
        if (_subTime < 0 && !m_isRequested)
        {
            m_isRequested = true;
            //请求网络数据
            NetManager.BossDataReq.SendRequestBossShow();
        }

        // Only days, hours and minutes are shown, and seconds are dropped. For example, 90061
        // seconds shows as 1天1时1分.
        TimeSpan _time = TimeSpan.FromSeconds(_subTime);
        countDown.text = System.Convert.ToString(_time.Days) + "天" + System.Convert.ToString(_time.Hours) + "时" + System.Convert.ToString(_time.Minutes) + "分";
    }


    /// <summary>
    ///显示具体排名奖励信息
    /// </summary>
    void introduceIconDealWith(int IconType, int i)
    {

    }


    /// <summary>
    /// 个人数据显示
    /// </summary>
    void selfDataInit()
    {
        // Overwrites the same labels that RefreshData fills, using m_rankBase instead of
        // bossShowData.
        myRankShow.GetComponent<UILabel>().text = m_rankBase.Rank.ToString();
        myScoreShow.GetComponent<UILabel>().text = m_rankBase.Score.ToString();
        myNameShow.GetComponent<UILabel>().text = m_rankBase.Nick;
    }

    /// <summary>
    /// 获得积分
    /// </summary>
    void scoreIconShow(int score)
    {

    }


    /// <summary>
    /// 返回按钮
    /// </summary>

    public void onReturnButtonClick()
    {
        //切换到打架模式
        //返回竞技场
        //先清理，清理战斗相关信息
        FightDataManager.Instance().SetBattle(NoneFight.Name);
        // The current battle is set to NoneFight before the scene change.
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(new object[] { GameScene.InstancePVP });

    }
    /// <summary>
    /// 奖励界面
    /// </summary>
    public void OnClickIntroducePanelCancle()
    {
        // The list is emptied before the panel is hidden, so OnClickRewardRank rebuilds it from
        // scratch the next time it opens.
        m_reward.clearList();
        m_rankRewardPanel.SetActive(false);
    }
    /// <summary>
    /// 排行界面
    /// </summary>
    public void OnClickRankBossCancle()
    {
        // Same pattern as the reward panel: the rank list is cleared here and filled again by
        // OnClickBossRank.
        m_bossrank.clearList();
        m_rankBossPanel.SetActive(false);
    }

    /// <summary>
    ///  Boss攻击
    /// </summary>

    public void OnClickFightAction()
    {
        // With no attacks left, a warning is shown and nothing is requested.
        if (PlayerDataManager.GetInstance().bossShowData.Value.myBoss.Count <= 0)//攻击次数
        {
            UIMessageBox.ShowInfoBox("@Boss_BossFightController_warn1");
            return;
        }
        // Only Flag 1 sends the friend request; the scene change itself waits for a successful
        // reply in OnNetFriendListInfo.
        if (this.Flag == 1)
        {
            //请求好友数据
            //进入准备阶段
            NetManager.CommonDataReq.SendRequestGetFriendInfoData();
        }
        else
        {
            //进入准备阶段
            UIMessageBox.ShowInfoBox("@Boss_BossFightController_warn2");
        }
    }

    /// <summary>
    /// 排行显示
    /// </summary>

    public void OnClickRewardRank()
    {
        //奖励排行榜
        m_rankRewardPanel.SetActive(true);
        // The wrap content is filled on every open, which pairs with clearList in
        // OnClickIntroducePanelCancle.
        m_reward.setWrapContent();
    }
    /// <summary>
    /// 排行显示
    /// </summary>
    public void OnClickBossRank()
    {   // Boss排行在进来之时已经全部数据赋值
        m_rankBossPanel.SetActive(true);
        // Passes the list saved by the latest RefreshData, so after a data refresh the panel shows
        // the newer ranking.
        m_bossrank.setBossRankWrapContent(rankEarth);
    }

    /// <summary>
    ///  点击奖励
    /// </summary>
    public void OnClickBossRankInfo()
    {
        string name = string.Empty;//BossSkill数据库描述
        UIMessageBox.ShowBossHarmInfo(name, null);
    }
    /// <summary>
    ///  点击奖励
    /// </summary>
    public void OnClickBossRewardInfo()
    {
        string name = string.Empty;//BossSkill数据库描述
        UIMessageBox.ShowBossRewardInfo(name, null);
    }

    /// <summary>
    ///  点击技能
    /// </summary>
    public void OnClickBossKillInfo()
    {
        // Depends on m_propKill, which RefreshData set during Awake.
        string name = m_propKill.Name;
        string skillDesc = m_propKill.SkDesc;

        UIMessageBox.ShowBossSkillInfo(name, skillDesc, null);
    }

    /// <summary>
    /// 获取好友列表返回
    /// </summary>
    /// <param name="ev"></param>
    void OnNetFriendListInfo(EventCustom ev)
    {
        // This is the second half of the attack flow that OnClickFightAction starts; any code
        // other than -1 stops it with an error box.
        int _errCode = ev.GetInt("ErrCode");
        if (_errCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(_errCode);
            return;
        }
        // A successful friend-data reply moves to the battle preparation scene.
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(new object[] { GameScene.BattlePrepare });
    }
}
