/*
 * Sends the end-of-battle settlement and turns the server's reply into a BattleResult for the
 * game. The request pairs the server battle ID stored when the fight was entered with the caller's
 * stage key and fight statistics. On success the handler copies the reply into PVESettleData and
 * selects a SettleType and response route from the BattleType. It then updates state for that
 * type, advances quest counters and stage progress for won stages, and stores the result in
 * PlayerDataManager.BattleResult. On failure it shows an error box whose callback requests version
 * data again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SimpleJson;

namespace NetManager
{
	public class BattleSettleDataReq
	{
		// Request Parms:
		private const string KEY_GUID = "GUID";
		/// <summary>
		/// BATTLEID carries the server battle ID from the fight-entry reply; KEYID carries the
		/// stage key passed in as battleID.
		/// </summary>
		private const string KEY_BATTLEID = "BATTLEID";
		private const string KEY_KEYID = "KEYID";
		private const string KEY_SCORE = "SCORE";
		private const string KEY_WIN = "ISWIN";
		private const string KEY_FRIEND = "FRIEND";
		private const string KEY_PROPS = "PROPS";
		private const string KEY_BLOOD = "BLOOD";
		private const string KEY_TIME = "TIME";
		private const string KEY_GUIDE = "GUIDE";
		// 主动技能使用次数
		private const string KEY_SKILLNUM = "SKILLNUM";
		//记录回合数
		private const string KEY_WAVE = "COUNT";
		//Gold
		private const string KEY_GOLD = "GOLD";
		private const string KEY_DIAMOND = "DIAMOND";



		private static UIMessageBox.UIMessageBoxEvent msErrorCodeBoxCallback;
		
		public BattleSettleDataReq () {}
		
        // friendid:-1表示不使用支援

        public static void SendRequestBattleSettle(int battleID, int isWin, int blood, int time, List<int> propSkills, 
                            List<int> guideList, int friendid, int score, int skillNum, int wave,int Gold,int Diamond) {
			JsonObject jo = new JsonObject();
			jo[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			// This value is set by BattleDataReq.OnResponseNormalFight, so a fight must be entered
			// before it is settled or a stale ID is sent.
			jo[KEY_BATTLEID] = PlayerDataManager.GetInstance().battleId.Value;
			jo[KEY_KEYID] = battleID;
			jo[KEY_SCORE] = score;
			jo[KEY_WIN] = isWin;
			jo[KEY_BLOOD] = blood;
			jo[KEY_TIME] = time;
			// The prop and guide lists go into the JSON as they are and are serialized as arrays.
			jo[KEY_PROPS] = propSkills;
			jo[KEY_GUIDE] = guideList;
			jo[KEY_FRIEND] = friendid;
			jo[KEY_SKILLNUM] = skillNum;
			jo[KEY_WAVE] = wave;
			jo[KEY_GOLD] = Gold;
			jo[KEY_DIAMOND] = Diamond;
			ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.settlement",jo);
		}
		
        public static void OnResponseBattleSettle(NetEventBase ev)
        {
            CommonResult<NetBattleSettleData> result = NetCommonTools.AnalysisData<NetBattleSettleData>((JsonObject)ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
                int battleType = result.data.BattleType;
                BattleResult battleResult = null;
                PVESettleData data = new PVESettleData();
                // BattleId is taken from the locally stored stage ID, not from the reply; the
                // quest and progress updates below depend on it.
                data.BattleId = PlayerDataManager.GetInstance().GetBattleStageID();
                data.IsWin = result.data.IsWin;
                data.Fragment = result.data.Fragment;
                data.Star = result.data.Star;
                data.Score = result.data.Score;
                data.Rank = result.data.Rank;
                data.RankGold = result.data.RankGold;
                data.RankWinNum = result.data.RankWinNum;
                data.AddScore = result.data.AddScore;

                SettleData settle = new SettleData();
                settle.Player = new BattleSettlePlayer(result.data.SettleData.Player);
                settle.Reward = result.data.SettleData.Reward;
                settle.SettleItem = result.data.SettleData.SettleItem;
                List<BattleSettleSoldier> soldiers = new List<BattleSettleSoldier>();
                // Each raw soldier is wrapped in a new BattleSettleSoldier. SettleData.Soldiers
                // must not be null, or the loop throws.
                for (int i = 0; i < result.data.SettleData.Soldiers.Count; i++)
                {
                    soldiers.Add(new BattleSettleSoldier(result.data.SettleData.Soldiers[i]));
                }
                settle.Soldiers = soldiers;

                data.SettleData = settle;

                // Each battle type maps to a settle type and a response route. Stage and
                // SanguoStage share the settlement route and Settle_PVE. A type with no match
                // leaves battleResult null, so nothing is published at the end.
                if (battleType == (int)BattleType.Stage)
                {
                    battleResult = BattleResult.Create(SettleType.Settle_PVE, data);
                    EventHelper.OnRespone("connector.battleHandler.settlement", result.errcode);
                }
                else if (battleType == (int)BattleType.Acient)
                {
                    battleResult = BattleResult.Create(SettleType.Settle_Endless, data);

                    // Integer division caps the gold at 240. For example, a score of 15050 gives
                    // 150, and a score of 30000 gives 300, which is cut to 240.
                    battleResult.RankGold = Mathf.Min(battleResult.Score / 100, 240);
                    EventHelper.OnRespone("connector.endlessHandler.checkoutEndless", result.errcode);
                }
                else if (battleType == (int)BattleType.Boss)
                {
                    battleResult = BattleResult.Create(SettleType.Settle_Boss, data);
                    // In a boss fight the score becomes the boss harm. bossShowData.Value.myBoss
                    // must already exist.
                    PlayerDataManager.GetInstance().bossShowData.Value.myBoss.Harm = data.Score;
                    PlayerDataManager.GetInstance().bossShowData.Value.myBoss.Rank = data.Rank;
                    EventHelper.OnRespone("connector.bossHandler.checkoutBoss", result.errcode);
                }
                else if (battleType == (int)BattleType.Arena)
                {
                    battleResult = BattleResult.Create(SettleType.Settle_PVP, data);
					PlayerDataManager.GetInstance().pvpSettleShow.SetValue(result.data.RankInfo);
                    EventHelper.OnRespone("connector.arenaHandler.checkoutArena", result.errcode);
                }
                else if (battleType == (int)BattleType.SanguoStage)
                {
                    // 如果是三国战，并且胜利了
                    if (data.IsWin == 1)
                    {
                        int sBattleID = data.BattleId;
                        // The stage row supplies its chapter, DupChap, so the chapter's special
                        // info can recalculate entry. If the row or the info is missing, this step
                        // is skipped.
                        CopiesDB copiesDB = SQLiteDataManager.GetInstance().GetCopiesDBData(sBattleID);
                        Debug.Log("battleId:" + sBattleID);
                        Debug.Log(copiesDB);
                        if (copiesDB != null)
                        {
                            SpecialInfoData specialInfoData = PlayerDataManager.GetInstance().GetSpecialInfoData(copiesDB.DupChap);
                            Debug.Log(specialInfoData);
                            if (specialInfoData != null)
                            {
                                    specialInfoData.CalculateHasEnt(sBattleID);
                            }
                        }
                    }
                    battleResult = BattleResult.Create(SettleType.Settle_PVE, data);
                    EventHelper.OnRespone("connector.battleHandler.settlement", result.errcode);
                }
                else if (battleType == (int)BattleType.Friend)
                {
                    battleResult = BattleResult.Create(SettleType.Settle_PVP, data);
                    PlayerDataManager.GetInstance().pvpSettleShow.SetValue(result.data.RankInfo);
					// The current friend's player ID is read and passed back to
					// setFirendSignleValue after a friend fight.
					int friendId = PlayerDataManager.GetInstance().GetFriendSignleData().playerId;
					PlayerDataManager.GetInstance().setFirendSignleValue(friendId);
					EventHelper.OnRespone("connector.friendHandler.fightOver", result.errcode);
                }


                // A won stage counts for the quests (once the task data is loaded).
                DataCollectionSystem quests = DataCollectionSystem.GetInstance();
                // OnRespone has already run inside the branch above. Quest counters change only
                // for a win once TaskOtherData is loaded: Stage adds to the normal counts, and
                // SanguoStage adds to the special counts.
                if (data.IsWin == 1 && quests.TaskOtherData != null && battleType == (int)BattleType.Stage)
                {
                    quests.AddPassNormalFight();
                    quests.AddPassNormalCount(data.BattleId);
                }
                else if (data.IsWin == 1 && quests.TaskOtherData != null && battleType == (int)BattleType.SanguoStage)
                {
                    quests.AddPassSpecialFight();
                    quests.AddPassSpecialCount(data.BattleId);
                }
                if (data.IsWin==1&&battleType == (int)BattleType.Stage)
                {
                    
					PlayerInfo playerinfo = ManagerHelper.GetGameDataManager().GetPlayerInfo();
					int newDup = PlayerDataManager.GetInstance().GetBattleStageID();
                    // Progress moves only when the won stage is the current frontier. With DupNow
                    // 12, winning stage 12 sets it to 13 and sets IsNextDupNow to 1, while winning
                    // stage 10 changes nothing.
                    if (playerinfo != null && newDup == playerinfo.DupNow)
                    {
                        playerinfo.DupNow++;
						SceneShardData.GetInstance().SetInt("IsNextDupNow",1);
                    }
                }

               
                
                // battleResult is null only when no battle type matched above.
                if (battleResult != null)
                {
					PlayerDataManager.GetInstance().BattleResult.SetValue(battleResult);
                }
            }
            else
            {
                // On failure no OnRespone event is raised. The box callback ignores its arguments
                // and starts a new version request with the scene.
                UIMessageBox.ShowErrorCodeBox(result.errcode, (bool res, string text) =>
                {
                    VersionReq.SendRequestVersionWithScene();
                });
            }
        }
		
	}
}
