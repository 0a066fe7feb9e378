/*
 * Shows another player's profile and main team and offers collection, treasure, challenge and help
 * actions for that player. Awake picks the battle type, registers reply handlers and caches the
 * player's data through Init; Start then fills the labels, the member grid and the button states.
 * Each button sends a request through NetManager.FriendDataReq. The matching handler shows an
 * error box when ErrCode is not -1, and otherwise changes scene or updates the help button. A
 * challenge takes two round trips: the battle reply triggers a friend-data request, and that
 * request's reply opens BattlePrepare.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendLobbyController : MonoBehaviour, ISoldierInfoView
{
    public UILabel playerName;
    public UILabel playerLevel;//军衔等级
    public UITexture playerImage;
    public UIGrid memberGrid;
    public GameObject m_fightBut;
    public GameObject m_helpBut;
    /// <summary>
    /// Display data for the shown player (name, head, level, id and both teams), read once in Init.
    /// </summary>
    private FriendInfoData friendInfoData;
    /// <summary>
    /// Selects which team is shown: only A selects teamA, and any other value selects teamB.
    /// </summary>
    private TeamIndex curTeamIndex;

    private List<PlayerSoldier> teamA = new List<PlayerSoldier>();
    private List<PlayerSoldier> teamB = new List<PlayerSoldier>();

    /// <summary>
    /// Record that drives the challenge and help rules (battle, level, canHelpRealy, playerId).
    /// Init replaces this initial empty instance.
    /// </summary>
    private Friend pInfo = new Friend();//当前玩家属性
    private List<PlayerSoldier> teamSoldiers = new List<PlayerSoldier>();//所有角色

    void ISoldierInfoView.EvolveSoldier(PlayerSoldier pSoldier)
    {
       
    }

    /// <summary>
    /// Stores the soldier as the one to promote before switching to the SoldierCompound scene.
    /// </summary>
    void ISoldierInfoView.UpgradeSoldier(PlayerSoldier pSoldier)
    {
        PlayerDataManager.GetInstance().SetPromoteSoldier(pSoldier);
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(new object[] { GameScene.SoldierCompound });
    }

    void ISoldierInfoView.SellSoldier(PlayerSoldier pSoldier)
    {
       

    }

    void ISoldierInfoView.ChangeSoldierLockState(PlayerSoldier pSoldier)
    {
      
    }

    /// <summary>
    /// The battle type is chosen from isFriend before Init runs. ClickFightFriendBut sets
    /// FriendFight again just before sending a challenge.
    /// </summary>
    void Awake()
    {
        if (PlayerDataManager.GetInstance().isFriend.Value)
        {
            FightDataManager.Instance().SetBattle(FriendFight.Name);
        }
        else
        {
            FightDataManager.Instance().SetBattle(NoFriend.Name);
        }

        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.helpFriend", OnNetHelpFriendApply); //获取数据 
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.friendTreasure", OnNetFriendTreasure); //获取数据 
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.friendCollection", OnNetFriendCollect); //获取数据 
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.friendBattle", OnNetFriendBattle);//朋友没有指定出战阵容，去挑战好友
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.getFriendData", OnNetFriendListInfo); //获取数据 
        Init();
    }
    //打好友战斗
    void OnNetFriendBattle(EventCustom ev)
    {
        int errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
        // A successful challenge reply does not open the battle directly. It refreshes friend
        // data, and OnNetFriendListInfo opens BattlePrepare when that reply arrives.
        NetManager.CommonDataReq.SendRequestGetFriendInfoData();
    }
    //重新拿好友战斗阵容
    void OnNetFriendListInfo(EventCustom ev)
    {
        int errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(new object[] { GameScene.BattlePrepare });
    }
    //好友宝物界面
    void OnNetFriendTreasure(EventCustom ev)
    {
        int errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(new object[] { GameScene.Treasure });
    }
    //好友解封印界面
    void OnNetFriendCollect(EventCustom ev)
    {
        int errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(new object[] { GameScene.Collection });
    }
    //好友协助申请
    void OnNetHelpFriendApply(EventCustom ev)
    {
        int errorCode = ev.GetInt("ErrCode");
        if (errorCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorCode);
            return;
        }
        // Dims the help button and disables its collider, so help can be requested only once per
        // visit to this screen. The player's id is then recorded with PlayerDataManager.
        helpButChange(true);
        PlayerDataManager.GetInstance().SetFriendHelpDate(pInfo.playerId);
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.helpFriend", OnNetHelpFriendApply);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.friendTreasure", OnNetFriendTreasure);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.friendCollection", OnNetFriendCollect);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.friendBattle", OnNetFriendBattle);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.getFriendData", OnNetFriendListInfo);
    }

    /// <summary>
    /// All three steps read fields that Init set during Awake.
    /// </summary>
    void Start()
    {
        UpdatePlayerInfo();

        InitMembers();

        InitUILogic();
    }

    //战斗按钮不可点
    void InitUILogic()
    {
        // This only dims the fight button and leaves its collider enabled. Clicks still reach
        // ClickFightFriendBut, which re-checks both conditions and shows a message.
        if (pInfo.battle == 0 || pInfo.level < 5)
        {
            fightButChange(true);//战斗按钮不可点
        }
        if (pInfo.canHelpRealy == 0)
        {//协助按钮不可点
            helpButChange(true);
        }

    }

    // 战斗按钮可点的亮暗 ，暗代表不可点
    private void fightButChange(bool state)
    {
        // Expects child objects named NoShow and Show. FindChild returns null if either is
        // missing, and SetActive then throws.
        m_fightBut.transform.FindChild("NoShow").gameObject.SetActive(state);
        m_fightBut.transform.FindChild("Show").gameObject.SetActive(!state);
    }

    //协助按钮可点的亮暗， 暗 代表不可点
    private void helpButChange(bool state)
    {
        m_helpBut.transform.FindChild("NoShow").gameObject.SetActive(state);
        m_helpBut.transform.FindChild("Show").gameObject.SetActive(!state);
        // The collider is disabled whatever state is passed, so after any call the help button
        // stops receiving clicks.
        m_helpBut.GetComponent<BoxCollider>().enabled = false;
    }

    private void Init()
    {
        friendInfoData = PlayerDataManager.GetInstance().GetFriendInfoData();
        // mainArm is cast directly to TeamIndex; any value other than A falls back to team B.
        curTeamIndex = (TeamIndex)friendInfoData.mainArm;
        pInfo = PlayerDataManager.GetInstance().GetFriendSignleData();

        // The lists are assigned by reference, not copied, so this controller shares them with
        // friendInfoData.
        teamA = friendInfoData.teamA;
        teamB = friendInfoData.teamB;
    }

    private void InitMembers()
    {
        if (curTeamIndex == TeamIndex.A)
        {
            teamSoldiers = teamA;
        }
        else
        {
            teamSoldiers = teamB;
        }
        // Fills grid children in order, e.g. 3 soldiers and 5 children activate children 0 to 2
        // and return at i == 3. Children past the team size are left as they were. A null soldier
        // leaves its child active but not updated.
        int count = teamSoldiers.Count;
        for (int i = 0; i < memberGrid.transform.childCount; i++)
        {
            if (i == count)
            {
                return;
            }
            GameObject child = memberGrid.transform.GetChild(i).gameObject;
            child.SetActive(true);
            if (teamSoldiers[i] != null)
            {
                child.GetComponent<LobbySoldier>().UpdateSoldier(teamSoldiers[i]);
            }
        }
        memberGrid.Reposition();
    }

    /// <summary>
    /// Uses the same team choice as InitMembers, via GetTeamSoldiers.
    /// </summary>
    private List<PlayerSoldier> GetCurTeamSoldiers() //获取玩家当前队伍的兵力
    {
        return GetTeamSoldiers(curTeamIndex);
    }

    private List<PlayerSoldier> GetTeamSoldiers(TeamIndex index)//查找当前队伍的角色属性
    {
        if (index == TeamIndex.A)
        {
            return teamA;
        }
        return teamB;
    }

    private void UpdatePlayerInfo()
    {
        playerName.text = friendInfoData.playerName;
        playerImage.mainTexture = PublicTools.GetPlayerHeadImage(friendInfoData.headId);
        playerLevel.text = friendInfoData.level.ToString();

        // Hides both action buttons when the shown player is not in the friend list, so fight and
        // help are offered only to friends.
        if (PlayerDataManager.GetInstance().IsFriend(friendInfoData.friendId) == false)
        {
            m_fightBut.SetActive(false);
            m_helpBut.SetActive(false);
        }
    }

    #region UI Logic Function
    /// <summary>
    /// 点击解封印按钮
    /// </summary>
    public void ClickCollectBut()
    {

        // The reply arrives on the friendCollection route and opens the Collection scene.
        NetManager.FriendDataReq.SendRequestFriendTCollectInfoData(friendInfoData.friendId);
    }
    /// <summary>
    /// 点击战利品按钮
    /// </summary>
    public void ClickTreasureBut()
    {
        // The reply arrives on the friendTreasure route and opens the Treasure scene.
        NetManager.FriendDataReq.SendRequestFriendTreasureInfoData(friendInfoData.friendId);
    }

    /// <summary>
    /// 点击挑战好友
    /// </summary>
    public void ClickFightFriendBut()
    {
        // Level and battle are checked here as well as in InitUILogic, because the dimmed fight
        // button can still be clicked.
        if (pInfo.level < 5)
        {//玩家等级不足不能挑战
            UIMessageBox.ShowInfoBox(Localization.Format("Lobby_FriendLobbyController_limit1", 5));
            return;
        }
        if (pInfo.battle == 0)
        {//你的好友还没有准备好怪物，不能挑战
            UIMessageBox.ShowInfoBox("@Lobby_FriendLobbyController_limit2");
            return;
        }
        FightDataManager.Instance().SetBattle(FriendFight.Name);
        // The cast relies on the SetBattle call above having made a FriendFight the current
        // battle. LevelID is taken from pInfo.level.
        FriendFight battleData = (FriendFight)FightDataManager.Instance().CurrentBattle;
        battleData.LevelID = pInfo.level;
        NetManager.FriendDataReq.SendRequestFriendBattleData(pInfo.playerId);
    }

    /// <summary>
    /// 点击协助好友
    /// </summary>
    public void ClickFriendHelpBut()
    {
        // FHTime is compared with a fixed cap of 50; at 50 or more only an info box is shown.
        int sendTime = ManagerHelper.GetGameDataManager().GetPlayerInfo().FHTime;
        if (sendTime >= 50)
        {
            UIMessageBox.ShowInfoBox("@Friend_warn_limit_help");// 协助申请已达到最大次数，请明天再次申请
            return;
        }
        // The dialog receives the used count and the cap. The help request is sent only when its
        // callback reports confirmation.
        FriendHelpOpenAction.Create(sendTime, 50, (bool isConfirm) =>
        {
            if (isConfirm)
            {
                NetManager.FriendDataReq.SendRequestHelpFriendData(pInfo.playerId);
            }
        });
        

    }

    /// <summary>
    /// 返回
    /// </summary>
    public void ClickReturnBackBut()
    {
        // Returns to the previous scene when it was Arena, Friend, Instance or Tribe. From any
        // other scene the battle state is reset and the Lobby opens.
        if (ManagerHelper.GetSceneManager().LastScene != GameScene.Arena
            && ManagerHelper.GetSceneManager().LastScene != GameScene.Friend
            && ManagerHelper.GetSceneManager().LastScene != GameScene.Instance
            && ManagerHelper.GetSceneManager().LastScene != GameScene.Tribe)
        {
            PublicTools.ReSetBattle();
            ManagerHelper.GetSceneManager().ChangeSceneWithAnim(new object[] { GameScene.Lobby });
        }
        else
        {
            ManagerHelper.GetSceneManager().ChangeSceneWithAnim(new object[] { ManagerHelper.GetSceneManager().LastScene });
        }
    }

    #endregion
}
