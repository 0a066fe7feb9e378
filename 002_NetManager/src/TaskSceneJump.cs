using LuaFramework;
using UnityEngine;

#if UNITY_5
public class TaskSceneJump : MonoBehaviour
{

    private static TaskSceneJump m_taskSceneJump = null;
    public static TaskSceneJump GetInstance()
    {
        if (m_taskSceneJump == null)
        {
            m_taskSceneJump = new GameObject("TaskSceneJump").AddComponent<TaskSceneJump>();
        }
        return m_taskSceneJump;
    }


    void Awake()
    {

        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.getEndlessData", OnNetShowInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.getBossData", OnNetShowInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.battleHandler.getArenaData", OnNetShowInfo);
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.friendHandler.entryFriendRoom", OnNetFriendRoomApply);
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.getEndlessData", OnNetShowInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.getBossData", OnNetShowInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.battleHandler.getArenaData", OnNetShowInfo);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.friendHandler.entryFriendRoom", OnNetFriendRoomApply);
    }

    void OnNetShowInfo(EventCustom ev)
    {
        int errCode = ev.GetInt("ErrCode");
        if (errCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errCode);
            return;
        }
        Battle battle = FightDataManager.Instance().CurrentBattle;
        // A screen that sent the request itself (InstancePVP) may have changed the scene already.
        if (battle == null || ManagerHelper.GetSceneManager().CurScene == battle.LastScene)
        {
            return;
        }
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(battle.LastScene);
    }

    //获取任务条件图标点击过去的地方
    public void JumpScene(int scenceId)
    {
        switch (scenceId)
        {
            case 102:

                break;
            case 103:

                ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Team);

                break;
            case 104:

                ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Upgrade);

                break;
            case 106:
                FightDataManager.Instance().SetBattle(PVPFight.Name);
                JumpArena();
                break;
            case 107:               
                FightDataManager.Instance().SetBattle(FriendFight.Name);
                JumpFriend();
                break;
            case 108:
                JumpFriendRoom();
                break;
            case 109:
                FightDataManager.Instance().SetBattle(EndLessFight.Name);
                NetManager.EndLessDataReq.SendRequestEndLessShow();
                break;
            case 110:                
                FightDataManager.Instance().SetBattle(BossFight.Name);
                NetManager.BossDataReq.SendRequestBossShow();
                break;
            case 111:

                ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Instance);

                break;
            case 116:
                ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Lottery);

                break;
            case 120:
                ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.SpecialLevel);

                break;
            default:
                break;
        }
    }

    public void JumpFriend()
    {
        NetManager.CommonDataReq.SendRequestGetFriendInfoData();
    }

    /// <summary>
    /// 跳转竞技场
    /// </summary>
    public void JumpArena()
    {
        NetManager.PVPDataReq.SendRequestPVPRankData();
    }

    /// <summary>
    /// 跳转竞技场好友房
    /// </summary>
    private void JumpFriendRoom()
    {
        int friendId = FightDataManager.Instance().CurrentBattle.FriendId;
        NetManager.FriendDataReq.SendRequestFindFriendInfoData(friendId);
    }

    void OnNetFriendRoomApply(EventCustom ev)
    {
        int errCode = ev.GetInt("ErrCode");
        if (errCode != -1)
        {
            UIMessageBox.ShowErrorCodeBox(errCode);
            return;
        }

        PlayerDataManager.GetInstance().isFriend.SetValue(true);
        FightDataManager.Instance().SetBattle(FriendFight.Name);

        FriendFight battle=(FriendFight)FightDataManager.Instance().CurrentBattle;
        battle.LastScene = GameScene.Arena;
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.FriendFight);
    }


}
#endif
