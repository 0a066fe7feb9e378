/*
 * Row in the stage friend panel showing a friend's level, nick and head, plus a help button. When
 * canHelpRealy is 0 the help button shows NoShow and its collider is disabled, so clicks cannot
 * reach OnClickFriendHelp. A help click opens the FriendHelpOpenAction dialog and, on confirm,
 * stores this row in InstanceScene.FriendHelpTemp before sending the request.
 */
using UnityEngine;

public class FriendHeadStageInfo : MonoBehaviour
{
    public UILabel m_LevelValue;                   //等级
    public UILabel m_NameValue;                   //玩家名称
    public UITexture m_head;                      //玩家头像
    public GameObject HelpButton;
    public int HelpfriendId;
    public Friend m_friendInfo = new Friend();


    /// <summary>
    ///  设置界面数据
    /// </summary>
    /// <param name="FrInfo"></param>
    public void SetFriendInfoDeal(Friend FrInfo)
    {
        m_friendInfo = FrInfo;
        m_LevelValue.text = m_friendInfo.level.ToString();
        m_NameValue.text = m_friendInfo.nick;
        m_head.mainTexture = PublicTools.GetPlayerHeadImage(m_friendInfo.headId);
        if (FrInfo.canHelpRealy == 0)
        {
            HelpButton.transform.FindChild("NoShow").gameObject.SetActive(true);
            HelpButton.transform.FindChild("Show").gameObject.SetActive(false);
            HelpButton.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            HelpButton.transform.FindChild("NoShow").gameObject.SetActive(false);
            HelpButton.transform.FindChild("Show").gameObject.SetActive(true);
            HelpButton.GetComponent<BoxCollider>().enabled = true;
        }
    }
    /// <summary>
    /// 查看好友信息
    /// </summary>
    public void OnClickFriendInfo()
    {
        NetManager.FriendDataReq.SendRequestFindFriendInfoData(m_friendInfo.playerId);
    }
    /// <summary>
    /// 帮助好友
    /// </summary>
    public void OnClickFriendHelp()
    {
        int currentHelpNum = ManagerHelper.GetGameDataManager().GetPlayerInfo().FHTime;
        // The target id is stored before the 50-help limit check, so it changes even when no
        // request follows.
        HelpfriendId = m_friendInfo.playerId;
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
                    // This row is stored before the request is sent, so the reply side can find
                    // it.
                    InstanceScene.instince.FriendHelpTemp = this;
                    NetManager.FriendDataReq.SendRequestHelpFriendData(HelpfriendId);
                }
            });
    }
}
