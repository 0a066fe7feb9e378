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
            "Arena", typeof(ArenaController),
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
        };

        /// <summary>The level nodes of each chapter map (Element/Map_N), by copy id.</summary>
        static readonly int[][] ChapterLevels =
        {
            new[] { 1, 2, 3, 4, 5 },
            new[] { 6, 7, 8, 9, 10 },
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
            // The map scenes' unlock sound, which LevelNode finds by its tag.
            foreach (string scene in new[] { "Instance", "SpecialLevel" })
            {
                Resources.Load<GameObject>(scene + "/" + scene + "Panel").transform.Find("stageSound").gameObject.tag = "stageSound";
            }
            for (int chapter = 1; chapter <= ChapterLevels.Length; chapter++)
            {
                BuildChapterMap(chapter);
            }
            Resources.RegisterPrefab("Boot/LoadingDataTip", typeof(LoadingDataTip), typeof(GuideHelpManager), typeof(PowRecover));

            // The loading tip, the guide state and the stamina clock live on one object that
            // LoadingDataTip keeps across level loads.
            GameObject tip = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Boot/LoadingDataTip"));
            tip.name = "LoadingDataTip";
            tip.GetComponent<LoadingDataTip>().CloseMessageBox();
            Application.levelLoaded -= BuildGameLevel;
            Application.levelLoaded += BuildGameLevel;
            BuildGameLevel("Game");
        }

        /// <summary>A chapter map: ChapterMap over its level nodes, each with three star sprites.</summary>
        static void BuildChapterMap(int chapter)
        {
            string path = "Element/Map_" + chapter + "/Map_" + chapter;
            Resources.RegisterPrefab(path, typeof(ChapterMap));
            GameObject map = Resources.Load<GameObject>(path);
            ChapterMap chapterMap = map.GetComponent<ChapterMap>();
            chapterMap.chapter = chapter;
            chapterMap.levelNodeRoot = map.transform.Find("levelNodeRoot");
            foreach (int level in ChapterLevels[chapter - 1])
            {
                LevelNode node = chapterMap.levelNodeRoot.Find("Level" + level).gameObject.AddComponent<LevelNode>();
                node.levelID = level;
                for (int star = 1; star <= 3; star++)
                {
                    node.starGrid.transform.Find("Star" + star);
                }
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
