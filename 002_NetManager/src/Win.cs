/*
 * Plays the win or lose animation at the end of a battle, then sends the settle request and
 * switches to the settlement scene when the server replies. BattleSettle records the battle name,
 * battle ID and result, and the animation's completion callback calls WaitTimeSettle, which hands
 * the request to the current Battle. The reply arrives through one of five network events that are
 * registered in Awake and removed in OnDestroy. Each handler shows an error box for any error code
 * other than -1, and otherwise calls ChangeSettleScene.
 */
using UnityEngine;
using System.Collections.Generic;
using Fight;

public class Win : MonoBehaviour
{
    public GameObject m_Wintext;
    public GameObject m_Losetext;
    public GameObject m_Background;
    /// <summary>
    /// Static, so other code can still read the last result after this object is gone.
    /// </summary>
    public static bool m_LeftWin = false;
    private int m_BattleId = -1;
    private string m_BattleName = string.Empty;

    private void Awake()
    {
        // Endless and boss checkouts share one handler, arena and friend fights share another, and
        // normal battle settlement has its own.
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.endlessHandler.checkoutEndless", OnNetEndLessSettleInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.bossHandler.checkoutBoss", OnNetEndLessSettleInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.arenaHandler.checkoutArena", OnNetPVPSettleInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.fightOver", OnNetPVPSettleInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.settlement", OnNetBattleSettleData);
    }

    private void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.endlessHandler.checkoutEndless", OnNetEndLessSettleInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.bossHandler.checkoutBoss", OnNetEndLessSettleInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.arenaHandler.checkoutArena", OnNetPVPSettleInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.fightOver", OnNetPVPSettleInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.settlement", OnNetBattleSettleData);
    }

    void Start()
    {
        m_Background.SetActive(false);
        m_Losetext.SetActive(false);
        m_Wintext.SetActive(false);
    }

    public void BattleSettle(bool leftWin = true)
    {
        m_BattleName = FightDataManager.Instance().CurrentBattle.InstanceName;
        m_BattleId = FightData.GetInstance().FightInfo.BattleId;
        m_LeftWin = leftWin;
        m_Background.SetActive(true);
        if (m_LeftWin)
        {
            m_Wintext.SetActive(true);
            SkeletonAnimation ani = m_Wintext.GetComponent<SkeletonAnimation>();
            // The request waits until the non-looping animation finishes, because only its
            // completion listener calls WaitTimeSettle.
            ani.AddCompleteListener((state, trackIndex, loopCount) =>
            {
                WaitTimeSettle();
            });
            ani.SetAnim("win1", false);
        }
        else
        {
            m_Losetext.SetActive(true);
            SkeletonAnimation ani = m_Losetext.GetComponent<SkeletonAnimation>();
            ani.AddCompleteListener((state, trackIndex, loopCount) =>
            {
                WaitTimeSettle();
            });
            ani.SetAnim("Failure1", false);
            
        }
        
    }

    void WaitTimeSettle()
    {
        int otherPlayerId = -1;
        // -1 means no opponent; in a friend fight it is replaced below by the friend's player ID.
        if (FightData.GetInstance().OtherPlayer != null)
            otherPlayerId = FightData.GetInstance().OtherPlayer.Info.Id;
        List<int> useSkillIds = FightData.GetInstance().UseSkillList;
        Battle battle = FightDataManager.Instance().CurrentBattle;
        if (battle.InstanceName == FriendFight.Name)
        {
            otherPlayerId = PlayerDataManager.GetInstance().GetFriendSignleData().playerId;
        }
        if (battle != null)
        {
            battle.SendSettleRequest(m_BattleId, otherPlayerId, m_LeftWin, useSkillIds, new List<int>());
        }
        //判断更改队形当前值
        DataChangeSystem.SoliderIDLevel("SoliderIdLevel");
    }

    void ChangeSettleScene()
    {
        // Each skill used in the battle is deducted by one from the player's prop skills before
        // the scene changes.
        var useSkillID = FightData.GetInstance().UseSkillList;
        for (int i = 0; i < useSkillID.Count; i++)
            PlayerDataManager.GetInstance().AddPlayerPropSkill(useSkillID[i], -1);


        // The settlement scene receives FightData's m_isLeftWin, not this class's m_LeftWin.
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(new object[] { GameScene.BattleSettle, FightData.GetInstance().m_isLeftWin });
    }

    void OnNetEndLessSettleInfo(EventCustom ev)
    {
        int errCode = ev.GetInt("ErrCode");
        // -1 is the success code here; any other value shows the error box and leaves the battle
        // scene in place.
        if (errCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errCode);
            return;
        }

        ChangeSettleScene();
    }

    void OnNetPVPSettleInfo(EventCustom ev)
    {
        int errCode = ev.GetInt("ErrCode");
        if (errCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errCode);
            return;
        }

        ChangeSettleScene();
    }

    void OnNetBattleSettleData(EventCustom ev)
    {
        int errCode = ev.GetInt("ErrCode");
        if (errCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errCode);
            return;
        }

        // FightData's gold and diamond totals are zeroed before the settlement scene loads.
        FightData.GetInstance().Gold = 0;
        FightData.GetInstance().Diamond = 0;
        // Chapter progress is updated only after a won special fight.
        if (m_LeftWin && m_BattleName == SpecialFight.Name)
        {
            CopiesDB currentCopiesDb = SQLiteDataManager.GetInstance().GetCopiesDBData(m_BattleId);
            CopiesDB nextCopiesDb = SQLiteDataManager.GetInstance().GetCopiesDBData(m_BattleId + 1);
            // Progress moves only when the next battle ID exists in the same chapter; for example,
            // after winning battle 1005 with 1006 in the same chapter, progress is calculated for
            // 1005, while a win on a chapter's last stage skips the update.
            if (currentCopiesDb != null && nextCopiesDb != null && currentCopiesDb.DupChap == nextCopiesDb.DupChap)
            {
                var infoData = PlayerDataManager.GetInstance().GetSpecialInfoData(currentCopiesDb.DupChap);
                if (infoData != null)
                {
                    infoData.CalculateProgress(m_BattleId);

                }
            }
        }

        ChangeSettleScene();
    }
}
