/*
 * Controls the chapter map screen for normal and special stages. Awake routes MapManager node
 * clicks to OnLevelNodeClick and registers the network reply listeners. Start builds the maps and,
 * when the special button is shown, starts its Spine intro animation. A node click records the
 * level, selects a gold or normal battle in FightDataManager and sends a request. The matching
 * reply handler then changes scene. Reply handlers treat ErrCode -1 as success and otherwise show
 * an error box. The class also handles friend help and friend room replies, the chapter reward
 * marker and the friend info panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Spine;

public class InstanceScene : MonoBehaviour {
    
    public static InstanceScene instince = null;

    public MapManager mapManager;

    private void Awake()
    {
        instince = this;

        // Must be set before Start calls InitMaps, because MapManager hands this callback to every
        // chapter map it creates.
        mapManager.battleCallback = OnLevelNodeClick;   // 节点监听

        //绑定NetWork监听
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.entryCopies", OnNetBattleFightInfo);      // 挑战副本的协议
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.getGoldCopiesData", OnNetGoldFightInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.helpFriend", OnNetHelpFriendApply);    // 请求支援或挑战好友
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.getFriendData", OnNetFriendListInfo);    // 好友列表协议
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.entryFriendRoom", OnNetFriendRoomApply);      // 进入好友房间
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.activityHandler.getChapterReward", OnNetChapterReward);

        // Hides or shows the chapter reward marker before the first frame.
        ResfreshChapter();
        // Set in Awake so that Start can check activeSelf to decide whether to start the button
        // animation.
        m_SpecialBut.SetActive(PublicTools.IsSystemVisable(8));
    }

    // Use this for initialization
    void Start ()
    {
        Init();
        if(m_SpecialBut.activeSelf)
        {
            // The completion listener and intro animation are set up only when the special button
            // is visible.
            fightButtonAnim.AddCompleteListener(OnFightButtonAnimComplete);
            InitFighButtonAnimState();
        }
    }

    void OnDestroy()
    {
        //解绑监听
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.entryCopies", OnNetBattleFightInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.getGoldCopiesData", OnNetGoldFightInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.helpFriend", OnNetHelpFriendApply);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.getFriendData", OnNetFriendListInfo);    //好友列表协议
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.activityHandler.getChapterReward", OnNetChapterReward);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.entryFriendRoom", OnNetFriendRoomApply);
    }

    // 初始化关卡地图
    void Init()
    {
        mapManager.InitMaps();
        // 获取刷新时的副本ID
        int battleStageId = PlayerDataManager.GetInstance().GetBattleStageID();
        
        PlayerInfo myInfo = ManagerHelper.GetGameDataManager().GetPlayerInfo();
        // A value of 1 under IsNextDupNow plays the unlock animation for DupNow. It must come
        // after InitMaps so the chapter is loaded, and resetting to 0 makes it play once.
        if(SceneShardData.GetInstance().GetInt("IsNextDupNow") == 1)
        {
            mapManager.UnlockLevel(myInfo.DupNow);
            SceneShardData.GetInstance().SetInt("IsNextDupNow", 0);
        }

        // Clears any stored battle result on entering this screen.
        PlayerDataManager.GetInstance().BattleResult.SetValue(null);
        PublicTools.CardShopOpen();
    }

    void InitFighButtonAnimState()
    {
        // Plays fly22 once; OnFightButtonAnimComplete then switches to a looping stand1.
        fightButtonAnim.SetAnim("fly22", false);
    }

    void OnNetFriendRoomApply(EventCustom ev)
    {
        int ErrCode = ev.GetInt("ErrCode");
        if (ErrCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(ErrCode);
            return;
        }
        // The friend flag and the StageFight battle are set before the scene change, so the next
        // scene finds them in place.
        PlayerDataManager.GetInstance().isFriend.SetValue(true);
        FightDataManager.Instance().SetBattle(StageFight.Name);
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.FriendFight);

    }

    void ResfreshChapter()
    {
        // Hidden first, so the marker stays off when no chapter qualifies.
        m_chapterAnima.SetActive(false);
        // Checks chapters 1 to Value - 1 of misc entry 23 and skips chapters already in the normal
        // chapter list. The marker shows at the first chapter whose star total is exactly 45.
        // Example: with Value 5, chapters 1 to 4 are checked.
        for (int i = 0; i < SQLiteDataManager.GetInstance().GetMiscellData(23).Value - 1; i++)
        {
         
            if (PlayerDataManager.GetInstance().GetNormalCopiesChapterData().Contains(i + 1))
            {
                continue;
            }
              
            if (PlayerDataManager.GetInstance().GetNormalCopiesTotalStarData(i + 1) == 45)
            {
                m_chapterAnima.SetActive(true);
                break;
            }
        }
    }

    void OnNetChapterReward(EventCustom ev)
    {
        // Runs the check again after a one-second delay, invoked by method name; the event data is
        // not used.
        Invoke("ResfreshChapter", 1);
    }

    void OnNetHelpFriendApply(EventCustom ev)
    {
        int ErrCode = ev.GetInt("ErrCode");
        if (ErrCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(ErrCode);
            return;
        }
        // FriendHelpTemp must point at the friend entry used for the request. Its button is
        // switched to NoShow and its collider is disabled so it can't be pressed again. Then the
        // help date is recorded for that friend.
        FriendHelpTemp.HelpButton.transform.FindChild("NoShow").gameObject.SetActive(true);
        FriendHelpTemp.HelpButton.transform.FindChild("Show").gameObject.SetActive(false);
        FriendHelpTemp.HelpButton.GetComponent<BoxCollider>().enabled = false;
        PlayerDataManager.GetInstance().SetFriendHelpDate(FriendHelpTemp.HelpfriendId);
    }

    void OnFightButtonAnimComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // fly22, the intro, leads into a looping stand1. fly11, started by OnSpecialLevelButton,
        // sets input back to the UI layer and moves to the InstanceChange scene.
        if (fightButtonAnim.AnimationName.Equals("fly22"))
        {
            fightButtonAnim.SetAnim("stand1", true);
        }
        else if (fightButtonAnim.AnimationName.Equals("fly11"))
        {
            UICamera.mainCamera.GetComponent<UICamera>().eventReceiverMask = (1 << LayerMask.NameToLayer("UI"));
            ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.InstanceChange);
        }
    }
    //关掉探险家显示面板
    public void OnClickCloseBut()
    {
        //删除grid子物体信息
        for (int i = 0; i < FriendInfoGrid.transform.childCount; i++)
        {
            // Unity defers Destroy until the end of the frame, so childCount stays stable while
            // this loop runs.
            Destroy(FriendInfoGrid.transform.GetChild(i).gameObject);
           
        }
        // Resets the scroll panel's clip offset and position so the panel starts at its origin
        // when opened again.
        FriendInfoGrid.transform.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        FriendInfoGrid.transform.parent.localPosition = Vector3.zero;
        FriendStagePanel.SetActive(false);
    }
    public GameObject FriendStagePanel;
    public GameObject m_closeBut;
    public UIGrid FriendInfoGrid;
    public UILabel m_stageValue;
    //打开章节奖励界面
    public GameObject m_uiChapterRewardPanel;
    public void OnClickChapterReward()
    {
        m_uiChapterRewardPanel.SetActive(true);
    }
   
    // 特殊副本
    public SkeletonAnimation fightButtonAnim;
    public GameObject m_chapteRewardBut;
    public GameObject m_ArenaBut;
    public GameObject m_EndLessBut;
    public GameObject m_BossBut;
    public GameObject m_SpecialBut;
    public void OnSpecialLevelButton()
    {
        if(PublicTools.IsSystemOpenWithBox(8))
        {
            // Plays fly11 once; its completion triggers the scene change in
            // OnFightButtonAnimComplete.
            fightButtonAnim.SetAnim("fly11", false);
        }
    }

	public void OnReturnButton()
	{
        NetManager.VersionReq.SendRequestVersionWithScene();
	}
    /// <summary>
    /// 到副本中挑战无尽模式
    /// </summary>
    /// <param name="ev"></param>
    void OnNetShowInfo(EventCustom ev)
    {
        int ErrCode = ev.GetInt("ErrCode");
        if (ErrCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(ErrCode);
            return;
        }

        Battle battle = FightDataManager.Instance().CurrentBattle;
        if (battle != null)
        {
            ManagerHelper.GetSceneManager().ChangeSceneWithAnim(battle.LastScene);
        }
    }

    public void OnBossButton()
    {
        TaskSceneJump.GetInstance().JumpScene(110);
    }

	private void OnLevelNodeClick(int levelID)
    {
        // The level is stored in both SceneShardData and PlayerDataManager before the battle type
        // is chosen.
        SceneShardData.GetInstance().SetInt("BattleId", levelID);

        PlayerDataManager.GetInstance().SetBattleStageID(levelID);
        CopiesDB copiesData = SQLiteDataManager.GetInstance().GetCopiesDBData(levelID);
        // Gold stages set up a GoldFight, reset it, prepare prop data and request gold data. The
        // reply goes to OnNetGoldFightInfo, which opens GoldFightPrepare.
        if (copiesData.CopiesType == CopiesType.GOLD)
        {
            FightDataManager.Instance().SetBattle(GoldFight.Name);
            // The cast relies on SetBattle having just made a GoldFight the current battle; the
            // same holds for NormalFight below.
            GoldFight goldfight = (GoldFight)FightDataManager.Instance().CurrentBattle;
            goldfight.Reset(levelID);
            PropDataManager.Instance().SetData(levelID);
            NetManager.BattleDataReq.SendRequestGoldCopiesData(levelID);
        }
        else
        {
            FightDataManager.Instance().SetBattle(NormalFight.Name);
            NormalFight normalFight = (NormalFight)FightDataManager.Instance().CurrentBattle;
            normalFight.LevelID = levelID;
            normalFight.Reset(levelID);
            // When system 17 is visible, friend data is requested first, and OnNetFriendListInfo
            // opens BattlePrepare. Otherwise the fight request is sent at once with an empty list
            // and -1.
            if (PublicTools.IsSystemVisable(17))
            {
                NetManager.CommonDataReq.SendRequestGetFriendInfoData();
            }
            else
            {
                NetManager.BattleDataReq.SendRequestNormalFight(levelID, new List<int>(), -1);    //直接发送挑战请求
            }
        }
    }

    public void OnNetGoldFightInfo(EventCustom ev)
    {
        int ErrCode = ev.GetInt("ErrCode");
        if (ErrCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(ErrCode);
            return;
        }

        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.GoldFightPrepare);
    }

    public void OnNetBattleFightInfo(EventCustom ev)
    {
        int ErrCode = ev.GetInt("ErrCode");
        if (ErrCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(ErrCode);
            return;
        }

        // Picks the GoldFight scene when the current battle's InstanceName equals GoldFight.Name,
        // and the Fight scene otherwise. CurrentBattle must be set at this point.
        if (FightDataManager.Instance().CurrentBattle.InstanceName == GoldFight.Name)
        {
            ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.GoldFight);
        }
        else
        {
            ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Fight);
        }
    }

    void OnNetFriendListInfo(EventCustom ev)
    {
        int ErrCode = ev.GetInt("ErrCode");
        if (ErrCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(ErrCode);
            return;
        }
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.BattlePrepare);
    }

    public FriendHeadStageInfo FriendHelpTemp;

    public GameObject m_chapterAnima;

}
