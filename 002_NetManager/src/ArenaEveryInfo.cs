/*
 * Fills one arena ranking row from a RankBase and handles a click on its head icon. setEveryInfo
 * keeps the DB tables and draws the full row, including the class and grade icons.
 * setEndLessEveryInfo draws only head, level, name, score and rank, and leaves the icon sprites as
 * they were. A head click checks the player against the friend list and stores the result in
 * PlayerDataManager. It then hands a non-friend's row to ArenaController.instance and requests
 * that player's info.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaEveryInfo : MonoBehaviour
{


    public GameObject m_headIcon;
    public GameObject m_rankIcon;
    public GameObject m_levelIcon;
    public GameObject m_levelTextValue;
    public GameObject m_rankName;
    public GameObject m_RankScore;
    public GameObject m_Rank;
    /// <summary>
    /// Starts as an empty RankBase, so a click before any set call reads default values rather than
    /// null.
    /// </summary>
    private RankBase m_rankBaseData = new RankBase();
    private List<PVPRankInfoDB> rankInfoList;
    private List<PVPRankRewardDB> rankRewardList;


    void Awake()
    {

    }

    void OnDestroy()
    {

    }

    public void setEveryInfo(RankBase rankBase, List<PVPRankInfoDB> infoList, List<PVPRankRewardDB> rewardList)
    {
        // The info table must be stored before updateInfo runs, because levelIconDealWith reads
        // it.
        rankInfoList = infoList;
        rankRewardList = rewardList;
        m_rankBaseData = rankBase;
        updateInfo();
    }
    public void setEndLessEveryInfo(RankBase rankBase)
    {
        m_rankBaseData = rankBase;
        updataInfoEndLess();
    }

    /// <summary>
    /// / 竞技排行榜信息
    /// </summary>
    void updataInfoEndLess()
    {
        headIconDealWith(m_rankBaseData.HeadId);

        m_levelTextValue.GetComponent<UILabel>().text = m_rankBaseData.Lv.ToString();
        m_rankName.GetComponent<UILabel>().text = m_rankBaseData.Nick.ToString();
        m_RankScore.GetComponent<UILabel>().text = m_rankBaseData.Score.ToString();
        m_Rank.GetComponent<UILabel>().text = m_rankBaseData.Rank.ToString();
    }
    /// <summary>
    /// / 竞技排行榜信息
    /// </summary>
    void updateInfo()
    {
        headIconDealWith(m_rankBaseData.HeadId);
        rankIconDealWith(m_rankBaseData.PType);
        levelIconDealWith(m_rankBaseData.Score);

        m_levelTextValue.GetComponent<UILabel>().text = m_rankBaseData.Lv.ToString();
        m_rankName.GetComponent<UILabel>().text = m_rankBaseData.Nick.ToString();
        m_RankScore.GetComponent<UILabel>().text = m_rankBaseData.Score.ToString();
        m_Rank.GetComponent<UILabel>().text = m_rankBaseData.Rank.ToString();
    }

    public void OnClickHeadIcon()
    {
        int playerId = m_rankBaseData.PlayerId;
        bool isFriend = false;
        {
            // The scan stops at the first matching player id. A null friend list leaves isFriend
            // false.
            List<Friend> friendList = PlayerDataManager.GetInstance().GetFriendDate();
            if (friendList != null)
            {
                for (int i = 0; i < friendList.Count; i++)
                {
                    if (friendList[i].playerId == playerId)
                    {
                        isFriend = true;
                        break;
                    }
                    else
                    {
                        isFriend = false;
                    }
                }
            }
            // The flag is stored before the request is sent.
            PlayerDataManager.GetInstance().isFriend.SetValue(isFriend);
            if (!isFriend)
            {
                // Only non-friends are handed to the controller, whose OnNetPVPOtherPlayer later
                // passes this row to PlayerDataManager. Both branches send the same request.
                ArenaController.instance.m_RankBaseDataTemp = m_rankBaseData;
            
                NetManager.FriendDataReq.SendRequestFindFriendInfoData(playerId);
            }
            else
            {
                NetManager.FriendDataReq.SendRequestFindFriendInfoData(playerId);
            }
        }
    }
    void headIconDealWith(int headId)
    {

        m_headIcon.GetComponent<UITexture>().mainTexture = PublicTools.GetPlayerHeadImageNew(headId);
    }
    void rankIconDealWith(int pType)
    {
        string spritename = string.Empty;
        // PType 1 to 3 picks Public_class1 to Public_class3. Any other value sets an empty sprite
        // name.
        switch (pType)
        {
            case 1: spritename = "Public_class1"; break;
            case 2: spritename = "Public_class2"; break;
            case 3: spritename = "Public_class3"; break;
            default: break;
        }
        m_rankIcon.GetComponent<UISprite>().spriteName = spritename;
    }
    void levelIconDealWith(int score)
    {
        // The table must have exactly six entries; otherwise the grade icon is left untouched.
        if (rankInfoList.Count != 6)
        {
            return;
        }
        string spritename = string.Empty;
        // Entry 0 has only a lower bound. Entries 1 to 5 need the score between MinScore and
        // MaxScore inclusive. If entry 1 spans 1000 to 1499, a score of 1200 below entry 0's
        // minimum gives Arena_Dan2. A score matching no entry sets an empty sprite name.
        if (score >= rankInfoList[0].MinScore)
        {
            spritename = "Arena_Dan1";
        }
        else if (score >= rankInfoList[1].MinScore && score <= rankInfoList[1].MaxScore)
        {
            spritename = "Arena_Dan2";
        }
        else if (score >= rankInfoList[2].MinScore && score <= rankInfoList[2].MaxScore)
        {
            spritename = "Arena_Dan3";
        }
        else if (score >= rankInfoList[3].MinScore && score <= rankInfoList[3].MaxScore)
        {
            spritename = "Arena_Dan4";
        }
        else if (score >= rankInfoList[4].MinScore && score <= rankInfoList[4].MaxScore)
        {
            spritename = "Arena_Dan5";
        }
        else if (score >= rankInfoList[5].MinScore && score <= rankInfoList[5].MaxScore)
        {
            spritename = "Arena_Dan6";
        }
        m_levelIcon.GetComponent<UISprite>().spriteName = spritename;
    }

}
