/*
 * Sends boss-mode requests to the server and applies the replies to client state. Each Send method
 * builds a JsonObject holding the player's GUID plus call-specific fields and posts it to a named
 * route. The matching handler parses the reply into a typed result and changes player or fight
 * data only when errcode equals NetErrorCode.Success. It then calls EventHelper.OnRespone with the
 * same route and the errcode, on failure as well. The settlement handler writes into
 * bossShowData.Value, the object that OnResponseBossShowInfo publishes.
 */
using SimpleJson;
using System.Collections.Generic;

namespace NetManager
{
    public class BossDataReq
    {
        /// <summary>
        /// JSON keys for the outgoing requests; KEY_SCORE and KEY_SKILLNUM are used only by the
        /// settlement request.
        /// </summary>
        private const string KEY_GUID = "GUID";
        private const string KEY_SCORE = "SCORE";
        private const string KEY_PROPS = "PROPS";
        private const string KEY_FRIEND = "FRIEND";
        private const string KEY_SKILLNUM = "SKILLNUM";
        /// <summary>
        /// Sends the chosen prop ids and friend id to the entry route; OnResponseBossFight handles
        /// the reply.
        /// </summary>
        public static void SendRequestBossFight(List<int> skill, int friendId)
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            json[KEY_PROPS] = skill;
            json[KEY_FRIEND] = friendId;
            ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.entryBoss", json);
        }
        public static void OnResponseBossFight(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<NetStageMonsterData>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                var pd = ManagerHelper.GetGameDataManager().GetPlayerInfo();
                // The power type chooses which stamina field takes num: 0 sets CurPower, 1 sets
                // SpPower, and any other value leaves both unchanged.
                if (res.data.power.type == 0)
                {
                    pd.CurPower = res.data.power.num;
                }
                else if (res.data.power.type == 1)
                {
                    pd.SpPower = res.data.power.num;
                }

                PlayerDataManager.GetInstance().battleId.SetValue(res.data.battleId);
                // Fight data is seeded from the reply's keyId, skill use count and friend soldier;
                // the last argument is passed as null.
                Fight.FightData.GetInstance().Init(res.data.keyId, res.data.skillUseNum, res.data.friendSoldier, null);
            }
            // Reached on both success and failure, so listeners always see the errcode.
            EventHelper.OnRespone("connector.battleHandler.entryBoss", res.errcode);
        }

        /// <summary>
        /// Posts to the bossHandler route rather than battleHandler; the reply goes to
        /// OnResponseBossSettleInfo.
        /// </summary>
        public static void SendRequestGetBossSettle(int score, List<int> skill,int skillNum)
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            json[KEY_SCORE] = score;
            json[KEY_PROPS] = skill;
            json[KEY_SKILLNUM] = skillNum;
            ManagerHelper.GetNetManager().SendMessage("connector.bossHandler.checkoutBoss", json);
        }
        public static void OnResponseBossSettleInfo(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<PVPSettleData>(ev.eventValue);
            if (res.errcode == (int)NetErrorCode.Success)
            {
                BattleResult result = BattleResult.Create(SettleType.Settle_Boss, res.data);
                // A RankGold of -1 means no gold is added; for example, 50 adds 50 gold and -1
                // adds nothing.
                if (result.RankGold != -1)
                {
                    PlayerDataManager.GetInstance().AddPlayerGold(result.RankGold);
                }
                PlayerDataManager.GetInstance().BattleResult.SetValue(result);
                // Writes the settled Score as the player's boss damage and stores the reply's Rank
                // exactly as received.
                PlayerDataManager.GetInstance().bossShowData.Value.myBoss.Harm = res.data.Score;
                PlayerDataManager.GetInstance().bossShowData.Value.myBoss.Rank = res.data.Rank;
            }

            EventHelper.OnRespone("connector.bossHandler.checkoutBoss", res.errcode);
        }
        public static void SendRequestBossShow()
        {
            JsonObject json = new JsonObject();
            json[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.getBossData", json);
        }
        public static void OnResponseBossShowInfo(NetEventBase ev)
        {
            var res = NetCommonTools.AnalysisData<NetBossShowData>(ev.eventValue);

            if (res.errcode == (int)NetErrorCode.Success)
            {
                BossShowData data = new BossShowData();
                data.bossInfo = res.data.bossInfo;
                data.myBoss = res.data.myBoss;
                // Each received rank is raised by one before it is stored, for the player's own
                // entry and for every list entry; for example, 0 becomes 1.
                data.myBoss.Rank++;
                List<RankBase> rankList = new List<RankBase>();
                for (int i = 0; i < res.data.rankList.Count; i++)
                {
                    var tempRank = res.data.rankList[i];
                    tempRank.Rank++;
                    rankList.Add(tempRank);
                }
                data.rankList = rankList;
                PlayerDataManager.GetInstance().bossShowData.SetValue(data);

                // The boss battle is selected before CurrentBattle is read, so the reset and
                // LastScene apply to it.
                FightDataManager.Instance().SetBattle(BossFight.Name);
                var battle = FightDataManager.Instance().CurrentBattle;
                battle.Reset(data.bossInfo.Id);
                battle.LastScene = GameScene.BossFight;

            }
            // Reports the errcode whether or not the data was applied.
            EventHelper.OnRespone("connector.battleHandler.getBossData", res.errcode);
        }
    }

}
