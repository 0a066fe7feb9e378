using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LuaFramework;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The game's scene and prefab wiring, which Unity keeps in its scene and prefab assets: the boot
    /// scene's objects, and the game MonoBehaviours that the root of each prefab carries. Panels are
    /// loaded as "module/name" (e.g. Lobby/LobbyPanel); the rest of each prefab is a placeholder.
    /// </summary>
    public static class Scenes
    {
        static readonly object[] Panels =
        {
            "Login", typeof(LoginController),
            "Loading", typeof(DataLoadController),
            "Story", new[] { typeof(LoginAniStart), typeof(LoginAniPlay) },
            "Lobby", new[] { typeof(LobbyController), typeof(FeaturesPromptController) },
            "SoldierCompound", typeof(SoldierCompoundController),
            "SoldierEvolve", typeof(SoldierEvolveController),
            "Collection", typeof(TabController),
            "Friend", typeof(FriendController),
            "FriendFight", typeof(FriendLobbyController),
            "Lottery", typeof(LotteryController),
            "LotteryResult", typeof(LotteryResultController),
            "Instance", typeof(InstanceScene),
            "SpecialLevel", typeof(InstanceScene),
            "InstanceChange", typeof(InstanceChangeController),
            "InstancePVP", typeof(InstancePVP),
            "Arena", new[] { typeof(ArenaController), typeof(ArenaPlayerCurrency) },
            "EndLess", typeof(EndLessController),
            "BossFight", typeof(BossFightController),
            "BattlePrepare", typeof(BattlePrepareController),
            "Fight", new[] { typeof(Fight.BattleUIController), typeof(TowerManager), typeof(RageBattleState) },
            "BattleSettle", typeof(BattleSettleController),
        };

        /// <summary>Prefabs the game loads by name, with the component its code reaches on them.</summary>
        static readonly object[] Prefabs =
        {
            "UIMessageBox", typeof(UIMessageBox),
            "InfoBox", typeof(UIMessageBox),
            "Information", typeof(UIMessageBox),
            "InputField", typeof(UIMessageBox),
            "InputFieldPlayer", typeof(UIMessageBox),
            "GuideInputFieldPlayer", typeof(UIMessageBox),
            "ServerInfo", typeof(ServerDataNode),
            "SoldierCard", typeof(SoldierCard),
            "SoldierStarHelp", typeof(SoldierStarHelp),
            "SoldierLvHelp", typeof(SoldierLvHelp),
            "PlayerLevelUpNotice", typeof(PlayerLevelUpNotice),
            "RewardTreasureView", typeof(RewardTreasureView),
            "StartBattleEffect", typeof(StartBattleEffect),
            "SettleSoldier", typeof(SettleSoldier),
            "WinSettle", typeof(WinSettleController),
            "LoseSettle", typeof(LoseSettleController),
            "DupNowTag", typeof(DupNowTag),
            "LevelUnlockAnim", typeof(LevelUnlockAnim),
            "FriendStageHead", typeof(FriendHeadDeal),
            "FriendStageHeadInfo", typeof(FriendHeadStageInfo),
            "FriendHelpPanel", typeof(FriendHelpOpenAction),
            "CopiesInfo", typeof(CopiesInfo),
            "SellTipView", typeof(SoldierSellTip),
            "TeamSoldierInfoPanel", typeof(SoldierInfoView),
            "StarLevel", typeof(StarLevelController),
            "EarthRanking", typeof(ArenaEveryInfo),
            "FriendRanking", typeof(ArenaEveryInfo),
            "EndLessRanking", typeof(ArenaEveryInfo),
            "ArenaBattleInfo", typeof(ArenaRecordInfo),
            "ArenaReward", typeof(ArenaRewardInfo),
            "BossSkillInfo", typeof(UIMessageBox),
            "BossHarmInfo", typeof(UIMessageBox),
            "BossRewardInfo", typeof(UIMessageBox),
            "FriendNew", typeof(FriendEveryInfo),
            "ApplyInfo", typeof(FriendEveryInfo),
            "FriendSelectBox", typeof(FriendSupportBox),
            "LotteryItem_3", typeof(LotteryItem),
            "LotteryItem_5", typeof(LotteryItem),
            "LotteryItem_6", typeof(LotteryItem),
            "LotteryItem_7", typeof(LotteryItem),
            "LotteryItem_13", typeof(LotteryItem),
            "LastGrid", typeof(FriendEveryInfo),
            "Element/Soldier_5001/Soldier_5001", typeof(ChangeLayer),
            "Element/Soldier_5002/Soldier_5002", typeof(ChangeLayer),
            "Task/TaskPanel", typeof(TaskPanelController),
            "Activity/ActivityPanel", typeof(TaskActivityController),
            "Activity/ActivityRegisterPanel", typeof(Login7Reword),
            "Activity/ActivityChargePanel", typeof(RechargeSelfController),
            "Activity/ActivitySetPanel", typeof(ActivitySetController),
            "Activity/LevelReward", typeof(LevelReward),
            "Lottery/BuyLotteryTipView", typeof(BuyLotteryConfirmTip),
            "CardShop/CardShopPanel", typeof(CardShopController),
            "CardShop/CardShopResultPanel", typeof(CardShopResultController),
            "Activity/Reward_Power", typeof(UILabel),
            "Activity/Reward_SpPower", typeof(UILabel),
            "Activity/Reward_Diamond", typeof(UILabel),
            "Activity/Reward_Gold", typeof(UILabel),
            "Activity/Reward_FriendShip", typeof(UILabel),
            "Activity/Reward_Skill", typeof(UILabel),
            "Activity/Reward_Item", typeof(UILabel),
            "Activity/Reward_Exp", typeof(UILabel),
        };

        /// <summary>The level nodes of each chapter map (Element/Map_N), by copy id.</summary>
        static readonly int[][] ChapterLevels =
        {
            new[] { 1, 2, 3, 4, 5 },
            new[] { 6, 7, 8, 9, 10 },
        };

        /// <summary>
        /// Buttons below a prefab's root, as its asset wires them (NGUI UIButtonMessage): the
        /// prefab, the button, and the method that a tap calls on the nearest object above that has it.
        /// </summary>
        static readonly string[] Buttons =
        {
            "BattlePrepare/BattlePreparePanel", "battleItemsSelect/NextButton", "OnNextButtonClick",
            "BattlePrepare/BattlePreparePanel", "battleItemsSelect/ReturnButton", "OnReturnButtonClick",
            "BattlePrepare/BattlePreparePanel", "supportSelect/StartButton", "OnStartButtonClick",
            "BattlePrepare/BattlePreparePanel", "supportSelect/ReturnButton", "OnReturnButtonClick",
            "BattlePrepare/BattlePreparePanel", "supportSelect/SwitchButton", "OnSupportSwitchClick",
            "Login/LoginPanel", "m_SelectServerBtn", "OnSelectServerClick",
            "Lobby/LobbyPanel", "mBtnFriend", "OnFriendButtonClick",
            "Lobby/LobbyPanel", "mBtnCollection", "OnCollectButtonClick",
            "Lobby/LobbyPanel", "mBtnTask", "OnTaskButtonClick",
            "Lobby/LobbyPanel", "mBtnLottery", "OnLotteryButtonClick",
            "Lobby/LobbyPanel", "mBtnRoulette", "OnRouletteButtonClick",
            "Lobby/LobbyPanel", "mailBoxAnim", "OnMailBoxClick",
            "Lobby/LobbyPanel", "m_Activity", "OpenActivityPanel",
            "Lobby/LobbyPanel", "m_CardShop", "OnClickCardShop",
            "Lobby/LobbyPanel", "FundButton", "OnFundButtonClick",
            "Lobby/LobbyPanel", "ActivitySetButton", "OnClickActivitySet",
            "Lobby/LobbyPanel", "OptionButton", "ClickOptionBut",
            "Instance/InstancePanel", "m_SpecialBut", "OnSpecialLevelButton",
            "Instance/InstancePanel", "m_chapteRewardBut", "OnClickChapterReward",
            "Instance/InstancePanel", "m_closeBut", "OnClickCloseBut",
            "Instance/FriendStageHead", "m_statgeHead", "ClickHeadBut",
            "Instance/FriendStageHeadInfo", "m_head", "OnClickFriendInfo",
            "Instance/FriendStageHeadInfo", "HelpButton", "OnClickFriendHelp",
            "Shared/FriendHelpPanel", "ConfirmButton", "OnConfirmButtonClick",
            "Shared/UIMessageBox", "ConfirmButton", "OnConfirmButtonClick",
            "Shared/TeamSoldierInfoPanel", "sellButton", "OnSellButtonClick",
            "SoldierCompound/SellTipView", "ConfirmButton", "OnConfirmButtonClick",
            "InstancePVP/InstancePVPPanel", "mBtnPVP", "OnArenaButton",
            "InstancePVP/InstancePVPPanel", "mBtnEndless", "OnEndlessModeButton",
            "InstancePVP/InstancePVPPanel", "mBtnBoss", "OnBossButton",
            "InstancePVP/InstancePVPPanel", "TrackPVPButton", "OnTrackPVPAniButton",
            "Arena/ArenaPanel", "RecordButton", "OnClickRecordButton",
            "Arena/ArenaPanel", "RewardButton", "OnClickRewardButton",
            "Arena/ArenaPanel", "ShopButton", "OnClickShopButton",
            "Arena/ArenaPanel", "battleRecord/CloseButton", "OnClickCloseRecord",
            "Arena/ArenaPanel", "battleReward/CloseButton", "OnClickCloseReward",
            "Arena/EarthRanking", "m_headIcon", "OnClickHeadIcon",
            "EndLess/EndLessPanel", "FightButton", "OnClickFightAction",
            "EndLess/EndLessPanel", "ReturnButton", "onReturnButtonClick",
            "BossFight/BossFightPanel", "ReturnButton", "onReturnButtonClick",
            "BossFight/BossFightPanel", "FightButton", "OnClickFightAction",
            "BossFight/BossFightPanel", "RankButton", "OnClickBossRank",
            "BossFight/BossFightPanel", "RewardButton", "OnClickRewardRank",
            "BossFight/BossFightPanel", "SkillButton", "OnClickBossKillInfo",
            "Friend/FriendPanel", "ApplyButton", "ClickClickFriendApply",
            "Friend/FriendPanel", "ClickFriendPanel/CloseButton", "ClickCancelFriendApply",
            "Friend/FriendNew", "SelectHelp", "ClickHelpFriend",
            "Friend/FriendNew", "HeadIdValue", "ClickGetFriendInfo",
            "Friend/ApplyInfo", "AcceptBut", "OnClickOnConfirm",
            "Friend/ApplyInfo", "CancleBut", "OnClickCancle",
            "Friend/LastGrid", "SearchButton", "ClickLastGridOne",
            "FriendFight/FriendFightPanel", "m_fightBut", "ClickFightFriendBut",
            "FriendFight/FriendFightPanel", "m_helpBut", "ClickFriendHelpBut",
            "FriendFight/FriendFightPanel", "CollectButton", "ClickCollectBut",
            "FriendFight/FriendFightPanel", "TreasureButton", "ClickTreasureBut",
            "FriendFight/FriendFightPanel", "ReturnButton", "ClickReturnBackBut",
            "Collection/CollectionPanel", "ReturnButton", "onReturnButtonClick",
            "Boot/LoadingDataTip", "mMessageBox/ConnectButton", "OnConnectServer",
            "Boot/LoadingDataTip", "mMessageBox/LoginButton", "OnLoginGameServer",
        };

        /// <summary>
        /// Popups below a prefab's root, saved hidden until the screen shows them, with the game
        /// MonoBehaviour each carries (or none).
        /// </summary>
        static readonly object[] Popups =
        {
            "Login/LoginPanel", "m_SelectServer", typeof(SelectServerController),
            "Lobby/LobbyPanel", "OptionPanel", null,
            "Instance/InstancePanel", "FriendStagePanel", null,
            "Instance/InstancePanel", "m_uiChapterRewardPanel", null,
            "SoldierEvolve/SoldierEvolvePanel", "Stuff1/Normal", typeof(StuffController),
            "SoldierEvolve/SoldierEvolvePanel", "Stuff2/Normal", typeof(StuffController),
            "SoldierEvolve/SoldierEvolvePanel", "Stuff3/Normal", typeof(StuffController),
            "SoldierEvolve/SoldierEvolvePanel", "Stuff4/Normal", typeof(StuffController),
            "SoldierEvolve/SoldierEvolvePanel", "Stuff5/Normal", typeof(StuffController),
            "Lobby/LobbyPanel", "m_ReCharge", typeof(RechargeShowController),
            "Activity/LevelReward", "m_GettedStamp", null,
            "Arena/ArenaPanel", "battleRecord", null,
            "Arena/ArenaPanel", "battleReward", null,
            "Arena/ArenaPanel", "m_Openobj", null,
            "EndLess/EndLessPanel", "IntroducePanel", null,
            "BossFight/BossFightPanel", "m_rankRewardPanel", null,
            "BossFight/BossFightPanel", "m_rankBossPanel", null,
            "BossFight/BossFightPanel", "m_bossrank/m_WrapContent/Rank0", typeof(ArenaEveryInfo),
            "BossFight/BossFightPanel", "m_bossrank/m_WrapContent/Rank1", typeof(ArenaEveryInfo),
            "Friend/FriendPanel", "ClickFriendPanel", null,
            "Friend/FriendPanel", "friendHeartShow", null,
            "Friend/FriendPanel", "RightShow/NoBindingPanel", null,
            "Friend/ApplyInfo", "NewShow", null,
            "BattleSettle/BattleSettlePanel", "m_LotteryView", null,
            "BattleSettle/BattleSettlePanel", "m_LotteryView/m_ConfirmButton", null,
            "BattleSettle/BattleSettlePanel", "m_LotteryView/m_TeamButton", null,
            "FriendFight/FriendFightPanel", "memberGrid/Member0", typeof(LobbySoldier),
            "FriendFight/FriendFightPanel", "memberGrid/Member1", typeof(LobbySoldier),
            "BattlePrepare/BattlePreparePanel", "supportSelect", null,
            "Fight/FightPanel", "m_CityWall", typeof(Fight.CityWall),
            "Fight/FightPanel", "m_EndLessTower", null,
            "Fight/FightPanel", "m_SoldierPropmtTip", null,
            "Fight/FightPanel", "m_Pause/m_PausePanel", null,
        };

        /// <summary>
        /// Parts below a prefab's root that the code reaches by index or by component, so the asset
        /// must hold them, with the game MonoBehaviour each carries (or none).
        /// </summary>
        static readonly object[] Parts =
        {
            "Friend/FriendPanel", "LeftShow/Reward0", null,
            "Friend/FriendPanel", "LeftShow/Reward1", null,
            "BattleSettle/BattleSettlePanel", "m_LotteryView", typeof(UIScrollView),
            "BattleSettle/BattleSettlePanel", "m_LotteryView/m_WrapContent", typeof(AutoScrollLottery),
            "Fight/FightPanel", "m_Tower", typeof(Fight.Tower),
            "Fight/FightPanel", "m_FoodTower", typeof(Fight.FoodTower),
            "Fight/FightPanel", "m_WinObj", typeof(Win),
        };

        /// <summary>
        /// Lists of parts below a prefab's root, as its asset fills them: the prefab, the list field
        /// of the root's game component, and the parts' names.
        /// </summary>
        static readonly object[] Lists =
        {
            "SoldierEvolve/SoldierEvolvePanel", "m_soldierPreview", new[] { "Preview" },
            "SoldierEvolve/SoldierEvolvePanel", "m_evolveStuff", new[] { "Stuff1", "Stuff2", "Stuff3", "Stuff4", "Stuff5" },
            "SoldierEvolve/SoldierEvolvePanel", "m_panel", new[] { "StuffPanel", "MyStuffPanel" },
            "SoldierEvolve/SoldierEvolvePanel", "m_evolveSucPanel", new[] { "SucImage", "SucInfo" },
            "Collection/CollectionPanel", "m_ButtonList", new[] { "SoldierTab", "GroupTab", "MonsterTab" },
            "Collection/CollectionPanel", "m_NormalState", new[] { "SoldierTab/Normal", "GroupTab/Normal", "MonsterTab/Normal" },
            "Collection/CollectionPanel", "m_SelectState", new[] { "SoldierTab/Select", "GroupTab/Select", "MonsterTab/Select" },
            "Collection/CollectionPanel", "m_TabWindow", new[] { "Soldiers", "Groups", "Monsters" },
        };

        /// <summary>Prefabs holding star widgets (StarLevelController), by the path the game loads.</summary>
        static readonly string[] StarRows = { "Shared/SoldierCard", "Shared/StarLevel", "SoldierEvolve/SoldierEvolvePanel", "FriendFight/FriendFightPanel" };

        public static void Boot()
        {
            for (int i = 0; i < Panels.Length; i += 2)
            {
                string scene = (string)Panels[i];
                Type[] roots = Panels[i + 1] as Type[] ?? new[] { (Type)Panels[i + 1] };
                Type[] all = new Type[roots.Length + 1];
                roots.CopyTo(all, 0);
                all[roots.Length] = typeof(GetLuaBehaviour);
                Resources.RegisterPrefab(scene + "/" + scene + "Panel", all);
            }
            for (int i = 0; i < Prefabs.Length; i += 2)
            {
                Resources.RegisterPrefab((string)Prefabs[i], (Type)Prefabs[i + 1]);
            }
            // Spine's exported assets, which Animate2DController loads by path alone.
            Resources.RegisterAssetType("_SkeletonData", typeof(SkeletonDataAsset));
            Resources.RegisterAssetType("_Atlas", typeof(AtlasAsset));
            Resources.RegisterAssetType("_Material", typeof(Material));
            Resources.RegisterPrefab("Boot/LoadingDataTip", typeof(LoadingDataTip), typeof(GuideHelpManager), typeof(PowRecover));
            for (int i = 0; i < Buttons.Length; i += 3)
            {
                Transform button = Resources.Load<GameObject>(Buttons[i]).transform.Find(Buttons[i + 1]);
                UIButtonMessage message = button.gameObject.AddComponent<UIButtonMessage>();
                message.target = Receiver(button, Buttons[i + 2]);
                message.functionName = Buttons[i + 2];
            }
            for (int i = 0; i < Parts.Length; i += 3)
            {
                Transform part = Resources.Load<GameObject>((string)Parts[i]).transform.Find((string)Parts[i + 1]);
                if (Parts[i + 2] != null) part.gameObject.AddComponent((Type)Parts[i + 2]);
            }
            for (int i = 0; i < Popups.Length; i += 3)
            {
                GameObject popup = Resources.Load<GameObject>((string)Popups[i]).transform.Find((string)Popups[i + 1]).gameObject;
                if (Popups[i + 2] != null) popup.AddComponent((Type)Popups[i + 2]);
                popup.SetActive(false);
            }
            for (int i = 0; i < Lists.Length; i += 3)
            {
                GameObject prefab = Resources.Load<GameObject>((string)Lists[i]);
                MonoBehaviour root = prefab.GetComponents<MonoBehaviour>()[0];
                FieldInfo field = root.GetType().GetField((string)Lists[i + 1]);
                IList list = (IList)Activator.CreateInstance(field.FieldType);
                foreach (string name in (string[])Lists[i + 2])
                {
                    Transform part = prefab.transform.Find(name);
                    list.Add(field.FieldType == typeof(List<GameObject>) ? (object)part.gameObject : part);
                }
                field.SetValue(root, list);
            }
            // The fight HUD's five barracks, each showing its slot of the team in use.
            Fight.BattleUIController hud = Resources.Load<GameObject>("Fight/FightPanel").GetComponent<Fight.BattleUIController>();
            for (int i = 0; i < 5; i++)
            {
                ProduceSoldierFrame barrack = hud.transform.Find("Barrack" + i).gameObject.AddComponent<ProduceSoldierFrame>();
                barrack.m_Index = i;
                hud.m_BarrackList.Add(barrack);
            }
            // The map scenes' unlock sound, which LevelNode finds by its tag.
            foreach (string scene in new[] { "Instance", "SpecialLevel" })
            {
                Resources.Load<GameObject>(scene + "/" + scene + "Panel").transform.Find("stageSound").gameObject.tag = "stageSound";
            }
            foreach (string path in StarRows)
            {
                FillStarRows(Resources.Load<GameObject>(path).transform);
            }
            for (int chapter = 1; chapter <= ChapterLevels.Length; chapter++)
            {
                BuildChapterMap(chapter);
            }

            // The loading tip, the guide state and the stamina clock live on one object that
            // LoadingDataTip keeps across level loads.
            GameObject tip = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Boot/LoadingDataTip"));
            tip.name = "LoadingDataTip";
            tip.GetComponent<LoadingDataTip>().CloseMessageBox();
            Application.levelLoaded -= BuildGameLevel;
            Application.levelLoaded += BuildGameLevel;
            BuildGameLevel("Game");
        }

        /// <summary>
        /// A chapter map: ChapterMap over its level nodes, each with three star sprites and its
        /// button wired to the node.
        /// </summary>
        static void BuildChapterMap(int chapter)
        {
            string path = "Element/Map_" + chapter + "/Map_" + chapter;
            Resources.RegisterPrefab(path, typeof(ChapterMap));
            GameObject map = Resources.Load<GameObject>(path);
            ChapterMap chapterMap = map.GetComponent<ChapterMap>();
            chapterMap.chapter = chapter;
            foreach (int level in ChapterLevels[chapter - 1])
            {
                LevelNode node = chapterMap.levelNodeRoot.Find("Level" + level).gameObject.AddComponent<LevelNode>();
                node.levelID = level;
                UIButtonMessage message = node.levelButton.gameObject.AddComponent<UIButtonMessage>();
                message.target = node.gameObject;
                message.functionName = "OnLevelButtonClick";
                for (int star = 1; star <= 3; star++)
                {
                    node.starGrid.transform.Find("Star" + star);
                }
            }
        }

        /// <summary>The nearest object from the button up whose game component has the method.</summary>
        static GameObject Receiver(Transform button, string method)
        {
            for (Transform t = button; t != null; t = t.parent)
            {
                foreach (MonoBehaviour c in t.gameObject.GetComponents<MonoBehaviour>())
                {
                    if (c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) return t.gameObject;
                }
            }
            return button.root.gameObject;
        }

        /// <summary>Each star widget below t holds its eight star sprites, as the prefab saves them.</summary>
        static void FillStarRows(Transform t)
        {
            StarLevelController stars = t.GetComponent<StarLevelController>();
            if (stars != null && (stars.m_spriteList == null || stars.m_spriteList.Count == 0))
            {
                stars.m_spriteList = new List<UISprite>();
                for (int i = 1; i <= 8; i++)
                {
                    stars.m_spriteList.Add(t.Find("Star" + i).GetComponent<UISprite>());
                }
            }
            foreach (Transform child in t)
            {
                FillStarRows(child);
            }
        }

        /// <summary>
        /// The "Game" level, loaded again on every scene change: the UI camera that panels go
        /// under, the shared popup parent, and the object carrying GlobalGenerator.
        /// </summary>
        static void BuildGameLevel(string level)
        {
            GameObject uiRoot = new GameObject("UIRoot");
            GameObject camera = new GameObject("Camera");
            camera.tag = "MainCamera";
            camera.layer = LayerMask.NameToLayer("UI");
            camera.transform.parent = uiRoot.transform;
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            camera.AddComponent<AudioListener>();
            GameObject publicPanel = new GameObject("PublicPanel");
            publicPanel.tag = "PublicPanel";
            publicPanel.layer = camera.layer;
            publicPanel.transform.parent = uiRoot.transform;
            new GameObject("Boot").AddComponent<GlobalGenerator>();
        }
    }
}
