/*
 * Runs the friend screen: the friend list, the friend-application list, the invite-reward column
 * and the platform-binding panels. Awake stores the instance in a static field, registers seven
 * network reply handlers (removed in OnDestroy), loads the data and sorts friends. Start builds
 * the rows in a fixed order. FriendEveryInfo rows record the row, the applicant and the answer in
 * FriendTempObj, friendTemp and markTemp before sending a request. Each reply handler ignores the
 * payload beyond ErrCode, treats -1 as success and then updates that recorded row and
 * PlayerDataManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class FriendController : MonoBehaviour
{
    /// <summary>
    /// Target height in pixels for soldier reward heads; the width is scaled by the same ratio so
    /// the aspect stays unchanged.
    /// </summary>
    private const float headHeight = 76;   //小兵头像高度

    /// <summary>
    /// Set in Awake; FriendEveryInfo rows use it to write the pending row, applicant and answer
    /// before sending a request.
    /// </summary>
    public static FriendController Instance = null;

    public GameObject ClickFriendPanel;         //dayFun 检测是否点击空白处界面

    public UILabel ApplyFriendNum;              //申请好友数量

    public UIGrid friendGrid;                   //好友列表
    public GameObject friendHeartShow;          //红心

    public UIGrid friendApplyGrid;              //申请好友列表

    public UIGrid InviteFriendsGrid;            //赠送体力信息
    /// <summary>
    /// Row of the request currently awaited. Reply handlers update whichever row is stored here
    /// when the reply arrives, so a newer request overwrites the target of an older one.
    /// </summary>
    public FriendEveryInfo FriendTempObj;
    /// <summary>
    /// Answer to a friend application, set by dealFriendApply: 0 rejects, 1 accepts.
    /// </summary>
    public int markTemp;

    public GameObject RightShow;                //显示信息
    public GameObject LeftShow;                 //好友奖励选项

    public GameObject boxApplyEmpty;            //空显示
    /// <summary>
    /// Stays -100 until Awake; -1 selects the NoBindingPanel view in InitFriendInfo and the
    /// platform prompt in ClickAccessPlatform.
    /// </summary>
    private int PlId = -100;

    private GameObject parendObj;               //好友父节点
    private GameObject parendApplyObj;          //好友申请父节点

    private List<Friend> friendList;        //好友列表
    private List<FriendApply> friendApplyList;  //好友申请列表
    private List<FriendApplyRewardDB> apllyRewardList;  //赠送体力

    void Awake()
    {
        Instance = this;

        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.searchFriend", OnNetSearchFriend);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.disposeApplication", OnNetDealFriendApply);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.helpFriend", OnNetHelpFriendApply);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.entryFriendRoom", OnNetFriendRoomApply);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.sendFriendInvitation", OnNetApplyFriend);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.closeFriendApplication", OnNetCloseApplyFriend);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.sendApplyData", OnNetCommondData);



        friendList = PlayerDataManager.GetInstance().GetFriendDate();
        friendApplyList = PlayerDataManager.GetInstance().GetFriendApplyDate();
        PlId = ManagerHelper.GetGameDataManager().GetPlayerInfo().PlId;
        apllyRewardList = SQLiteDataManager.GetInstance().GetFriendApplyInfoList();
        parendObj = friendGrid.gameObject;
        parendApplyObj = friendApplyGrid.gameObject;

        // Friends are ordered by ascending level, and by ascending playerId within a level; e.g.
        // (level 3, id 9) comes before (level 3, id 12) and both before level 5.
        friendList.Sort((Friend x, Friend y) =>
        {
            if (x.level != y.level)
            {
                return x.level - y.level;
            }
            else
            {
                return x.playerId - y.playerId;
            }
        });
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.searchFriend", OnNetSearchFriend);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.disposeApplication", OnNetDealFriendApply);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.helpFriend", OnNetHelpFriendApply);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.entryFriendRoom", OnNetFriendRoomApply);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.sendFriendInvitation", OnNetApplyFriend);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.closeFriendApplication", OnNetCloseApplyFriend);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.sendApplyData", OnNetCommondData);
    }

    private void OnNetApplyFriend(EventCustom ev)
    {
        int errorcode = ev.GetInt("ErrCode");
        if (errorcode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorcode);
            return;
        }
        // Only the stored count is updated; the reward column built in InitApplyFriendList is not
        // redrawn here.
        PlayerDataManager.GetInstance().SetPlayerIntNumAdd();
    }

    private void OnNetSearchFriend(EventCustom ev)
    {
        int errorcode = ev.GetInt("ErrCode");
        if (errorcode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorcode);
            return;
        }
        UIMessageBox.ShowInfoBox("添加好友成功");
    }

    /// <summary>
    /// The applicant being answered, set by its row when the answer is sent.
    /// </summary>
    public Friend friendTemp = new Friend();
    private void OnNetDealFriendApply(EventCustom ev)
    {
        int errorcode = ev.GetInt("ErrCode");
        if (errorcode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorcode);
            return;
        }
        // 隐藏按钮
        FriendTempObj.transform.FindChild("CancleBut").gameObject.SetActive(false);
        FriendTempObj.transform.FindChild("AcceptBut").gameObject.SetActive(false);
        // The answered row loses both buttons. A rejection (0) shows the not-helped state. An
        // acceptance adds the applicant to the friend data and shows the helped state, but adds no
        // row to the friend grid.
        if (markTemp == 0)
        {
            FriendTempObj.NoSelectHelp.SetActive(true);
            FriendTempObj.SelectHelp.SetActive(false);
        }
        else
        {
            PlayerDataManager.GetInstance().AddFriendListeInfo(friendTemp);
            FriendTempObj.NoSelectHelp.SetActive(false);
            FriendTempObj.SelectHelp.SetActive(true);
        }
        // The application is deleted by friendTemp.playerId whether it was accepted or rejected.
        PlayerDataManager.GetInstance().SetDeleteFriendApply(friendTemp.playerId);
    }

    private void OnNetHelpFriendApply(EventCustom ev)
    {
        int errorcode = ev.GetInt("ErrCode");
        if (errorcode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorcode);
            return;
        }
        // After a successful help, the row switches to the not-available state and the help is
        // recorded under that row's friendPlayerId.
        FriendTempObj.NoSelectHelp.SetActive(true);
        FriendTempObj.SelectHelp.SetActive(false);
        PlayerDataManager.GetInstance().SetFriendHelpDate(FriendTempObj.friendPlayerId);
    }

    private void OnNetFriendRoomApply(EventCustom ev)
    {
        int errorcode = ev.GetInt("ErrCode");
        if (errorcode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorcode);
            return;
        }
        // The friend flag and the FriendFight battle type are set before the scene change, so they
        // are already in place when the battle scene loads.
        PlayerDataManager.GetInstance().isFriend.SetValue(true);
        FightDataManager.Instance().SetBattle(FriendFight.Name);
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.FriendFight);
    }
    // Use this for initialization
    void Start()
    {
        // InitFriendInfo, UpdateFriendScrollView and InitApplyFriendList run in this order.
        InitFriendInfo();
        UpdateFriendScrollView();
        InitApplyFriendList();
    }

    /// <summary>
    ///  初始化申请好友列表
    /// </summary>
    void InitApplyFriendList()
    {
        int inviteCount = ManagerHelper.GetGameDataManager().GetPlayerInfo().InNum;
        String appyItemName = string.Empty;

        PlId = ManagerHelper.GetGameDataManager().GetPlayerInfo().PlId;
        for (int i = 0; i < apllyRewardList.Count; i++)
        {
            // Entry i is drawn into the i-th child of LeftShow, so LeftShow needs at least as many
            // children as the reward table has entries; GetChild throws otherwise.
            Transform item = LeftShow.transform.GetChild(i);
            int itemType = apllyRewardList[i].ItemType;
            int icon = apllyRewardList[i].Icon;
            int itemId = apllyRewardList[i].ItemId;
            int num = apllyRewardList[i].Num;
            // Item type 2 picks its sprite by Icon value 1 to 5; any other Icon leaves the sprite
            // as it is in the prefab.
            if (itemType == 2)
            {
                appyItemName = Localization.Get("reward_name_type_2");
                if (icon == 1)
                {
                    item.FindChild("RewardValue").GetComponent<UISprite>().spriteName = "MailReward_2";
                }
                else if (icon == 2)
                {
                    item.FindChild("RewardValue").GetComponent<UISprite>().spriteName = "Shop_zuanshi_1";
                }
                else if (icon == 3)
                {
                    item.FindChild("RewardValue").GetComponent<UISprite>().spriteName = "Shop_zuanshi_2";
                }
                else if (icon == 4)
                {
                    item.FindChild("RewardValue").GetComponent<UISprite>().spriteName = "Shop_zuanshi_3";
                }
                else if (icon == 5)
                {
                    item.FindChild("RewardValue").GetComponent<UISprite>().spriteName = "Shop_zuanshi_4";
                }



                item.FindChild("RewardHead").gameObject.SetActive(false);
                item.FindChild("RewardValue").gameObject.SetActive(true);
            }
            else if (itemType == (int)EItemType.Gold)
            {
                appyItemName = Localization.Get("reward_name_type_3");
                item.FindChild("RewardValue").GetComponent<UISprite>().spriteName = "Shop_zuanshi_2";
                item.FindChild("RewardHead").gameObject.SetActive(false);
                item.FindChild("RewardValue").gameObject.SetActive(true);
            }
            else if (itemType == (int)EItemType.Soldier)
            {
                SoldierBase soldierDate = SQLiteDataManager.GetInstance().GetSoldierData(itemId);
                string colorStr = soldierDate.Star.ToString();
                string nameStr = soldierDate.Name.ToString();
                appyItemName = Localization.Get("soldier_color_name" + colorStr) + nameStr;
                item.FindChild("RewardHead").gameObject.SetActive(true);
                item.FindChild("RewardValue").gameObject.SetActive(false);
                UISprite rewardHeadIcon = item.FindChild("RewardHead").GetComponent<UISprite>();
                rewardHeadIcon.spriteName = PublicTools.GetSoldierHeadAllName(soldierDate.GetModelData().Skl, soldierDate.GetModelData().Grade);
                rewardHeadIcon.MakePixelPerfect();
                // MakePixelPerfect first restores the sprite's own size, so the ratio is taken
                // from it. Example: a 100x152 head gives setRate 76/152 = 0.5 and ends as 50x76.
                float setRate = headHeight / rewardHeadIcon.height;
                rewardHeadIcon.SetDimensions((int)(rewardHeadIcon.width * setRate), (int)headHeight);
            }

            // NumValue shows the invite count the reward needs, e.g. "X5", while Value shows the
            // item name with ItemNum.
            item.FindChild("NumValue").GetComponent<UILabel>().text = "X" + num.ToString();
            item.FindChild("Value").GetComponent<UILabel>().text = appyItemName + "X" + apllyRewardList[i].ItemNum.ToString();
            // A reward counts as reached once the player's invite count is at least Num. Example:
            // Num 5 with InNum 5 shows RewardShow and icon Friends_tubiao1.
            if (inviteCount >= num)
            {
                item.FindChild("RewardShow").gameObject.SetActive(true);
                item.FindChild("OneShow").GetComponent<UISprite>().spriteName = "Friends_tubiao1";
                // Every component is 255/255, so this is opaque white.
                item.FindChild("OneShow").GetComponent<UISprite>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            }
            else
            {
                item.FindChild("RewardShow").gameObject.SetActive(false);
                item.FindChild("OneShow").GetComponent<UISprite>().spriteName = "Friends_tubiao2";
            }
        }
    }

    private List<FriendEveryInfo> tempFriendEveryInfo = new List<FriendEveryInfo>();
    void InitFriendInfo()
    {
        // The heart marker follows the fApplyIsNotOpen flag until a successful application reply
        // hides it in OnNetCommondData.
        friendHeartShow.SetActive(PlayerDataManager.GetInstance().VersionDataTemp.Value.fApplyIsNotOpen);

        // With PlId -1 only NoBindingPanel is shown; any other value shows ShowInfo and
        // SupportView instead.
        if (PlId == -1)
        {
            RightShow.transform.FindChild("NoBindingPanel").gameObject.SetActive(true);
            RightShow.transform.FindChild("ShowInfo").gameObject.SetActive(false);
            RightShow.transform.FindChild("SupportView").gameObject.SetActive(false);
        }
        else
        {
            RightShow.transform.FindChild("NoBindingPanel").gameObject.SetActive(false);
            RightShow.transform.FindChild("ShowInfo").gameObject.SetActive(true);
            RightShow.transform.FindChild("SupportView").gameObject.SetActive(true);
        }
    }

    void Update()
    {

    }
    public void ClickClickFriendApply()
    {
        NetManager.CommonDataReq.SendRequestGetApplyFriendData();
    }
    private void OnNetCommondData(EventCustom ev)
    {
        int errorcode = ev.GetInt("ErrCode");
        if (errorcode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorcode);
            return;
        }
        friendHeartShow.SetActive(false);
        PlayerDataManager.GetInstance().VersionDataTemp.Value.fApplyVersionTemp = 1;
        for (int i = 0; i < friendApplyGrid.transform.childCount; i++)
        {
            // Destroy takes effect after the current frame, so childCount does not shrink while
            // this index loop runs.
            Destroy(friendApplyGrid.transform.GetChild(i).gameObject);
        }
        // The application list is read again from PlayerDataManager instead of reusing the copy
        // taken in Awake.
        friendApplyList = PlayerDataManager.GetInstance().GetFriendApplyDate();

        int counts = friendApplyList.Count;
        GameObject applyInfoObj = GetLuaBehaviour.LuaInstance.GetGameObject("ApplyInfo");
        for (int i = 0; i < counts; i++)
        {
            GameObject applyEveryInfo = PublicTools.NewGameObject(applyInfoObj, Vector3.zero, parendApplyObj);
            applyEveryInfo.layer = parendApplyObj.gameObject.layer;
            FriendEveryInfo frdEveverInfo = applyEveryInfo.GetComponent<FriendEveryInfo>();
            frdEveverInfo.SetFriendApplyInfo(friendApplyList[i]);
        }
        friendApplyGrid.Reposition();

        boxApplyEmpty.SetActive(counts == 0);
        // The application panel opens only after a successful reply, with its rows already built.
        ClickFriendPanel.SetActive(true);
    }
    /// <summary>
    /// 关闭接收好友申请界面
    /// </summary>
    public void ClickCancelFriendApply()
    {
        // The panel closes at once, without waiting for the reply; OnNetCloseApplyFriend only
        // reports errors.
        ClickFriendPanel.SetActive(false);
        NetManager.FriendDataReq.SendRequestCloseFriendApplyData();
    }

    private void OnNetCloseApplyFriend(EventCustom ev)
    {
        int errorcode = ev.GetInt("ErrCode");
        if (errorcode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errorcode);
            return;
        }
    }
    /// <summary>
    /// 帮助好友
    /// </summary>
    public void ClickClickProblemButton()
    {
        UIMessageBox.ShowInformation(1, Localization.Get("Friend_FriendController_help1"), Localization.Get("Friend_FriendController_help2"), null);
    }

    public void ClickClickPlusOne()
    {

    }
    /// <summary>
    /// 请求好友
    /// </summary>
    public void ClickFriendPlusOne()
    {
        UIMessageBox.ShowInformation(1, Localization.Get("Friend_FriendController_help3"), Localization.Get("Friend_FriendController_help4"), null);
    }
    /// <summary>
    /// 协助玩家
    /// </summary>
    public void ClickClickPlusLast()
    {

    }
    public void ClickCanleButton()
    {
        // The battle type is reset before the version request is sent.
        FightDataManager.Instance().SetBattle(NoneFight.Name);
        NetManager.VersionReq.SendRequestVersionWithScene();
    }

    // 更新好友列表
    void UpdateFriendScrollView()
    {
        int counts = friendList.Count;
        // The label receives the number of friends in friendList.
        ApplyFriendNum.text = counts.ToString();
        GameObject friednEveryInfoObj = GetLuaBehaviour.LuaInstance.GetGameObject("FriendNew");
        for (int i = 0; i < counts; i++)
        {
            GameObject friednEveryInfo = PublicTools.NewGameObject(friednEveryInfoObj, Vector3.zero, parendObj);
            friednEveryInfo.layer = parendObj.gameObject.layer;
            FriendEveryInfo frenEveverInfo = friednEveryInfo.GetComponent<FriendEveryInfo>();
            frenEveverInfo.SetFriendInfo(friendList[i]);
            tempFriendEveryInfo.Add(frenEveverInfo);
        }

        // The search row is added after all friend rows so it is laid out last.
        InitLastGrid();
        friendGrid.Reposition();
    }

    void InitLastGrid()
    {
        GameObject lastGridObj = GetLuaBehaviour.LuaInstance.GetGameObject("LastGrid");
        GameObject lastGrid = PublicTools.NewGameObject(lastGridObj, Vector3.zero, parendObj);
        lastGrid.layer = parendObj.gameObject.layer;
    }

    public void ClickAccessPlatform()
    {
        if (PlId == -1)
        {
            UIMessageBox.ShowMessageBox("需要接入XXX平台, 确定要接入吗?",
              (bool res, string text) =>
             {
                 if (res)
                 {
                 }
             });
        }
        else
        {
        }
    }



}
