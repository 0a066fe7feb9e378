/*
 * Runs the battle win settlement screen. Awake reads BattleResult and the stage record, styles the
 * star condition labels, and takes the gold amount from the reward list's gold entry when a stage
 * record exists, or from RankGold when it does not. Start fills the labels and starts the
 * experience bar animation, the star animation and the soldier rows. InitInfo queues follow-up
 * steps in m_ActionList: level-up notice, treasure view, then reward lottery. Each accepted click
 * runs the next step, and the popups call ActionOperate from their confirm callbacks, so the queue
 * keeps draining. When the queue is empty, ActionOperate changes to the current battle's
 * LastScene, and isReturning keeps that to a single request. Clicks are throttled to one per
 * second, and they stop advancing the queue once the lottery starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WinSettleController : MonoBehaviour
{

    /// <summary>
    /// Plays "xing" followed by the battle star count, for example "xing3".
    /// </summary>
    public SkeletonAnimation m_StarAnim;

    public UITexture m_HeadImage;

    public UILabel m_LevelLabel;

    public UILabel m_ExpLabel;

    public UIProgressBar m_ExpBar;

    public UILabel m_GoldLabel;
    public UIGrid m_SoldierGrid;


    //升级次数
    private int m_LevelUp;

    private PlayerLevelInfo m_OriginalLvInfo;

    private PlayerLevelInfo m_NewLvInfo;

    //角色升级获得金币
    private float m_LevelGold;

    /// <summary>
    /// Null when the battle id has no stage record; that case takes gold from RankGold and gives
    /// soldiers 0 arms exp.
    /// </summary>
    private CopiesDB m_CopiesData;

    private BattleResult m_Result;

    ///关卡星级顯示
    public GameObject m_Two;
    public GameObject m_Three;
    /// <summary>
    /// Set by ShowRewardItem; after that, clicks no longer advance the queue, and the lottery
    /// continues it through the callback it was given.
    /// </summary>
    bool mIsSettleLottery = false;

    /// <summary>
    /// Steps run first in, first out; each is removed after it is invoked.
    /// </summary>
    List<System.Action> m_ActionList = new List<System.Action>();

    void Awake()
    {
        // BattleResult.Value must already be set when this screen wakes.
        m_Result = PlayerDataManager.GetInstance().BattleResult.Value;
        m_CopiesData = SQLiteDataManager.GetInstance().GetCopiesDBData(m_Result.BattleId);
        InitSettleStarShow();
        if (m_CopiesData != null)
        {
            for (int i = 0; i < m_Result.Reward.Count; i++)
            {
                //gold
                if (m_Result.Reward[i].Type == (int)EItemType.Gold)
                {
                    m_LevelGold = m_Result.Reward[i].Num;
                    break;
                }
            }
        }
        else
        {
            m_LevelGold = m_Result.RankGold;
        }
    }

    void InitSettleStarShow()
    {
        // DeStar 1 recolors and outlines the labels of both m_Two and m_Three, 2 only m_Three, and
        // 3 moves both objects and restyles m_Two; any other value leaves the labels unchanged.
        if (m_Result.DeStar == 1)
        {
            m_Two.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.9f, 0.9f, 0.9f, 1.0f);
            m_Three.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.9f, 0.9f, 0.9f, 1.0f);
            m_Two.transform.FindChild("Label").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
            m_Three.transform.FindChild("Label").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
        }
        else if (m_Result.DeStar == 2)
        {
            m_Three.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.9f, 0.9f, 0.9f, 1.0f);
            m_Three.transform.FindChild("Label").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
        }
        else if (m_Result.DeStar == 3)
        {
            m_Three.transform.localPosition = new Vector3(105, 12, 0);
            m_Two.transform.localPosition = new Vector3(210, 0, 0);
            m_Two.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.9f, 0.9f, 0.9f, 1.0f);
            m_Two.transform.FindChild("Label").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;
        }
    }

    void Start()
    {
        InitInfo();
        // With zero stars no animation is played.
        if (m_Result.BattleStar > 0)
        {
            ShowStarAnim();
        }
        StartCoroutine(UpdateSoldiers());
    }

    void Update()
    {

    }

    /// <summary>
    /// Stays false until InitInfo finishes, and after each accepted click it stays false for one
    /// second until ClickStateChange runs.
    /// </summary>
    bool canClick = false;
    public void OnClick()
    {
        if (canClick)
        {
            canClick = false;
            if (!mIsSettleLottery)
            {
                ActionOperate();
            }
            Invoke("ClickStateChange", 1f);
        }
    }

    void ClickStateChange()
    {
        canClick = true;
    }

    void InitInfo()
    {
        PlayerInfo mPlayerInfo = ManagerHelper.GetGameDataManager().GetPlayerInfo();
        //基本信息
        m_HeadImage.mainTexture = PublicTools.GetPlayerHeadImage(mPlayerInfo.HeadId);
        m_LevelLabel.text = mPlayerInfo.Level.ToString();
        m_GoldLabel.text = m_LevelGold.ToString();

        //经验信息
        m_OriginalLvInfo = new PlayerLevelInfo();
        m_OriginalLvInfo.type = m_Result.PlayerOldType;
        m_OriginalLvInfo.level = m_Result.PlayerOldLevel;
        m_OriginalLvInfo.expPercent = m_Result.PlayerOldExpPercent;
        // The bar starts at the old percentage and UpdateExpShow fills it toward the new one.
        m_ExpBar.value = m_OriginalLvInfo.expPercent;


        m_NewLvInfo = new PlayerLevelInfo();
        m_NewLvInfo.type = mPlayerInfo.Type;
        m_NewLvInfo.level = mPlayerInfo.Level;
        m_NewLvInfo.expPercent = PlayerDataManager.GetInstance().GetPlayerExpPercent();
        // Each type step counts as 99 levels. For example, old type 0 level 98 to new type 1 level
        // 2 gives 2 - 98 + 99 = 3 bar wraps.
        m_LevelUp = m_NewLvInfo.level - m_OriginalLvInfo.level + (m_NewLvInfo.type - m_OriginalLvInfo.type) * 99;
        StarShowExpGrow();
        // The level-up notice is queued only when the level or the type went up.
        if (m_NewLvInfo.level > m_OriginalLvInfo.level || m_NewLvInfo.type > m_OriginalLvInfo.type)
        {
            m_ActionList.Add(ShowPlayerLevelUp);
        }

        if (m_Result.TreasureID > 0)
        {
            m_ActionList.Add(ShowGotTreasure);
        }
        if (m_Result.Item != null)
        {
            m_ActionList.Add(ShowRewardItem);
        }
        canClick = true; //啥都干完了之后在允许点击
    }

    IEnumerator UpdateSoldiers()
    {
        // VIP time remaining adds half again, truncated to an int: 40 becomes 60.
        int _armsExp = m_CopiesData != null ? m_CopiesData.ArmsExp : 0;
        if (PlayerDataManager.GetInstance().getVipOverplus() > 0)
        {
            _armsExp += (int)(_armsExp * 0.5);
        }

        var teamSoldiers = PlayerDataManager.GetInstance().GetSoldiersInTeam();
        for (int i = 0; i < teamSoldiers.Count; i++)
        {
            SettleSoldier.Create(m_SoldierGrid.gameObject, teamSoldiers[i], _armsExp);
        }
        // Reposition waits until the end of the frame so the newly created soldier rows are laid
        // out together.
        yield return new WaitForEndOfFrame();
        m_SoldierGrid.Reposition();
    }

    void ShowStarAnim()
    {
        m_StarAnim.SetAnim("xing" + m_Result.BattleStar.ToString(), false);
    }

    void StarShowExpGrow()
    {
        // Ticks every 0.02 s and adds 0.01 per tick, so a full bar takes 100 ticks, about 2
        // seconds.
        InvokeRepeating("UpdateExpShow", 0, 0.02f);
    }


    private void UpdateExpShow()
    {
        // Filling continues while wraps remain or the bar is below its target. For example,
        // starting at 0.8 with one wrap and a target of 0.3, it takes 20 ticks to reach 1, resets
        // to 0, then takes 30 more ticks.
        if ((m_LevelUp > 0) || m_ExpBar.value < m_NewLvInfo.expPercent)
        {
            m_ExpBar.value += 0.01f;
            if (m_ExpBar.value >= 1)
            {
                m_LevelUp--;
                m_ExpBar.value = 0;
            }
        }
        else
        {
            CancelInvoke("UpdateExpShow");
        }
        // Shows the level reached so far, wrapped into 1..99. Example: new level 5 with 2 wraps
        // left shows (5 + 98 - 2) % 99 + 1 = 3.
        m_LevelLabel.text = ((m_NewLvInfo.level + 98 - m_LevelUp) % 99 + 1).ToString();
        // The percentage is truncated, so 0.256 shows as 25%.
        m_ExpLabel.text = ((int)(m_ExpBar.value * 100)).ToString() + "%";
    }

    //Action 管理器
    void ActionOperate()
    {
        if (m_ActionList.Count > 0)
        {
            m_ActionList[0]();
            m_ActionList.RemoveAt(0);
        }
        else
        {
            // An empty queue returns to the battle's LastScene only once; if there is no current
            // battle, nothing happens.
            if (!isReturning)
            {
                isReturning = true;
                Battle _mCurBattle = FightDataManager.Instance().CurrentBattle;
                if (_mCurBattle != null)
                {
                    ManagerHelper.GetSceneManager().ChangeSceneWithAnim(new object[] { _mCurBattle.LastScene });
                }
            }
        }
    }

    void ShowPlayerLevelUp()
    {
        SoldierExpInfo _upExp = SQLiteDataManager.GetInstance().GetPlayerUpgradeData(m_NewLvInfo.type, m_NewLvInfo.level);
        // The notice is created under this object's parent, and the level, power and diamond
        // values come from the upgrade record for the new type and level.
        PlayerLevelUpNotice _notice = PlayerLevelUpNotice.Create(transform.parent.gameObject, m_NewLvInfo.level, _upExp.Power, _upExp.Diamond);
        int oldMaxPower = ManagerHelper.GetGameDataManager().GetPlayerInfo().MaxPower;
        int newMaxPower = m_Result.SettlePlayer.MaxPower;
        // oldMaxPower is read before player info is updated, so the notice gets both the old and
        // the new values.
        if (oldMaxPower != newMaxPower)
        {
            ManagerHelper.GetGameDataManager().GetPlayerInfo().MaxPower = newMaxPower;
        }
        _notice.UpdateInfo(m_NewLvInfo.level, _upExp.Power, _upExp.Diamond, oldMaxPower, newMaxPower);
        // Confirming the notice runs the next queued step.
        _notice.confimCallback = new PlayerLevelUpNotice.ConfirmDelegate(ActionOperate);
    }

    void ShowGotTreasure()
    {
        RewardTreasureView _view = RewardTreasureView.Create(transform.parent.gameObject, m_Result.TreasureID);
        _view.confimCallback = new RewardTreasureView.ConfirmDelegate(ActionOperate);
    }



    void ShowRewardItem()
    {
        mIsSettleLottery = true;
        // The lottery receives ActionOperate, so the queue continues when it finishes.
        BattleSettleController.Instance.ShowSettleLottery(m_Result.BattleId, m_Result.Item, ActionOperate);
    }

    bool isReturning = false;

    /// <summary>
    /// Holds a type, level and experience fraction; InitInfo builds one from the old battle result
    /// values and one from the current player.
    /// </summary>
    public class PlayerLevelInfo
    {
        public int type;
        public int level;
        public float expPercent;
    }
}
