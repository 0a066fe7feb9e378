/*
 * Sends the arena requests (ranking, fight start and settlement, opponent info, records, rewards,
 * revenge, matching, shop and shop purchase) and applies the replies to PlayerDataManager, the
 * game data and the fight state. Each Send method puts the player GUID into a JsonObject and sends
 * it on a route. Each OnResponse parses the event value into a CommonResult, updates local state
 * on success and then reports the errcode on the same route through EventHelper.OnRespone. Two
 * static fields carry state from a request to its reply: refreshMark for the shop and _goodId for
 * a purchase. Each reply reads the value of the most recent matching request.
 */
using SimpleJson;
using System.Collections.Generic;
using Fight;

namespace NetManager
{
	public class PVPDataReq
	{
		private const string KEY_GUID = "GUID";
		private const string KEY_PROPS = "PROPS";
		private const string KEY_FRIEND = "FRIEND";
		private const string KEY_AIM = "AIM";
		
		private const string KEY_ENEMYID = "ENEMYID";
		private const string KEY_ISWIN = "ISWIN";
		private const string KEY_OPPONENT = "OPPONENT";
		private const string KEY_RECOREID = "RECORDID";
		private const string KEY_REWARDID = "REWARDID";
		private const string KEY_REFRESH = "REFRESH";
		private const string KEY_GOODSID = "GOODSID";
		/// <summary>
		/// Goods id of the latest purchase request. The buy reply uses it to mark the bought entry
		/// and then resets it to 0.
		/// </summary>
		private static int _goodId;
		public PVPDataReq ()
		{
		}
		
		/// <summary>
		/// Refresh flag of the latest shop request, -1 until one is sent. The shop reply charges
		/// currency only when it is 1.
		/// </summary>
		private static int refreshMark = -1; 
		/// <summary>
		/// 获取pvp排行榜数据
		/// </summary>
		public static void SendRequestPVPRankData()
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.getArenaData",jsonData);
		}
		
		public static void OnResponsePVPRankData(NetEventBase ev)
		{
			CommonResult<NetPVPPlayerData> result = NetCommonTools.AnalysisData<NetPVPPlayerData> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				PVPPlayerData data = new PVPPlayerData();

				data.curTime = result.data.curTime;
				
				data.friend = result.data.group;

				data.myArena = result.data.myArena;
				// Ranks are shifted up by one before they are stored, both the player's own and
				// each ranking entry, so a server rank of 0 is kept as 1.
				data.myArena.Rank += 1;
				List<RankBase> rankList = new List<RankBase>();
				for(int i = 0;i < result.data.rankList.Count;i++)
				{
					RankBase rb = result.data.rankList[i];
					rb.Rank +=1;
					rankList.Add(rb);
				}
				data.rankList = rankList;

				// On success the parsed data fills several PlayerDataManager values. The player's
				// own arena entry feeds both OwnPVPRank and OwnFriendRank, and the friend group
				// list is sorted after it is stored.
				PlayerDataManager.GetInstance().OwnPVPWinTimes.SetValue(data.myArena.WinTime);
				
				PlayerDataManager.GetInstance().OwnPVPRank.SetValue(RankBase.Create(data.myArena));
				PlayerDataManager.GetInstance().PVPRankDataList.SetValue(data.rankList);
				
				PlayerDataManager.GetInstance().PVPCost.SetValue(result.data.cost);
				
				PlayerDataManager.GetInstance().OwnFriendRank.SetValue(RankBase.Create(data.myArena));
				PlayerDataManager.GetInstance().FriendRankDataList.SetValue(data.friend);
				PlayerDataManager.SortListRank(data.friend);
				
				PlayerDataManager.GetInstance().PVPSettleTimes.SetValue( data.curTime);
				PlayerDataManager.GetInstance().PVPShopTimes.SetValue(result.data.countdown);
				
				// The current battle is reset to the PVP copy id, with Arena recorded as its
				// LastScene.
				Battle current = FightDataManager.Instance().CurrentBattle;
				current.Reset(FightData.GetPVPCopiesID);
				current.LastScene = GameScene.Arena;
			}
			
			EventHelper.OnRespone("connector.battleHandler.getArenaData",result.errcode);
		}
		
		/// <summary>
		/// 请求开始挑战
		/// </summary>
		/// <param name="skill">Skill.</param>
		/// <param name="friend">Friend.</param>
		public static void SendRequestPVPFight(List<int> skill,int friend,int otherfriendId)
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData[KEY_FRIEND] = friend;
			jsonData[KEY_PROPS] = skill;
			jsonData[KEY_OPPONENT] = otherfriendId;
			ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.entryPVP",jsonData);
		}
		
		public static void OnResponsePVPFight(NetEventBase ev)
		{
			CommonResult<NetPVPFightData> result = NetCommonTools.AnalysisData<NetPVPFightData> (ev.eventValue);

			if(result.errcode == (int)NetErrorCode.Success)
			{
				PlayerInfo info = ManagerHelper.GetGameDataManager().GetPlayerInfo();
				// The power type picks which stamina field takes the server's new value: 0 sets
				// CurPower, 1 sets SpPower, and any other type changes neither.
				if(result.data.power.type == 0)
				{
					 info.CurPower =  result.data.power.num;
				}
				else if(result.data.power.type == 1)
				{
					info.SpPower = result.data.power.num;
				}

				PVPFightData data = new PVPFightData();
				data.enemyInfo = result.data.enemyInfo;
				data.enemyS = result.data.enemyS;
				data.treasure = result.data.treasure;
				// The opponent id and battle id are stored before FightData is set up with the PVP
				// copy id, the friend soldier data and the enemy data.
				PlayerDataManager.GetInstance().pvpOtherId.SetValue (data.enemyInfo.Id);
				PlayerDataManager.GetInstance().battleId.SetValue(result.data.battleId);
				
				FightData.GetInstance().Init(FightData.GetPVPCopiesID,result.data.friendSoldier, data);
			}
			
			EventHelper.OnRespone("connector.battleHandler.entryPVP",result.errcode);
		}
		
		/// <summary>
		/// 请求PVP战斗结算
		/// </summary>
		/// <param name="otherid">Otherid.</param>
		/// <param name="win">Win.</param>
		public static void SendRequestPVPFightSettle(int otherid,int win,List<int> skill)
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData[KEY_ENEMYID] = otherid;
			jsonData[KEY_ISWIN] = win;
			jsonData[KEY_PROPS] = skill;
			ManagerHelper.GetNetManager().SendMessage("connector.arenaHandler.checkoutArena",jsonData);
		}

		public static void OnResponsePVPFightSettle(NetEventBase ev)
		{
			CommonResult<PVPSettleData> result = NetCommonTools.AnalysisData<PVPSettleData> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				BattleResult battleResult = BattleResult.Create(SettleType.Settle_PVP, result.data);

                // A RankGold of -1 means no rank gold is added. Any other value, including 0, is
                // passed to AddPlayerGold.
                if(battleResult.RankGold != -1)
                {
                    PlayerDataManager.GetInstance().AddPlayerGold(battleResult.RankGold);
                }

                PlayerDataManager.GetInstance().BattleResult.SetValue(battleResult);
                // Each arena fight counts for the quests (once the task data is loaded).
                if (DataCollectionSystem.GetInstance().TaskOtherData != null)
                {
                    DataCollectionSystem.GetInstance().AddArenaFight();
                }

			}
			
			EventHelper.OnRespone("connector.arenaHandler.checkoutArena",result.errcode);
		}
		
		/// <summary>
		/// 请求对方pvp数据
		/// </summary>
		/// <param name="friendid">Friendid.</param>
		public static void SendRequestPvpOtherData(int friendid)
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData[KEY_AIM] = friendid;
			ManagerHelper.GetNetManager().SendMessage("connector.arenaHandler.realizePlayerInfo",jsonData);
		}
		
		public static void OnResponsePvpOtherData(NetEventBase ev)
		{
			CommonResult<FriendInfoData> result = NetCommonTools.AnalysisData<FriendInfoData> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				// The reply fills the shared friend-info slot and the single-friend entry keyed by
				// friendId with the server time. OnResponsePvpRevenge stores its reply the same
				// way.
				PlayerDataManager.GetInstance().SetFriendInfoData(result.data);
				PlayerDataManager.GetInstance().SetFriendSignleData(result.data.friendId,result.data.serverTime);
			}
			
			EventHelper.OnRespone("connector.arenaHandler.realizePlayerInfo",result.errcode);
		}
		
		/// <summary>
		/// 请求对方pvp记录
		/// </summary>
		public static void SendRequestPvpRecord()
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			
			ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.getArenaRecord",jsonData);
		}
		
		public static void OnResponsePvpRecord(NetEventBase ev)
		{
			CommonResult<List<ArenaRecordData>> result = NetCommonTools.AnalysisData<List<ArenaRecordData>> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				// The whole record list from the reply replaces PVPRecordList.
				PlayerDataManager.GetInstance().PVPRecordList.SetValue(result.data);
			}
			
			EventHelper.OnRespone("connector.battleHandler.getArenaRecord",result.errcode);
		}

		public static void SendRequestPvpReward()
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();

			ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.getArenaRewardData",jsonData);
		}
		
		public static void OnResponsePvpReward(NetEventBase ev)
		{
			CommonResult<List<ArenaRewardData>> result = NetCommonTools.AnalysisData<List<ArenaRewardData>> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				PlayerDataManager.GetInstance().PVPRewardList.SetValue(result.data);
			}
			
			EventHelper.OnRespone("connector.battleHandler.getArenaRewardData",result.errcode);
		}

		public static void SendRequestPvpRevenge(int recoreid)
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData [KEY_RECOREID] = recoreid;
			ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.revenge",jsonData);
		}
		
		public static void OnResponsePvpRevenge(NetEventBase ev)
		{
			CommonResult<FriendInfoData> result = NetCommonTools.AnalysisData<FriendInfoData> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				// The record's opponent is the one the fight goes out against.
				PlayerDataManager.GetInstance().SetFriendInfoData(result.data);
				PlayerDataManager.GetInstance().SetFriendSignleData(result.data.friendId,result.data.serverTime);
			}
			
			EventHelper.OnRespone("connector.battleHandler.revenge",result.errcode);
		}

		public static void SendRequestPvpRecReward(int rewardId)
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData [KEY_REWARDID] = rewardId;
			ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.getReward",jsonData);
		}
		
		public static void OnResponsePvpRecReward(NetEventBase ev)
		{
			CommonResult<NetArenaRewardData> result = NetCommonTools.AnalysisData<NetArenaRewardData> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				List<CommonItem> GoodsList = result.data.item;
				// Every reward item is granted locally through PublicTools.AddCommonItem.
				for(int i = 0;i < GoodsList.Count;i++)
				{
					PublicTools.AddCommonItem(GoodsList[i]);
				}
			}
			
			EventHelper.OnRespone("connector.battleHandler.getReward",result.errcode);
		}

		public static void SendRequestPvpMatch(int refreshID)
		{
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData [KEY_REFRESH] = refreshID;
			ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.getArenaOpponent",jsonData);
		}
		
		public static void OnResponsePvpMatch(NetEventBase ev)
		{
			CommonResult<NetArenaMatchData> result = NetCommonTools.AnalysisData<NetArenaMatchData> (ev.eventValue);
			if(result.errcode == (int)NetErrorCode.Success)
			{
				// The match data from the reply replaces PVPMatch as a whole.
				PlayerDataManager.GetInstance().PVPMatch.SetValue(result.data);
			}
			
			EventHelper.OnRespone("connector.battleHandler.getArenaOpponent",result.errcode);
		}


		
		public static void SendRequestPvpShop(int refresh)
		{	
            // Stored before sending so the reply can tell whether this request was a refresh that
            // costs currency.
            refreshMark = refresh;
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData [KEY_REFRESH] = refresh;
			ManagerHelper.GetNetManager().SendMessage("connector.shopHandler.getArenaShopData",jsonData);
		}
		
		public static void OnResponsePvpShop(NetEventBase ev)
		{
			CommonResult<NetArenaShopDataNew> result = NetCommonTools.AnalysisData<NetArenaShopDataNew> (ev.eventValue);
			// Success here is an errcode of -1, tested directly rather than through NetErrorCode.
			if(result.errcode == -1)
			{
				ManagerHelper.GetGameDataManager().SetArenaShop(result.data);
				
				
				// Currency is deducted only when refreshMark is 1 and costType is not -1. costType
				// 2 takes diamonds, 3 takes gold and 14 goes to AddPlayerHornoPointCount; any
				// other type deducts nothing. For example, costType 3 with cost 50 calls
				// AddPlayerGold(-50).
				if(result.data.costType != -1 && refreshMark == 1)
				{
					if (result.data.costType == 2)
					{
						PlayerDataManager.GetInstance().AddPlayerDiamond(-result.data.cost);
					}
					else if (result.data.costType == 3) 
					{
						PlayerDataManager.GetInstance().AddPlayerGold(-result.data.cost);
					}
					else if (result.data.costType == 14) 
					{
						PlayerDataManager.GetInstance().AddPlayerHornoPointCount(-result.data.cost);
					}
				}
			}
			
			EventHelper.OnRespone("connector.shopHandler.getArenaShopData",result.errcode);
		}

		public static void SendRequestPvpBuy(int goodId)
		{
            // Stored before sending so the reply can find the bought shop entry.
            _goodId = goodId;
			JsonObject jsonData = new JsonObject ();
			jsonData [KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
			jsonData [KEY_GOODSID] = goodId;
			ManagerHelper.GetNetManager().SendMessage("connector.shopHandler.buyArenaGoods",jsonData);
		}
		
		public static void OnResponsePvpBuy(NetEventBase ev){
			CommonResult<NetArenaBuy> result = NetCommonTools.AnalysisData<NetArenaBuy> (ev.eventValue);
			// As with the shop, success is an errcode of -1.
			if(result.errcode == -1)
			{
				ManagerHelper.GetGameDataManager().SetArenaItemData(new ArenaItemBuy(result.data));
				List<CommonItem> GoodsList = result.data.item;
				for(int i = 0;i < GoodsList.Count;i++)
				{
					PublicTools.AddCommonItem(GoodsList[i]);
				}

                PlayerInfo player = ManagerHelper.GetGameDataManager().GetPlayerInfo();
                if(player != null)
                {
                    // ArenaCurrency is replaced by the server's value rather than adjusted. It is
                    // skipped if no player info is loaded.
                    player.ArenaCurrency = result.data.arenaCurrency;
                }
                var arenaShopList = ManagerHelper.GetGameDataManager().GetArenaShopList();
                for (int i = 0; i < arenaShopList.Count; i++)
                {
                    // Every shop entry whose Id matches the stored goods id gets State 1, not only
                    // the first.
                    if (arenaShopList[i].Id == _goodId)
                    {
                        arenaShopList[i].State = 1;  
                    }
                }
                

			}
            // Reset on every reply, success or not, before listeners are notified.
            _goodId = 0;
			EventHelper.OnRespone("connector.shopHandler.buyArenaGoods",result.errcode);
		}
	}
}
