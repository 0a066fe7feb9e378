using System;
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
            "Lobby", typeof(LobbyController),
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
            "EarthRanking", typeof(ArenaEveryInfo),
            "FriendRanking", typeof(ArenaEveryInfo),
            "EndLessRanking", typeof(ArenaEveryInfo),
            "ArenaBattleInfo", typeof(ArenaRecordInfo),
            "ArenaReward", typeof(ArenaRewardInfo),
            "Task/TaskPanel", typeof(TaskPanelController),
            "Activity/ActivityPanel", typeof(TaskActivityController),
            "Activity/ActivityRegisterPanel", typeof(Login7Reword),
            "Lottery/BuyLotteryTipView", typeof(BuyLotteryConfirmTip),
            "Activity/Reward_Power", typeof(UILabel),
            "Activity/Reward_SpPower", typeof(UILabel),
            "Activity/Reward_Diamond", typeof(UILabel),
            "Activity/Reward_Gold", typeof(UILabel),
            "Activity/Reward_FriendShip", typeof(UILabel),
            "Activity/Reward_Skill", typeof(UILabel),
            "Activity/Reward_Item", typeof(UILabel),
            "Activity/Reward_Exp", typeof(UILabel),
        };

        /// <summary>
        /// Buttons below a prefab's root, as its asset wires them (NGUI UIButtonMessage): the
        /// prefab, the button, and the method of the root's component that a tap calls.
        /// </summary>
        static readonly string[] Buttons =
        {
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
        };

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
                GameObject prefab = Resources.Load<GameObject>(Buttons[i]);
                UIButtonMessage message = prefab.transform.Find(Buttons[i + 1]).gameObject.AddComponent<UIButtonMessage>();
                message.target = prefab;
                message.functionName = Buttons[i + 2];
            }
            for (int i = 0; i < Popups.Length; i += 3)
            {
                GameObject popup = Resources.Load<GameObject>((string)Popups[i]).transform.Find((string)Popups[i + 1]).gameObject;
                if (Popups[i + 2] != null) popup.AddComponent((Type)Popups[i + 2]);
                popup.SetActive(false);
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
