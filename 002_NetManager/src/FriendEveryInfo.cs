/*
 * One row component serves both friend rows and friend-application rows; SetFriendInfo or
 * SetFriendApplyInfo fills it. Its buttons record this row, and for applications the answer, in
 * FriendController.Instance before sending a request, so the controller's reply handler updates
 * this row. Help requests first open a FriendHelpOpenAction dialog limited to 50 helps. The search
 * entry points belong to the trailing search row built from the same type.
 */
using UnityEngine;

public class FriendEveryInfo : MonoBehaviour
{
    public UILabel levleValue;                       //等级
    public UILabel NameValue;                        //名称
    public UITexture HeadIdValue;                     //头像
    public GameObject SelectHelp;
    public GameObject NoSelectHelp;

    /// <summary>
    /// Holds playerId for friend rows and friendId for application rows; every request from this
    /// row sends this value.
    /// </summary>
    public int friendPlayerId = -100;       //好友的ID
    /// <summary>
    /// Filled only by SetFriendApplyInfo; dealFriendApply hands it to the controller as the
    /// applicant.
    /// </summary>
    public Friend m_friend = new Friend();
    string guid = string.Empty;
    int mark = -100;        //同意拒绝标识 0-拒绝 1-同意

    /// <summary>
    /// 初始化好友信息
    /// </summary>
    /// <param name="frdInfo"></param>
    public void SetFriendInfo(Friend frdInfo)
    {
        levleValue.text = "LV." + frdInfo.level.ToString();
        NameValue.text = frdInfo.nick.ToString();
        HeadIdValue.mainTexture = PublicTools.GetPlayerHeadImage(frdInfo.headId);
        friendPlayerId = frdInfo.playerId;
        // canHelpRealy 0 shows the not-available state; any other value shows the helpable state.
        if (frdInfo.canHelpRealy == 0)
        {
            NoSelectHelp.SetActive(true);
            SelectHelp.SetActive(false);
        }
        else
        {
            NoSelectHelp.SetActive(false);
            SelectHelp.SetActive(true);
        }
    }
    public void SetFriendApplyInfo(FriendApply frdInfo)
    {
        m_friend = new Friend(frdInfo);
        // Every application row overwrites friendTemp, so after the list is built it holds the
        // last applicant until dealFriendApply sets the clicked one.
        FriendController.Instance.friendTemp = new Friend(frdInfo);
        levleValue.text = "LV." + frdInfo.level.ToString();
        NameValue.text = frdInfo.nick.ToString();
        HeadIdValue.mainTexture = PublicTools.GetPlayerHeadImage(frdInfo.headId);
        friendPlayerId = frdInfo.friendId;
        // A non-zero read shows the NewShow marker; zero leaves it as in the prefab.
        if (frdInfo.read != 0)
        {
            transform.FindChild("NewShow").gameObject.SetActive(true);
        }
    }
    void Awake()
    {
        guid = ManagerHelper.GetGameDataManager().GetPlayerInfo().GUID;
    }

    /// <summary>
    /// 帮助好友
    /// </summary>
    public void ClickHelpFriend()
    {
        int currentHelpNum = ManagerHelper.GetGameDataManager().GetPlayerInfo().FHTime;
        // At 50 or more helps no dialog opens. Example: FHTime 49 opens the dialog showing 49/50.
        if (currentHelpNum >= 50)
        {
            UIMessageBox.ShowInfoBox("@Friend_warn_limit_help");
            return;
        }

        FriendHelpOpenAction.Create(currentHelpNum, 50,
            (bool isConfirm) =>
            {
                if (isConfirm)
                {
                    NetManager.FriendDataReq.SendRequestHelpFriendData(friendPlayerId);

                    FriendController.Instance.FriendTempObj = this;
                }
            });
    }

    public void OnClickCancle()
    {
        dealFriendApply(0);
    }

    public void OnClickOnConfirm()
    {
        dealFriendApply(1);
    }

    void dealFriendApply(int mark)
    {
        friendPlayerId = transform.GetComponent<FriendEveryInfo>().friendPlayerId;
        // The row, applicant and answer must be stored before the request so OnNetDealFriendApply
        // updates this row.
        FriendController.Instance.FriendTempObj = this;
        FriendController.Instance.friendTemp = m_friend;
        FriendController.Instance.markTemp = mark;
        NetManager.FriendDataReq.SendRequestDealFriendData(mark, friendPlayerId);
    }
    ///////////////////////////////////////////////////////好友申请/////////////////////////////////////
    /// <summary>
    /// 玩家的ID搜索
    /// </summary>
    public void ClickLastGridOne()
    {
        UIMessageBox.ShowInputField(Localization.Get("Friend_FriendEveryInfo_apply1"),
            (bool isOK, string text) =>
            {
                if (isOK)
                {
                    // Empty input, non-numeric input such as "abc", or a typed -1 all end at -1
                    // and show the invalid-id message.
                    int searthPlId = -1;
                    if (text != string.Empty)
                    {
                        if (!int.TryParse(text, out searthPlId))
                        {
                            searthPlId = -1;
                        }
                    }
                    if (searthPlId == -1)
                    {
                        UIMessageBox.ShowInfoBox("@Friend_FriendEveryInfo_apply2");
                        return;
                    }

                    // If GetIsNotFriend returns false, the already-friend message appears and no
                    // search request is sent.
                    bool isNotFriend = PlayerDataManager.GetInstance().GetIsNotFriend(searthPlId);
                    if (!isNotFriend)
                    {
                        UIMessageBox.ShowInfoBox("@Friend_FriendEveryInfo_apply3");

                        return;
                    }
                    NetManager.FriendDataReq.SendRequestSearthFriendData(searthPlId);
                    return;
                }
            });
    }

    /// <summary>
    /// 账号搜索
    /// </summary>
    public void ClickLastGridTwo()
    {
        int plId = ManagerHelper.GetGameDataManager().GetPlayerInfo().PlId;
        if (plId == -1)
        {
            UIMessageBox.ShowMessageBox("需要接入XXX平台, 确定要接入吗?",
            (bool isOK, string text) =>
            {
                if (isOK)
                {
                }
            });
        }

    }

    /// <summary>
    /// 点击更多，查看好友信息
    /// </summary>
    public void ClickGetFriendInfo()
    {
        friendPlayerId = transform.GetComponent<FriendEveryInfo>().friendPlayerId;
        Debug.Log("friendPlayer==" + friendPlayerId);
        NetManager.FriendDataReq.SendRequestFindFriendInfoData(friendPlayerId);
    }
}
