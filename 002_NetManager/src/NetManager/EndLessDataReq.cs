/*
 * Runs endless mode through three exchanges with the server: show, entry and settlement. The show
 * reply selects the endless battle, builds a rank entry for the player, adds it to the friend
 * ranking, publishes and sorts that ranking, and resets the battle. The entry reply sets stamina,
 * stores the battle id and seeds FightData with the endless copies id and the server's monsters.
 * The settlement reply stores the result with a capped gold value and counts the run toward tasks.
 * Every handler reports its route and errcode through EventHelper.OnRespone.
 */
using SimpleJson;
using System.Collections.Generic;
using UnityEngine;

namespace NetManager
{
    public class EndLessDataReq
    {
        private const string KEY_GUID = "GUID";
        private const string KEY_SCORE = "SCORE";
        private const string KEY_PROPS = "PROPS";
        private const string KEY_FRIEND = "FRIEND";
        private const string KEY_TIME = "TIME";
        /// <summary>
        /// The wave count is sent under the key COUNT.
        /// </summary>
        private const string KEY_WAVE = "COUNT";
        public static void SendRequestEndLessFight(List<int> skill, int friendId)
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            json[KEY_PROPS] = skill;
            json[KEY_FRIEND] = friendId;
            ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.entryEndless", json);
        }
        public static void OnResponseEndLessFight(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<NetStageMonsterData>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                var pd = ManagerHelper.GetGameDataManager().GetPlayerInfo();
                // Power type 0 sets CurPower, 1 sets SpPower, and any other value changes neither.
                if (res.data.power.type == 0)
                {
                    pd.CurPower = res.data.power.num;
                }
                else if (res.data.power.type == 1)
                {
                    pd.SpPower = res.data.power.num;
                }

                PlayerDataManager.GetInstance().battleId.SetValue(res.data.battleId);
                // FightData is seeded with the fixed endless copies id and a skill use count of 0,
                // and the monster list is assigned after Init.
                Fight.FightData.GetInstance().Init(Fight.FightData.EndLessCopiesID, 0, res.data.friendSoldier, null);
                Fight.FightData.GetInstance().Monsters = res.data.monster;
            }
            EventHelper.OnRespone("connector.battleHandler.entryEndless", res.errcode);
        }

        /// <summary>
        /// Besides score and props, the run time and the wave reached are sent for settlement.
        /// </summary>
        public static void SendRequestEndLessSettle(int score, List<int> skill,int time,int wave)
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            json[KEY_SCORE] = score;
            json[KEY_PROPS] = skill;
            json[KEY_TIME] = time;
            json[KEY_WAVE] = wave;
            ManagerHelper.GetNetManager().SendMessage("connector.endlessHandler.checkoutEndless", json);
        }
        public static void OnResponseEndLessSettle(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<PVESettleData>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                BattleResult result = BattleResult.Create(SettleType.Settle_Endless, res.data);
                // RankGold is the score divided by 100, capped at 240; for example, a score of
                // 12300 gives 123, and 30000 gives 300, which is capped to 240.
                result.RankGold = Mathf.Min(result.Score / 100, 240);
                PlayerDataManager.GetInstance().BattleResult.SetValue(result);
                // Each endless run counts for the quests (once the task data is loaded).
                if (DataCollectionSystem.GetInstance().TaskOtherData != null)
                {
                    DataCollectionSystem.GetInstance().AddEndLessFight();
                }
            }

            EventHelper.OnRespone("connector.endlessHandler.checkoutEndless", res.errcode);
        }
        public static void SendRequestEndLessShow()
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.getEndlessData", json);
        }
        public static void OnResponseEndLessShowInfo(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<NetEndLessShowData>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                // The endless battle is selected before CurrentBattle is read below, so the reset
                // applies to it.
                FightDataManager.Instance().SetBattle(EndLessFight.Name);
                EndLessShow data = new EndLessShow();
                data.curTime = res.data.curTime;
                data.friend = res.data.friend;
                data.myEndless = res.data.myEndless;
                // The player's own rank entry is built from local PlayerInfo and the server's
                // endless score and count; Id fills both Id and PlayerId.
                RankBase ownEndLess = new RankBase();
                ownEndLess.Id = ManagerHelper.GetGameDataManager().GetPlayerInfo().Id;
                ownEndLess.Lv = ManagerHelper.GetGameDataManager().GetPlayerInfo().Level;
                ownEndLess.Score = data.myEndless.Score;
                ownEndLess.Count = data.myEndless.Count;
                ownEndLess.HeadId = ManagerHelper.GetGameDataManager().GetPlayerInfo().HeadId;
                ownEndLess.Nick = ManagerHelper.GetGameDataManager().GetPlayerInfo().Nick;
                ownEndLess.PlayerId = ManagerHelper.GetGameDataManager().GetPlayerInfo().Id;
                // friends is the same list as data.friend, so adding the player's entry changes
                // data.friend as well.
                List<RankBase> friends = data.friend;
                friends.Add(ownEndLess);
                PlayerDataManager.GetInstance().EndLessOwnRank.SetValue(ownEndLess);
                PlayerDataManager.GetInstance().EndLessFriendRank.SetValue(friends);
                // SetValue keeps this same list and tells no listener, so the sort below reaches
                // every later reader.
                PlayerDataManager.SortListRank(friends);

                var battle = FightDataManager.Instance().CurrentBattle;
                // The battle is reset to the endless copies id, and LastScene records EndLess.
                battle.Reset(Fight.FightData.EndLessCopiesID);
                battle.LastScene = GameScene.EndLess;
            }
            EventHelper.OnRespone("connector.battleHandler.getEndlessData", res.errcode);
        }
    }
}
