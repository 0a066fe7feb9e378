/*
 * Connects a Unity view to the Lua module named after its GameObject. Unity lifecycle and click
 * callbacks go to Lua through CallMethod. Lua registers message handlers, socket handlers, click
 * listeners and timers here. OnMessage sends NetDispatchMessage bodies to socket handlers and
 * every other body to message handlers, chosen by event name. A static table lists the prefab
 * names that GetGameObject and GetSharedGameObject may load. OnInit must set the module name
 * before module prefabs are loaded, and OnDestroy releases the bundle, clicks, timers and handlers
 * together.
 */
using LuaFramework.Manager;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework
{
    public class LuaBehaviour : View
    {
        /// <summary>
        /// Maps a prefab name to a panel or group name. Both prefab loaders only check whether a
        /// key is present.
        /// </summary>
        public static Dictionary<string, string> dic;
        /// <summary>
        /// The message names this view subscribes to in Awake and unsubscribes from in
        /// ClearMessage. A new list is built on each read, so both calls see the same two names.
        /// </summary>
        private List<string> MessageList
        {
            get
            {
                List<string> messages = new List<string>();
                messages.Add("DispatchMessage");
                messages.Add("NetDispatchMessage");
                return messages;
            }
        }

        /// <summary>
        /// Shared by every LuaBehaviour. While it is false, CallMethod returns null without
        /// reaching Lua, and Start does not publish transform or gameObject. No member of this
        /// class sets it to true.
        /// </summary>
        protected static bool initialize = false;
        /// <summary>
        /// Set by OnInit. GetGameObject passes it to Util.LoadModulePrefab as the module to load
        /// from.
        /// </summary>
        private string moduleName;
        private string data;
        /// <summary>
        /// Set only by the bundle overload of OnInit. When present, OnDestroy unloads the bundle
        /// registered under this object's name.
        /// </summary>
        private AssetBundle bundle;

        /// <summary>
        /// Lua functions passed to AddClick, kept so that ClearClick can dispose them.
        /// </summary>
        private List<LuaFunction> buttons = new List<LuaFunction>();
        /// <summary>
        /// Timers created by AddTimer, kept so that ClearTimers can remove them from TimerManger.
        /// </summary>
        private List<TimerInfo> timers = new List<TimerInfo>();
        /// <summary>
        /// One Lua handler per custom event name, called by OnMessage for every message except
        /// NetDispatchMessage.
        /// </summary>
        private Dictionary<string, LuaFunction> _OnMessageDic = new Dictionary<string, LuaFunction>();
        /// <summary>
        /// One Lua handler per network event name, called by OnMessage for NetDispatchMessage
        /// bodies.
        /// </summary>
        private Dictionary<string, LuaFunction> _OnSocketDic = new Dictionary<string, LuaFunction>();

        /// <summary>
        /// Builds the prefab table once for the type. Dictionary.Add throws on a repeated key, so a
        /// duplicate name here would make the type fail to initialize.
        /// </summary>
        static LuaBehaviour()
        {
            Dictionary<string, string> pdic = new Dictionary<string, string>();
            pdic.Add("ChatEmoji", "ChatPanel");
            pdic.Add("ChatRender", "ChatPanel");
            pdic.Add("ServerInfo", "LoginPanel");
            pdic.Add("DropPrefab", "GuideMessagePanel");
            pdic.Add("ClickPrefab", "GuideMessagePanel");
            pdic.Add("GuideFightPart", "GuideManagerPanel");
            pdic.Add("DrawPrefab", "GuideManagerPanel");
            pdic.Add("Effect", "FightPanel");
            pdic.Add("TrackBattle", "FightPanel");
            pdic.Add("LanguageNode", "LobbyPanel");
            pdic.Add("CompoundEvolveEffect", "SoldierEvolvePanel");
            pdic.Add("CompoundEvolveResult", "SoldierEvolvePanel");
            pdic.Add("UpgradeStarPrefab", "SoldierEvolvePanel");
            pdic.Add("NodeDiamond", "TaskPanel");
            pdic.Add("NodeExp", "TaskPanel");
            pdic.Add("NodeFriendShip", "TaskPanel");
            pdic.Add("NodeGold", "TaskPanel");
            pdic.Add("NodeItem", "TaskPanel");
            pdic.Add("NodePower", "TaskPanel");
            pdic.Add("NodeSkill1", "TaskPanel");
            pdic.Add("NodeSkill2", "TaskPanel");
            pdic.Add("NodeSkill3", "TaskPanel");
            pdic.Add("NodeSkill4", "TaskPanel");
            pdic.Add("NodeSolider", "TaskPanel");
            pdic.Add("NodeSpPower", "TaskPanel");
            pdic.Add("UpgradeComplete", "UpgradePanel");
            pdic.Add("UpgradeOptionTip", "UpgradePanel");
            pdic.Add("SingleTrea1", "TreasurePanel");
            pdic.Add("SellTipView", "TeamPanel");
            pdic.Add("SoldierSellIcon", "TeamPanel");
            pdic.Add("CopiesInfo", "AdvancedMaterialPanel");
            pdic.Add("MaterialData", "AdvancedMaterialPanel");
            pdic.Add("SoldierInfo", "AdvancedMaterialPanel");
            pdic.Add("CompoundEffect", "SoldierCompoundPanel");
            pdic.Add("CompoundResult", "SoldierCompoundPanel");
            pdic.Add("Roulette_Equip", "RoulettePanel");
            pdic.Add("Roulette_Item", "RoulettePanel");
            pdic.Add("Roulette_Material", "RoulettePanel");
            pdic.Add("Roulette_Skill", "RoulettePanel");
            pdic.Add("Roulette_Soldier", "RoulettePanel");
            pdic.Add("Mail_Equip", "MailPanel");
            pdic.Add("Mail_Item", "MailPanel");
            pdic.Add("Mail_Material", "MailPanel");
            pdic.Add("Mail_Skill", "MailPanel");
            pdic.Add("Mail_Soldier", "MailPanel");
            pdic.Add("Mail_Exp", "MailPanel");
            pdic.Add("Mail_Honor", "MailPanel");
            pdic.Add("Mail_Treasure", "MailPanel");
            pdic.Add("BuyLotteryTipView", "LotteryPanel");
            pdic.Add("ResultItem_Soldier", "LotteryResultPanel");
            pdic.Add("ResultItem_Equip", "LotteryResultPanel");
            pdic.Add("DupNowTag", "InstancePanel");
            pdic.Add("FriendStageHead", "InstancePanel");
            pdic.Add("FriendStageHeadInfo", "InstancePanel");
            pdic.Add("ApplyInfo", "FriendPanel");
            pdic.Add("FriendInfo", "FriendPanel");
            pdic.Add("FriendNew", "FriendPanel");
            pdic.Add("LastGrid", "FriendPanel");
            pdic.Add("EndLessRanking", "EndLessPanel");
            pdic.Add("Power_Item", "PowerShopPanel");
            pdic.Add("Gold_Item", "GoldShopPanel");
            pdic.Add("Diamond_Item", "DiamondShopPanel");
            pdic.Add("BossHarmInfo", "BossPanel");
            pdic.Add("BossRewardInfo", "BossPanel");
            pdic.Add("BossSkillInfo", "BossPanel");
            pdic.Add("LotteryItem_3", "BattleSettlePanel");
            pdic.Add("LotteryItem_5", "BattleSettlePanel");
            pdic.Add("LotteryItem_6", "BattleSettlePanel");
            pdic.Add("LotteryItem_7", "BattleSettlePanel");
            pdic.Add("LotteryItem_13", "BattleSettlePanel");
            pdic.Add("OtherSettle", "BattleSettlePanel");
            pdic.Add("WinSettle", "BattleSettlePanel");
            pdic.Add("LoseSettle", "BattleSettlePanel");
            pdic.Add("PlayerLevelUpNotice", "BattleSettlePanel");
            pdic.Add("RewardTreasureView", "BattleSettlePanel");
            pdic.Add("SettleSoldier", "BattleSettlePanel");
            pdic.Add("Fight_background_03", "BattleSettlePanel");
            pdic.Add("Fight_background_04", "BattleSettlePanel");
            pdic.Add("FriendSelectBox", "BattlePreparePanel");
            pdic.Add("MercenarySelectBox", "BattlePreparePanel");
            pdic.Add("StartBattleEffect", "BattlePreparePanel");
            pdic.Add("SupportTipBox", "BattlePreparePanel");
            pdic.Add("Arena_Equip", "ArenaShopPanel");
            pdic.Add("Arena_Item", "ArenaShopPanel");
            pdic.Add("Arena_Material", "ArenaShopPanel");
            pdic.Add("Arena_Skill", "ArenaShopPanel");
            pdic.Add("Arena_Soldier", "ArenaShopPanel");
            pdic.Add("Tribe_Equip", "TribeShopPanel");
            pdic.Add("Tribe_Item", "TribeShopPanel");
            pdic.Add("Tribe_Material", "TribeShopPanel");
            pdic.Add("Tribe_Skill", "TribeShopPanel");
            pdic.Add("Tribe_Soldier", "TribeShopPanel");
            pdic.Add("ArenaBattleInfo", "ArenaPanel");
            pdic.Add("ArenaPlayerInfo", "ArenaPanel");
            pdic.Add("ArenaReward", "ArenaPanel");
            pdic.Add("EarthRanking", "ArenaPanel");
            pdic.Add("FriendRanking", "ArenaPanel");
            pdic.Add("Reward_Diamond", "ActivityPanel");
            pdic.Add("Reward_Equip", "ActivityPanel");
            pdic.Add("Reward_Exp", "ActivityPanel");
            pdic.Add("Reward_FriendShip", "ActivityPanel");
            pdic.Add("Reward_Gold", "ActivityPanel");
            pdic.Add("Reward_Item", "ActivityPanel");
            pdic.Add("Reward_Power", "ActivityPanel");
            pdic.Add("Reward_Skill", "ActivityPanel");
            pdic.Add("Reward_Solider", "ActivityPanel");
            pdic.Add("Reward_SpPower", "ActivityPanel");
            pdic.Add("LevelReward", "ActivitySetPanel");
            pdic.Add("FamilyPrefab", "TeamSoldierInfoPanel");
            pdic.Add("EvolvePrefab", "TeamSoldierInfoPanel");
            pdic.Add("Evolve_Material", "TeamSoldierInfoPanel");
            pdic.Add("EquipmentItem", "EquipmentListPanel");
            pdic.Add("CardShop_Item", "CardShopPanel");
            pdic.Add("CardShop_Material", "CardShopPanel");
            pdic.Add("CardShop_Skill", "CardShopPanel");
            pdic.Add("CardShop_Soldier", "CardShopPanel");
            pdic.Add("CardShop_Equip", "CardShopPanel");
            pdic.Add("TribeRecomRender", "TribeRecomPanel");
            pdic.Add("TribeInfoMemberRender", "TribeInfoPanel");
            pdic.Add("TribeApplicationRender", "TribeApplicationPanel");
            pdic.Add("TribeManagerRender", "TribeManagerPanel");
            pdic.Add("TribeNationalityRender", "TribeNationalityPanel");
            pdic.Add("TribeLogDateRender", "TribeLogPanel");
            pdic.Add("TribeLogDungeonsRender", "TribeLogPanel");
            pdic.Add("TribeLogMessageRender", "TribeLogPanel");
            pdic.Add("TribeListRender", "TribeListPanel");
            pdic.Add("TribeOtherInfoMemberRender", "TribeOtherInfoPanel");
            pdic.Add("FamilyDesc", "sharedprefab");
            pdic.Add("FriendHelp", "sharedprefab");
            pdic.Add("CostTipView", "sharedprefab");
            pdic.Add("InfoImageBox", "sharedprefab");
            pdic.Add("Information", "sharedprefab");
            pdic.Add("InputField", "sharedprefab");
            pdic.Add("InputFieldPlayer", "sharedprefab");
            pdic.Add("SoldierCard", "sharedprefab");
            pdic.Add("StarLevel", "sharedprefab");
            pdic.Add("StarLevelold", "sharedprefab");
            pdic.Add("UIMessageBox", "sharedprefab");
            pdic.Add("UITipBar", "sharedprefab");
            dic = pdic;
        }

        /// <summary>
        /// Registration happens before Lua's Awake runs, so messages dispatched from that point on
        /// reach OnMessage.
        /// </summary>
        protected void Awake()
        {
            RegisterMessage(this, MessageList);
            CallMethod("Awake", gameObject);
        }

        protected void Start()
        {
            // Publishes the transform and gameObject into Lua under this object's name before
            // Lua's Start runs. For example, an object named LoginPanel gets LoginPanel.transform
            // and LoginPanel.gameObject.
            if (LuaManager != null && initialize == true)
            {
                LuaState lua = LuaManager.lua;
                lua[name + ".transform"] = transform;
                lua[name + ".gameObject"] = gameObject;
            }
            CallMethod("Start");
        }

        protected void OnClick()
        {
            CallMethod("OnClick");
        }

        /// <summary>
        /// Calls the same Lua OnClick function, but passes the clicked object as the argument.
        /// </summary>
        protected void OnClickEvent(GameObject go)
        {
            CallMethod("OnClick", go);
        }

        /// <summary>
        /// This overload leaves bundle untouched, so OnDestroy unloads a bundle only if an earlier
        /// bundle overload call stored one.
        /// </summary>
        public void OnInit(string moduleName, string text = null)
        {
            this.moduleName = moduleName;
            this.data = text;
        }

        public void OnInit(string moduleName, AssetBundle bundle, string text = null)
        {
            this.moduleName = moduleName;
            this.data = text;
            this.bundle = bundle;
        }

        /// <summary>
        /// Loads from this view's module only when the name is a key in the static table. A name
        /// that is not listed logs an error and returns null. For example, "ChatEmoji" is listed,
        /// so it loads from moduleName.
        /// </summary>
        public GameObject GetGameObject(string name)
        {
            if (dic.ContainsKey(name))
            {
                return Util.LoadModulePrefab(moduleName, name);
            }
            Debug.LogErrorFormat("GetGameObject name{0} not found", name);

            return null;
        }

        /// <summary>
        /// Checks against the same table, but always loads from the "Shared" module instead of
        /// moduleName.
        /// </summary>
        public GameObject GetSharedGameObject(string name)
        {
            if (dic.ContainsKey(name))
            {
                return Util.LoadModulePrefab("Shared", name);
            }
            Debug.LogErrorFormat("GetSharedGameObject name{0} not found", name);

            return null;
        }

        /// <summary>
        /// A null object is ignored. Assigning onClick replaces any earlier handler on that object,
        /// but every function passed in is still added to buttons so that ClearClick disposes it.
        /// </summary>
        public void AddClick(GameObject go, LuaFunction luafunc)
        {
            if (go == null)
            {
                return;
            }
            UIEventListener.Get(go).onClick = (o) =>
             {
                 luafunc.Call(go);
             };

            buttons.Add(luafunc);
        }

        /// <summary>
        /// Disposes each stored function and sets its slot to null. The list keeps its length, so
        /// later AddClick calls append after the null slots.
        /// </summary>
        public void ClearClick()
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i] != null)
                {
                    buttons[i].Dispose();
                    buttons[i] = null;
                }
            }
        }

        public void AddMessage(string message, LuaFunction luaFunc)
        {
            // There is one handler per message name. Adding the same name again releases and
            // replaces the stored function.
            if (_OnMessageDic.ContainsKey(message))
            {
                _OnMessageDic[message].Dispose();
                _OnMessageDic[message] = luaFunc;
                return;
            }

            _OnMessageDic.Add(message, luaFunc);
        }

        /// <summary>
        /// Disposes and removes the handler for a name. A name that is not registered is ignored.
        /// </summary>
        public void RemoveMessage(string message)
        {
            if (_OnMessageDic.ContainsKey(message))
            {
                _OnMessageDic[message].Dispose();
                _OnMessageDic.Remove(message);
            }
        }

        /// <summary>
        /// Works like AddMessage: registering the same event name again disposes the old function
        /// and keeps only the new one.
        /// </summary>
        public void AddOnSocket(string message, LuaFunction luaFunc)
        {
            if (_OnSocketDic.ContainsKey(message))
            {
                _OnSocketDic[message].Dispose();
                _OnSocketDic[message] = luaFunc;
                return;
            }

            _OnSocketDic.Add(message, luaFunc);
        }

        public void RemoveOnSocket(string message)
        {
            if (_OnSocketDic.ContainsKey(message))
            {
                _OnSocketDic[message].Dispose();
                _OnSocketDic.Remove(message);
            }
        }

        /// <summary>
        /// A NetDispatchMessage body is read as NetEventBase, and its handler receives eventName
        /// and eventData. Any other body is read as EventCustom, and its handler receives the event
        /// name and the whole event. A null body, or an event name with no handler, does nothing.
        /// </summary>
        public override void OnMessage(IMessage message)
        {
            object data = message.Body;
            if (data == null)
            {
                return;
            }
            if (message.Name == "NetDispatchMessage")
            {
                NetEventBase netData = (NetEventBase)data;
                if (netData == null)
                {
                    return;
                }
                if (_OnSocketDic.ContainsKey(netData.eventName))
                {
                    _OnSocketDic[netData.eventName].Call(netData.eventName, netData.eventData);
                }
            }
            else
            {
                EventCustom customData = (EventCustom)data;
                if (customData == null)
                {
                    return;
                }
                if (_OnMessageDic.ContainsKey(customData.GetEventName()))
                {
                    _OnMessageDic[customData.GetEventName()].Call(customData.GetEventName(), customData);
                }
            }
        }

        /// <summary>
        /// Unsubscribes from the MessageList names and disposes every handler. Both dictionaries
        /// still hold the disposed functions afterwards.
        /// </summary>
        public void ClearMessage()
        {
            RemoveMessage(this, MessageList);
            foreach (var item in _OnMessageDic)
            {
                if(item.Value != null)
                {
                    item.Value.Dispose();
                }
            }
            foreach (var item in _OnSocketDic)
            {
                if(item.Value != null)
                {
                    item.Value.Dispose();
                }
            }
        }

        /// <summary>
        /// Registers a timer tagged with this object's name that calls luaFunc at the given
        /// interval and loop count. If TimerInfo.Create returns null, nothing is registered or
        /// tracked.
        /// </summary>
        public void AddTimer(float interval, int loop, LuaFunction luaFunc)
        {
            TimerInfo thisTimer = TimerInfo.Create(name, interval, luaFunc, loop);

            if (thisTimer != null)
            {
                TimerManger.AddTimerEvent(thisTimer);
                timers.Add(thisTimer);
            }
        }

        /// <summary>
        /// Same as the other overload, with the loop count fixed at -1.
        /// </summary>
        public void AddTimer(float interval, LuaFunction luaFunc)
        {
            TimerInfo thisTimer = TimerInfo.Create(name, interval, luaFunc, -1);

            if (thisTimer != null)
            {
                TimerManger.AddTimerEvent(thisTimer);
                timers.Add(thisTimer);
            }
        }

        /// <summary>
        /// Removes each tracked timer from TimerManger. The timers list itself keeps its entries.
        /// </summary>
        public void ClearTimers()
        {
            for (int i = 0; i < timers.Count; i++)
            {
                TimerManger.RemoveTimerEvent(timers[i]);
            }
        }

        /// <summary>
        /// Every call into Lua goes through here. It returns null while initialize is false;
        /// otherwise it calls func on the Lua module named after this GameObject.
        /// </summary>
        protected object[] CallMethod(string func, params object[] args)
        {
            if (initialize == false)
            {
                return null;
            }

            return Util.CallMethod(name, func, args);
        }

        public string GetLang(string key)
        {
            return Localization.Get(key);
        }

        /// <summary>
        /// Looks up the key and fills in the parameters through Localization.Format.
        /// </summary>
        public string GetLang(string key, params object[] parameters)
        {
            return Localization.Format(key, parameters);
        }

        /// <summary>
        /// The bundle check uses Unity's object-to-bool conversion, which is false for both null
        /// and destroyed bundles. Teardown then disposes clicks, removes timers, unsubscribes and
        /// disposes handlers, drops LuaManager and calls Util.ClearMemory.
        /// </summary>
        protected void OnDestroy()
        {
            if (bundle)
            {
                ResManager.UnLoadBundle(name);
                bundle = null;
            }

            ClearClick();
            ClearTimers();
            ClearMessage();
            LuaManager = null;
            Util.ClearMemory();
        }
    }
}
