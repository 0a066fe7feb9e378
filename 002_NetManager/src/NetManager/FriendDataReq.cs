/*
 * Sends friend requests and applies the replies. The requests cover searching, answering and
 * sending friend applications, helping a friend, entering a friend's room, reading that friend's
 * treasures, collection and battle data, starting and settling a friend PvP fight, and closing
 * applications. Each Send method puts the player GUID and its arguments into a JsonObject and
 * posts it to a connector route. Each OnResponse method parses the reply into a CommonResult and
 * acts only when errcode equals NetErrorCode.Success, storing data in PlayerDataManager,
 * CollectionDataManager or Fight.FightData. Every reply ends with EventHelper.OnRespone on the
 * same route, and several replies store nothing and only forward the errcode.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
namespace NetManager
{
    public class FriendDataReq
    {
        //响应字段
        private const string KEY_GUID = "GUID";//玩家id
        /// <summary>
        /// The search target travels under the wire name TARGET, even though the constant is called
        /// KEY_UID.
        /// </summary>
        private const string KEY_UID = "TARGET";//目标uid，搜索用的
        private const string KEY_FRIENDID = "FRIENDID";//好友id
        private const string KEY_MARK = "MARK";//==1接受好友2拒绝好友
        private const string KEY_PLATFORMID = "PLATFORMID";//平台id
        private const string KEY_PROPS = "PROPS";//道具list
        private const string KEY_ISWIN = "ISWIN";//是否胜利，胜利1，失败0
        private const string KEY_CHEERID="CHEERID";//助威号码牌


       
        public static void SendRequestSearthFriendData(int uid)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_UID] = uid;
         
            ManagerHelper.GetNetManager().SendMessage("connector.friendHandler.searchFriend", jsonDic);
        }

        /// <summary>
        /// 搜索好友
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseSearthFriendData(NetEventBase ev)
        {
            // Nothing is stored on success; this reply only passes the errcode to listeners.
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
            }

            EventHelper.OnRespone("connector.friendHandler.searchFriend", result.errcode);
        }

        /// <summary>
        /// 处理入伙
        /// </summary>
        /// <param name="mark"></param>
        /// <param name="friendid"></param>
        public static void SendRequestDealFriendData(int mark, int friendid)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_FRIENDID] = friendid;
            // mark is sent unchanged, with the values noted beside KEY_MARK.
            jsonDic[KEY_MARK] = mark;
    
            ManagerHelper.GetNetManager().SendMessage("connector.friendHandler.disposeApplication", jsonDic);
        }

        /// <summary>
        /// 处理入伙
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseDealFriendData(NetEventBase ev)
        {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
            }

            EventHelper.OnRespone("connector.friendHandler.disposeApplication", result.errcode);
        }

        /// <summary>
        /// 帮助好友
        /// </summary>
        /// <param name="friendid"></param>
        public static void SendRequestHelpFriendData(int friendid)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_FRIENDID] = friendid;

            ManagerHelper.GetNetManager().SendMessage("connector.friendHandler.helpFriend", jsonDic);
        }

        /// <summary>
        /// 帮助好友
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseHelpFriendData(NetEventBase ev)
        {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);

            // On success an info box is shown before listeners are notified.
            if (result.errcode == (int)NetErrorCode.Success)
            {
                UIMessageBox.ShowInfoBox("友情点已发放，请在邮箱内查收!");
            }

            EventHelper.OnRespone("connector.friendHandler.helpFriend", result.errcode);
        }

        /// <summary>
        /// 发送好友申请
        /// </summary>
        /// <param name="platformid"></param>
        public static void SendRequestFriendApplyData(int platformid)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_PLATFORMID] = platformid;

            ManagerHelper.GetNetManager().SendMessage("connector.friendHandler.sendFriendInvitation", jsonDic);
        }

        /// <summary>
        /// 发送好友申请
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseFriendApplyData(NetEventBase ev)
        {
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
            }

            EventHelper.OnRespone("connector.friendHandler.sendFriendInvitation", result.errcode);
        }

        /// <summary>
        /// 进入好友房间
        /// </summary>
        /// <param name="friendid"></param>
        public static void SendRequestFindFriendInfoData(int friendid)
        {
            // Before entering a room, if the current battle's InstanceName equals the PvP fight's
            // name, that battle is reset to the PvP copies id; any other battle is left alone.
            Battle battle = FightDataManager.Instance().CurrentBattle;
            if (battle.InstanceName == PVPFight.Name)
            {
                battle.Reset(Fight.FightData.GetPVPCopiesID);
            }
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_FRIENDID] = friendid;

            ManagerHelper.GetNetManager().SendMessage("connector.friendHandler.entryFriendRoom", jsonDic);
        }

        /// <summary>
        /// 进入好友房间
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseFindFriendInfoData(NetEventBase ev)
        {
            CommonResult<NetFriendRoomData> result = NetCommonTools.AnalysisData<NetFriendRoomData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
                List<NetFriendSoldier> teamA = new List<NetFriendSoldier>();
                List<NetFriendSoldier> teamB = new List<NetFriendSoldier>();
                List<NetFriendSoldier> teamList = result.data.teamList;
                // Soldiers are split into two teams by the first character of IsTeam's string
                // form.
                for (int i = 0; i < teamList.Count; i++) {
                    // For example, an IsTeam of 12 yields 1 and goes to teamA, 25 yields 2 and
                    // goes to teamB, and 30 yields 3 and lands in neither list.
                    int type = int.Parse(teamList[i].IsTeam.ToString().Substring(0, 1));
                    if (type == 1) {
                        teamA.Add(teamList[i]);
                    }
                    else if (type == 2) {
                        teamB.Add(teamList[i]);
                    }
                }

                // The room reply's player fields are copied into a fresh FriendInfoData.
                FriendInfoData friendInfoData = new FriendInfoData();
                friendInfoData.level = result.data.level;
                friendInfoData.levelType = result.data.levelType;
                friendInfoData.playerName = result.data.playerName;
                friendInfoData.headId = result.data.headId;
                friendInfoData.friendId = result.data.friendId;
                friendInfoData.mainArm = result.data.mainArm;
                friendInfoData.serverTime = result.data.serverTime;
                List<PlayerSoldier> _teamA = new List<PlayerSoldier>();
                List<PlayerSoldier> _teamB = new List<PlayerSoldier>();
                    
                // Each team is converted with PlayerSoldier.Create, keeping the order of the
                // reply.
                for (int i = 0; i < teamA.Count; i++) {
                    _teamA.Add(PlayerSoldier.Create(teamA[i]));
                }
                friendInfoData.teamA = _teamA;

                for (int i = 0; i < teamB.Count; i++) {
                    _teamB.Add(PlayerSoldier.Create(teamB[i]));
                }
                friendInfoData.teamB = _teamB;
                //数据入库
                PlayerDataManager.GetInstance().SetFriendInfoData(friendInfoData);
                // Besides the full FriendInfoData, the friend id and server time are also stored
                // on their own.
                PlayerDataManager.GetInstance().SetFriendSignleData(friendInfoData.friendId, friendInfoData.serverTime);
            }

            EventHelper.OnRespone("connector.friendHandler.entryFriendRoom", result.errcode);
        }

        /// <summary>
        /// 获取好友的宝箱列表
        /// </summary>
        /// <param name="friendid"></param>
        public static void SendRequestFriendTreasureInfoData(int friendid)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_FRIENDID] = friendid;

            ManagerHelper.GetNetManager().SendMessage("connector.friendHandler.friendTreasure", jsonDic);
        }

        /// <summary>
        /// 获取好友的宝箱列表
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseFriendTreasureInfoData(NetEventBase ev)
        {
            // On success the treasure list is handed to PlayerDataManager as it arrives.
            CommonResult<List<TreasureIntData>> result = NetCommonTools.AnalysisData<List<TreasureIntData>>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
                //数据入库
                PlayerDataManager.GetInstance().SetFriendTreasures(result.data);
            }

            EventHelper.OnRespone("connector.friendHandler.friendTreasure", result.errcode);
        }

        /// <summary>
        /// 获取好友的图鉴列表
        /// </summary>
        /// <param name="friendid"></param>
        public static void SendRequestFriendTCollectInfoData(int friendid)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_FRIENDID] = friendid;

            ManagerHelper.GetNetManager().SendMessage("connector.friendHandler.friendCollection", jsonDic);
        }

        /// <summary>
        /// 获取好友的图鉴列表
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseFriendCollectInfoData(NetEventBase ev)
        {
            CommonResult<CollectionData> result = NetCommonTools.AnalysisData<CollectionData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
                // A missing soldier or group list becomes an empty list, so neither store receives
                // null.
                if (result.data.soldierData == null) {
                    result.data.soldierData = new List<CollectionSoldierData>();
                }
                //土兵图鉴数据入库
                PlayerDataManager.GetInstance().CollectionDataList.SetValue( result.data.soldierData);
                if (result.data.groupData == null) {
                    result.data.groupData = new List<CollectionGroupData>();
                }
                //组合图鉴数据入库
                PlayerDataManager.GetInstance().CollectionGroupDataList.SetValue( result.data.groupData);
                // Init runs only after both lists have been stored, so it is called once the
                // friend's soldier and group data are in place.
                CollectionDataManager.GetInstance().Init(true);
            }

            EventHelper.OnRespone("connector.friendHandler.friendCollection", result.errcode);
        }

        /// <summary>
        /// 获取好友的个人情报
        /// </summary>
        /// <param name="friendid"></param>
        public static void SendRequestFriendBattleData(int friendid)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_FRIENDID] = friendid;

            ManagerHelper.GetNetManager().SendMessage("connector.friendHandler.friendBattle", jsonDic);
        }

        /// <summary>
        /// 获取好友的个人情报
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseFriendBattleData(NetEventBase ev)
        {
            // FriendCollectData is parsed but not stored; only the errcode reaches listeners.
            CommonResult<FriendCollectData> result = NetCommonTools.AnalysisData<FriendCollectData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
            }

            EventHelper.OnRespone("connector.friendHandler.friendBattle", result.errcode);
        }

        /// <summary>
        /// 发送进入战斗好友pvp请求
        /// </summary>
        /// <param name="friendid"></param>
        /// <param name="props"></param>
        /// <param name="cheerId"></param>
        public static void SendRequestFriendFight(int friendid,List<int> props,int cheerId)
        {
            JsonObject jsonDic = new JsonObject();
        
            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_FRIENDID] = friendid;
            // The props list is placed into the JSON as a whole, next to the chosen cheer id.
            jsonDic[KEY_PROPS] = props;
            jsonDic[KEY_CHEERID] = cheerId;
            ManagerHelper.GetNetManager().SendMessage("connector.battleHandler.entryFriend", jsonDic);
        }

        /// <summary>
        /// 进入战斗解析数据
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseFriendFight(NetEventBase ev)
        {
            CommonResult<NetPVPFightData> result = NetCommonTools.AnalysisData<NetPVPFightData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {

                // Enemy info, treasure and enemy soldiers are gathered into a PVPFightData.
                PVPFightData pvpFightData = new PVPFightData();
                pvpFightData.enemyInfo = result.data.enemyInfo;
                pvpFightData.treasure = result.data.treasure;
                pvpFightData.enemyS = result.data.enemyS;
                // Fight.FightData is initialised with the PvP copies id, the friend's soldiers and
                // that data. The scene switch comes after Init, so the fight data exists when
                // FriendFight is requested.
                Fight.FightData.GetInstance().Init(Fight.FightData.GetPVPCopiesID, result.data.friendSoldier, pvpFightData);
                //跳转战斗场景
                DataChangeSystem.SetFriendFight("FriendFight");
            }

            EventHelper.OnRespone("connector.battleHandler.entryFriend", result.errcode);
        }

        /// <summary>
        /// 发送结算好友pvp请求
        /// </summary>
        /// <param name="friendid"></param>
        /// <param name="iswin"></param>
        /// <param name="props"></param>
        public static void SendRequestSettleFight(int friendid, int iswin,List<int> props)
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();
            jsonDic[KEY_FRIENDID] = friendid;
            // iswin uses the 1 and 0 values noted beside KEY_ISWIN, and the props list is sent
            // whole.
            jsonDic[KEY_ISWIN] = iswin;
            jsonDic[KEY_PROPS] = props;

            ManagerHelper.GetNetManager().SendMessage("connector.friendHandler.fightOver", jsonDic);
        }

        /// <summary>
        /// 结算好友pvp解析数据
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseSettleFight(NetEventBase ev)
        {
            CommonResult<PVPSettleData> result = NetCommonTools.AnalysisData<PVPSettleData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
                // The PvP settle data is turned into a BattleResult of type Settle_PVP.
                BattleResult battleResult = BattleResult.Create(SettleType.Settle_PVP, result.data);

               
                // A RankGold of -1 adds nothing; any other value is added directly to the player's
                // gold, so 50 adds 50 and 0 adds 0.
                if(battleResult.RankGold!=-1)
                {
                    PlayerDataManager.GetInstance().AddPlayerGold(battleResult.RankGold);//直接加金币
                }
           
                // The result is published only after the gold has been added.
                PlayerDataManager.GetInstance().BattleResult.SetValue(battleResult);

                //更新好友排序表
                int playerId = PlayerDataManager.GetInstance().GetFriendSignleData().playerId;
                // The friend sort table is refreshed for the playerId read back from
                // GetFriendSignleData.
                PlayerDataManager.GetInstance().setFirendSignleValue(playerId);
              
            }

            EventHelper.OnRespone("connector.friendHandler.fightOver", result.errcode);
        }

        /// <summary>
        /// 关闭交友申请
        /// </summary>
        public static void SendRequestCloseFriendApplyData()
        {
            JsonObject jsonDic = new JsonObject();

            jsonDic[KEY_GUID] = PlayerDataManager.GetInstance().GetPlayerGUID();

            ManagerHelper.GetNetManager().SendMessage("connector.friendHandler.closeFriendApplication", jsonDic);
        }

        /// <summary>
        /// 关闭交友申请
        /// </summary>
        /// <param name="ev"></param>
        public static void OnResponseCloseFriendApplyData(NetEventBase ev)
        {
            // Closing applications stores nothing locally; only the errcode is forwarded.
            CommonResult<CommonResultData> result = NetCommonTools.AnalysisData<CommonResultData>(ev.eventValue);

            if (result.errcode == (int)NetErrorCode.Success)
            {
            }

            EventHelper.OnRespone("connector.friendHandler.closeFriendApplication", result.errcode);
        }
    }
}
