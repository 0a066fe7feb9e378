/*
 * Routes network traffic between a lazily created SocketClient and game code that runs on Unity's
 * frame loop. Outgoing requests and notifies pass straight to the socket, and the Lua-facing
 * overloads take JSON text. Incoming events are queued by the static AddEvent and AddCustomEvent
 * methods and drained in each Update. A queued NetEventBase first goes to the handler registered
 * for its name in the route table that Register fills during Awake, then to the facade as
 * "NetDispatchMessage"; custom events go to the EventDispatcher. The queues and the route table
 * are static, so every instance shares them and they outlive any one instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJson;

namespace LuaFramework.Manager
{
    public class NetworkManager : View
    {
        /// <summary>
        /// Null until the SocketClient property is first read; Init reads it during Awake, so the
        /// socket normally exists from then on.
        /// </summary>
        private SocketClient socket;

        /// <summary>
        /// 是否已经登录网关服务器
        /// </summary>
        /// <returns></returns>
        public bool IsLoginGateServer
        {
            get
            {
                // Reads the field rather than the SocketClient property, so asking before any
                // socket exists returns false without creating one.
                if (socket != null)
                {
                    return socket.m_LoginGateServer;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Lazy accessor used by every send and lifecycle call. The first read creates the
        /// SocketClient, and every later read returns that same instance.
        /// </summary>
        SocketClient SocketClient
        {
            get
            {
                if (socket == null)
                {
                    socket = new SocketClient();
                }
                return socket;
            }
        }

        /// <summary>
        /// Network events waiting for the next Update. AddEvent fills it and Update empties it in
        /// arrival order.
        /// </summary>
        static Queue<NetEventBase> sEvents = new Queue<NetEventBase>();
        /// <summary>
        /// Maps an event name to its handler. It is static, so entries are shared by all instances
        /// and stay after an instance is destroyed.
        /// </summary>
        static Dictionary<string, Action<NetEventBase>> _ResponseDic = new Dictionary<string, Action<NetEventBase>>();
        /// <summary>
        /// Events that carry a state code. Update drains this queue after sEvents in each frame.
        /// </summary>
        static Queue<EventCustom> sEventCustoms = new Queue<EventCustom>();

        /// <summary>
        /// Unity calls this once when the component is created, so registration and socket setup
        /// finish before this component's first Update.
        /// </summary>
        void Awake()
        {
            Init();
        }

        private void Init()
        {
            // The handlers are in the table before SocketClient.OnRegister runs.
            Register();
            SocketClient.OnRegister();
        }

        public void RegisterNetEvent(string eventName,Action<NetEventBase> eventData)
        {
            // Dictionary.Add throws if eventName is already present. Each name holds exactly one
            // handler, and it must be removed with UnRegisterNetEvent before the name can be
            // registered again.
            _ResponseDic.Add(eventName, eventData);
        }

        public void UnRegisterNetEvent(string eventName)
        {
            // Removing a name that was never registered does nothing.
            if (_ResponseDic.ContainsKey(eventName))
            {
                _ResponseDic.Remove(eventName);
            }
        }

        /// <summary>
        /// Binds each event name to a static handler, and Update looks up every incoming event's
        /// name here. A name that is not listed still reaches the facade but gets no direct
        /// handler.
        /// </summary>
        void Register()
        {
            RegisterNetEvent("connector.entryHandler.entry", NetManager.LoginDataQuickReq.OnResponseQucikLogin);

            RegisterNetEvent("connector.soldierHandler.sendPlayerSoldier", NetManager.CommonDataReq.OnResponePlayerSoldiers);

            RegisterNetEvent("connector.battleHandler.getCopiesData", NetManager.CommonDataReq.OnResponePlayerCopiesData);

            RegisterNetEvent("connector.itemHandler.sendPlayerTreasure", NetManager.CommonDataReq.OnResponeGetTreasureData);

            RegisterNetEvent("connector.playerHandler.sendGuide", NetManager.CommonDataReq.OnResponeGetGuideData);

            RegisterNetEvent("connector.friendHandler.getFriendData", NetManager.CommonDataReq.OnResponeGetFriendInfoData);

            RegisterNetEvent("connector.friendHandler.sendApplyData", NetManager.CommonDataReq.OnResponeGetApplyFriendData);

            RegisterNetEvent("connector.itemHandler.sendPlayerItem", NetManager.ItemDataReq.OnResponeGetItemData);

            RegisterNetEvent("connector.activityHandler.sendPlayerLoginReward", NetManager.DaysRewardDataReq.OnResponeGetDaysRewardData);

            RegisterNetEvent("connector.battleHandler.getEndlessData", NetManager.EndLessDataReq.OnResponseEndLessShowInfo);

            RegisterNetEvent("connector.endlessHandler.checkoutEndless", NetManager.EndLessDataReq.OnResponseEndLessSettle);

            RegisterNetEvent("connector.battleHandler.entryEndless", NetManager.EndLessDataReq.OnResponseEndLessFight);

            RegisterNetEvent("connector.battleHandler.getBossData", NetManager.BossDataReq.OnResponseBossShowInfo);

            RegisterNetEvent("connector.bossHandler.checkoutBoss", NetManager.BossDataReq.OnResponseBossSettleInfo);

            RegisterNetEvent("connector.battleHandler.entryBoss", NetManager.BossDataReq.OnResponseBossFight);

            RegisterNetEvent("connector.battleHandler.entryPVP", NetManager.PVPDataReq.OnResponsePVPFight);

            RegisterNetEvent("connector.battleHandler.getArenaRecord", NetManager.PVPDataReq.OnResponsePvpRecord);

            RegisterNetEvent("connector.battleHandler.getArenaRewardData", NetManager.PVPDataReq.OnResponsePvpReward);

            RegisterNetEvent("connector.battleHandler.revenge", NetManager.PVPDataReq.OnResponsePvpRevenge);

            RegisterNetEvent("connector.battleHandler.getReward", NetManager.PVPDataReq.OnResponsePvpRecReward);

            RegisterNetEvent("connector.battleHandler.getArenaOpponent", NetManager.PVPDataReq.OnResponsePvpMatch);

            RegisterNetEvent("connector.shopHandler.getArenaShopData", NetManager.PVPDataReq.OnResponsePvpShop);

            RegisterNetEvent("connector.shopHandler.buyArenaGoods", NetManager.PVPDataReq.OnResponsePvpBuy);

            RegisterNetEvent("connector.shopHandler.getLimitTimeShop", NetManager.CardShopDataReq.OnResponseCardShop);

            RegisterNetEvent("connector.shopHandler.buyLimitTimeShop", NetManager.CardShopDataReq.OnResponseCardBuy);

            RegisterNetEvent("connector.battleHandler.entryCopies", NetManager.BattleDataReq.OnResponseNormalFight);

            RegisterNetEvent("connector.battleHandler.entryFriend", NetManager.FriendDataReq.OnResponseFriendFight);

            RegisterNetEvent("connector.taskHandler.getTaskData", NetManager.TaskDataReq.OnResponseAllTaskData);

            RegisterNetEvent("connector.taskHandler.getTaskReward", NetManager.TaskDataReq.OnResponseTaskComplete);

            RegisterNetEvent("connector.shopHandler.getMonthCardData", NetManager.ActivityDataReq.OnResponseGetMCardData);

            RegisterNetEvent("connector.shopHandler.buyMonthCard", NetManager.ActivityDataReq.OnResponseBuyMCard);

            RegisterNetEvent("connector.shopHandler.buyVIP", NetManager.ActivityDataReq.OnResponseBuyVIP);

            RegisterNetEvent("connector.shopHandler.entryFund", NetManager.ActivityDataReq.OnResponseGetFundData);

            RegisterNetEvent("connector.shopHandler.buyFund", NetManager.ActivityDataReq.OnResponseBuyFund);

            RegisterNetEvent("connector.shopHandler.getFundReward", NetManager.ActivityDataReq.OnResponseGetFundLvReward);

            RegisterNetEvent("connector.rouletteHandler.getData", NetManager.RouletteDataReq.OnResponeGetRoulette);

            RegisterNetEvent("connector.rouletteHandler.turnOne", NetManager.RouletteDataReq.OnResponeTurnOneRoulette);

            RegisterNetEvent("connector.lotteryHandler.getLottery", NetManager.LotteryDataReq.OnResponeLotteryInfo);

            RegisterNetEvent("connector.lotteryHandler.lottery", NetManager.LotteryDataReq.OnResponeLotteryResult);

            RegisterNetEvent("connector.soldierHandler.getCollectionData", NetManager.CollectionDataReq.OnResponseCollectionData);

            RegisterNetEvent("connector.soldierHandler.getMaxLevelReward", NetManager.CollectionDataReq.OnResponseGetSoldierAward);

            RegisterNetEvent("connector.soldierHandler.getGroupReward", NetManager.CollectionDataReq.OnResponeGetSpecialGroupAward);

            RegisterNetEvent("connector.battleHandler.getArenaData", NetManager.PVPDataReq.OnResponsePVPRankData);

            RegisterNetEvent("connector.battleHandler.settlement", NetManager.BattleSettleDataReq.OnResponseBattleSettle);

            RegisterNetEvent("connector.arenaHandler.checkoutArena", NetManager.PVPDataReq.OnResponsePVPFightSettle);

            RegisterNetEvent("connector.friendHandler.fightOver", NetManager.FriendDataReq.OnResponseSettleFight);

            RegisterNetEvent("connector.upgradeHandler.clickUpgrade", NetManager.UpgradeDataReq.OnResponseUpgrade);

            RegisterNetEvent("connector.shopHandler.getRechargeData", NetManager.ReChargeReq.OnResponseReCharge);

            RegisterNetEvent("connector.shopHandler.recharge", NetManager.ReChargeReq.OnResponseCharge);

            RegisterNetEvent("connector.soldierHandler.saveFormation", NetManager.TeamDataReq.OnResponseSaveFormation);

            RegisterNetEvent("connector.soldierHandler.addSoldierExp", NetManager.SoldierDataReq.OnResponseCompoundSoldier);

            RegisterNetEvent("connector.soldierHandler.sellSoldier", NetManager.SoldierDataReq.OnResponseSellSoldiers);

            RegisterNetEvent("connector.soldierHandler.lockSoldier", NetManager.SoldierDataReq.OnResponseUpdateLockState);

            RegisterNetEvent("connector.itemHandler.resetTreasureLabel", NetManager.TreasureSendReq.OnResponseSendTreasure);

            RegisterNetEvent("connector.playerHandler.resetNick", NetManager.PlayerDataReq.OnResponsePlayerNameData);

            RegisterNetEvent("connector.playerHandler.resetHead", NetManager.PlayerDataReq.OnResponsePlayerHeadData);

            RegisterNetEvent("connector.activityHandler.getCDKReward", NetManager.PlayerDataReq.OnResponseCDKData);

            RegisterNetEvent("connector.playerHandler.resetCountry", NetManager.PlayerDataReq.OnResponsePlayerCountryData);

            RegisterNetEvent("connector.activityHandler.getChapterReward", NetManager.ChapterRewardDataReq.OnResponseChapterReward);

            RegisterNetEvent("connector.itemHandler.sellItem", NetManager.ItemDataReq.OnResponeSellItem);

            RegisterNetEvent("connector.soldierHandler.upSoldierStar", NetManager.ItemDataReq.OnResponeEvolveSoldier);

            RegisterNetEvent("connector.friendHandler.searchFriend", NetManager.FriendDataReq.OnResponseSearthFriendData);

            RegisterNetEvent("connector.friendHandler.disposeApplication", NetManager.FriendDataReq.OnResponseDealFriendData);

            RegisterNetEvent("connector.friendHandler.helpFriend", NetManager.FriendDataReq.OnResponseHelpFriendData);

            RegisterNetEvent("connector.friendHandler.entryFriendRoom", NetManager.FriendDataReq.OnResponseFindFriendInfoData);

            RegisterNetEvent("connector.friendHandler.sendFriendInvitation", NetManager.FriendDataReq.OnResponseFriendApplyData);

            RegisterNetEvent("connector.friendHandler.friendTreasure", NetManager.FriendDataReq.OnResponseFriendTreasureInfoData);

            RegisterNetEvent("connector.friendHandler.friendCollection", NetManager.FriendDataReq.OnResponseFriendCollectInfoData);

            RegisterNetEvent("connector.friendHandler.friendBattle", NetManager.FriendDataReq.OnResponseFriendBattleData);

            RegisterNetEvent("connector.friendHandler.closeFriendApplication", NetManager.FriendDataReq.OnResponseCloseFriendApplyData);

            RegisterNetEvent("connector.arenaHandler.realizePlayerInfo", NetManager.PVPDataReq.OnResponsePvpOtherData);

            RegisterNetEvent("connector.playerHandler.addGuide", NetManager.GuideSendReq.OnResponseGuideData);

            RegisterNetEvent("connector.upgradeHandler.getTechnologyData", NetManager.CommonDataReq.OnResponeGetTechnologyData);

            RegisterNetEvent("connector.mailHandler.getMailData", NetManager.MailDataReq.OnResponseGetMailData);

            RegisterNetEvent("connector.mailHandler.receiveMail", NetManager.MailDataReq.OnResponseReciveMail);

            RegisterNetEvent("connector.playerHandler.getDataVersion", NetManager.VersionReq.OnResponseVersion);

            RegisterNetEvent("connector.entryHandler.logout", NetManager.GameExitReq.OnResponseGameExit);

            RegisterNetEvent("connector.taskHandler.getActTaskData", NetManager.TaskDataReq.OnResponseActivityData);

            RegisterNetEvent("connector.taskHandler.getActTaskReward", NetManager.TaskDataReq.OnResponseActivityComplete);

            RegisterNetEvent("connector.equipmentHandler.get", EquipmentDataReq.OnResponeGetEquipmentData);

            RegisterNetEvent("connector.equipmentHandler.sell", EquipmentDataReq.OnResponeSellEquipment);

            RegisterNetEvent("connector.equipmentHandler.putOn", EquipmentDataReq.OnResponePutOnEquipment);

            RegisterNetEvent("connector.equipmentHandler.putOff", EquipmentDataReq.OnResponePutOffEquipment);

            RegisterNetEvent("connector.equipmentHandler.upgrade", EquipmentDataReq.OnResponeUpgradeEquipment);

            RegisterNetEvent("connector.equipmentHandler.transfer", EquipmentDataReq.OnResponeTransferEquipment);

            RegisterNetEvent("connector.battleHandler.getGoldCopiesData", NetManager.BattleDataReq.OnResponeGoldCopiesData);

            #region 竞技场

            // These keys are not in the connector route form, but Update matches them the same
            // way, by exact event name.
            RegisterNetEvent("onTrackPVPEntry", NetManager.TrackPVPDataReq.OnNotifyTrackPVPEntry);

            RegisterNetEvent("onTrackPVPBattleData", NetManager.TrackPVPDataReq.OnNotiftTrackPVPBattleData);

            RegisterNetEvent("onTrackPVPMatchFail", NetManager.TrackPVPDataReq.OnNotifyTrackPVPMatchFail);

            #endregion

            #region 精英（卡牌）副本

            RegisterNetEvent("onOpenLimitTimeShop", NetManager.CardShopDataReq.OnNotifyCardShop);

            #endregion

            #region 

            //请求活动时间数据
            RegisterNetEvent(NetManager.CGNetConst.ROUTE_ACTIVITY_GETDATA, NetManager.ActivityDataReq.OnResponseGetActivityData);

            #endregion

            #region 精英boss

            RegisterNetEvent("connector.battleHandler.buyEntrySpecialCopies", NetManager.CommonDataReq.OnResponeBuySpecialTimes);

            #endregion
        }

        #region Panel
        public void OnInit()
        {
            // Starts the Lua side of this manager by calling its Start function.
            CallMethod("Start");
        }

        public void Unload()
        {
            CallMethod("Unload");
        }

        /// <summary>
        /// 执行Lua方法
        /// </summary>
        public object[] CallMethod(string func, params object[] args)
        {
            // Every Lua call from this class targets the module name "Network", and the result is
            // whatever Util.CallMethod returns.
            return Util.CallMethod("Network", func, args);
        }

        #endregion

        /// <summary>
        /// 添加一个事件
        /// </summary>
        public static void AddEvent(string _event, object data, string dataMsg)
        {
            // Only enqueues the event. The handler lookup and the facade dispatch happen in this
            // component's next Update, on Unity's frame loop, not on the caller's path.
            sEvents.Enqueue(new NetEventBase(_event,data,dataMsg));
        }

        public static void AddCustomEvent(string _event, int code)
        {
            // Stores the code under the key "StateCode". For example, AddCustomEvent(name, 0)
            // queues an event whose "StateCode" reads 0 when Update dispatches it.
            EventCustom eventCustom = new EventCustom(_event);
            eventCustom.SetInt("StateCode", code);
            sEventCustoms.Enqueue(eventCustom);
        }

        /// <summary>
        /// 交给Command，这里不想关心发给谁。
        /// </summary>
        void Update()
        {
            if (sEvents.Count > 0)
            {
                // Drains the whole queue in one frame. An event queued by a handler during the
                // loop is handled in the same frame, because the loop checks Count again before
                // each dequeue.
                while (sEvents.Count > 0)
                {
                    NetEventBase _event = sEvents.Dequeue();

                    // An unregistered name is not an error: the event skips the direct handler and
                    // still goes to the facade.
                    if (_ResponseDic.ContainsKey(_event.eventName))
                    {
                        _ResponseDic[_event.eventName](_event);
                    }

                    // Every event reaches the facade command after its direct handler, whether or
                    // not a handler was registered.
                    facade.SendMessageCommand("NetDispatchMessage", _event);
                }
            }
            if (sEventCustoms.Count > 0)
            {
                // Custom events are dispatched only after all network events queued for this
                // frame.
                while (sEventCustoms.Count > 0)
                {
                    EventDispatcher.GetInstance().DispatchEvent(sEventCustoms.Dequeue());
                }
            }
        }

        /// <summary>
        /// 发送连接请求
        /// </summary>
        public void SendConnect(string host,int port)
        {
            // Goes through the lazy property, so the socket is created here if Awake has not run
            // yet.
            SocketClient.ConnectGateServer(host,port);
        }

        /// <summary>
        /// 发送重连消息
        /// </summary>
        public void SendReconnect()
        {
            SocketClient.ReconnectGameServer();
        }

        public void SendEvent(EventCustom ev)
        {
            // Dispatches at once, unlike AddCustomEvent, which waits for the next Update.
            EventDispatcher.GetInstance().DispatchEvent(ev);
        }

        public void SendMessage(string route, JsonObject msg)  //C# 调用
        {
            // The JsonObject is turned into text with ToString and then takes the same string path
            // as the Lua overload.
            SocketClient.SendMessage(route, msg.ToString());
        }

        public void SendMessage(string route, string msg)  //Lua调用
        {
            SocketClient.SendMessage(route, msg);
        }

        public void SendNotify(string route, JsonObject msg)  //C# 调用
        {
            Debug.Log("SendNotify:" + msg.ToString());
            // The notify path gives the socket a JsonObject, so both SendNotify overloads end up
            // passing an object rather than text.
            SocketClient.SendNotify(route, msg);
        }

        public void SendNotify(string route, string msg)  //Lua调用
        {
            // Lua passes JSON text, which is parsed back into an object. The cast needs the text
            // to be a JSON object, not an array or a bare value.
            SocketClient.SendNotify(route, (JsonObject)SimpleJson.SimpleJson.DeserializeObject(msg));
        }

        public void SendBufferMessage()
        {
            SocketClient.SendBufferMessage();
        }

        void OnDestroy() {
			// Tells the socket that Init created to tear down when this component is destroyed.
			SocketClient.OnRemove();
            Debug.Log("~NetworkManager was destroy");
        }
    }
}
