/*
 * Sends the requests to load gold-copy data and to enter a fight, then applies the server's
 * replies. The gold-copy reply stores the counters in the game data manager and sets the current
 * battle in FightDataManager to GoldFight.Name. The fight-entry reply reads that current battle to
 * choose its path: a gold fight initialises FightData without stage data, while any other fight
 * also updates power, friend soldier, opponent and support-friend state. For this reason the
 * gold-copy data should arrive before the matching entry request is answered.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using NetManager;

namespace NetManager
{
	public class BattleDataReq
	{
		// Request Parms:
		private const string KEY_GUID = "GUID";
		/// <summary>
		/// COPIESID, PROPS and FRIEND are used by the fight-entry request; KEYID is used by the
		/// gold-copy request.
		/// </summary>
		private const string KEY_COPYID = "COPIESID";
		private const string KEY_PROPSKILL = "PROPS";
		private const string KEY_SUPPORT = "FRIEND";
		//Gold
		private const string KEY_ID = "KEYID";
		
		/// <summary>
		/// Every member is static; this constructor does nothing.
		/// </summary>
		public BattleDataReq ()
		{
		}

        public static void SendRequestGoldCopiesData(int battleId)
        {
            JsonObject jo = new JsonObject();
            jo[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jo[KEY_ID] = battleId;

            ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.getGoldCopiesData", jo);
        }

        public static void OnResponeGoldCopiesData(NetEventBase ev)
        {
            CommonResult<NetGoldCopiesData> result = NetCommonTools.AnalysisData<NetGoldCopiesData>((JsonObject)ev.eventValue);
            if (result.errcode == (int)NetErrorCode.Success)
            {
                GoldCopiesData goldCopiesData = new GoldCopiesData();
                goldCopiesData.BattleCount = result.data.BattleCount;
                goldCopiesData.GoldRecord = result.data.GoldRecord;
                goldCopiesData.DiamondRecord = result.data.DiamondRecord;
                ManagerHelper.GetGameDataManager().SetGoldCopiesData(goldCopiesData);

                // This switch of the current battle is what OnResponseNormalFight checks later to
                // take the gold branch.
                FightDataManager.Instance().SetBattle(GoldFight.Name);
            }
            EventHelper.OnRespone("connector.battleHandler.getGoldCopiesData", result.errcode);
        }
		
        /// <summary>
        /// support:-1不支援 ,多个英雄要用多个字段
        /// </summary>
        public static void SendRequestNormalFight (
				int copyID, 
				List<int> propSkills, 
		       int supportPlayerID) {
			JsonObject jo = new JsonObject ();
			jo [KEY_GUID] = PlayerDataManager.GetInstance ().GetPlayerGUID ();
			
			// Per the doc, -1 means no support; the value is sent unchanged.
			jo [KEY_SUPPORT] = supportPlayerID;
			jo [KEY_PROPSKILL] = propSkills;
			jo [KEY_COPYID] = copyID;
			
			ManagerHelper.GetNetManager ().SendMessage ("connector.battleHandler.entryCopies",jo);
		}
		
		public static void OnResponseNormalFight (NetEventBase ev)
		{
			CommonResult<NetStageMonsterData> result = NetCommonTools.AnalysisData<NetStageMonsterData> ((JsonObject)ev.eventValue);
            if(result.errcode == (int)NetErrorCode.Success)
            {
                PlayerDataManager.GetInstance().battleId.SetValue(result.data.battleId);
                // The branch depends on the battle set earlier, not on this response. A gold fight
                // gets null friend and opponent data and no power update.
                if (FightDataManager.Instance().CurrentBattle.InstanceName == GoldFight.Name)
                {
                    // 如果是资源副本，直接初始化，不需要关卡数据
                    Fight.FightData.GetInstance().Init(result.data.keyId, 0, null, null);
                    Fight.FightData.GetInstance().Monsters = result.data.monster;
                }
                else
                {
                    PlayerInfo playerInfo = ManagerHelper.GetGameDataManager().GetPlayerInfo();
                    // power.type 0 updates CurPower and 1 updates SpPower; any other type changes
                    // neither.
                    if (result.data.power.type == 0)
                    {
                        playerInfo.CurPower = result.data.power.num;
                    }
                    else if (result.data.power.type == 1)
                    {
                        playerInfo.SpPower = result.data.power.num;
                    }
                    PlayerDataManager.GetInstance().battleId.SetValue(result.data.battleId);
                    Fight.FightData.GetInstance().Init(result.data.keyId, 0, result.data.friendSoldier, result.data.opponent);
                    Fight.FightData.GetInstance().Monsters = result.data.monster;

                    // 增加关卡后续有客户端主动请求信的好友
                    PlayerDataManager.GetInstance().SetSupportFriendState(FightDataManager.Instance().CurrentBattle.SupportPlayerID);
                }
            }
			// The error code is reported on success and on failure alike.
			EventHelper.OnRespone ("connector.battleHandler.entryCopies",result.errcode);
		}
		
	}
}
