/*
 * Describes the stage map, special levels, battle prepare, fight HUDs and settle screens as one
 * Layout. It uses the same flat pair and triple arrays as the other layouts, and Recipe is a panel
 * with an empty type list. Build wires the two fight HUDs the same way and moves
 * Fight/FightPanel's auto, food and pause pieces. It then adds the prepare, treasure-star and
 * chapter-reward components and tags the map sounds. Last, it loads the config into an
 * SQLiteDataManager and generates stage nodes on the chapter maps and rows on the special-level
 * screen. Both data-driven builders walk copy ids upward until GetCopiesDBData returns null, so
 * the prefabs must hold a node for every copy found that way.
 */
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Stage map, special levels, battle prepare, the fight and its settle.</summary>
        static readonly Layout Battle = new Layout
        {
            Panels = new object[]
            {
                "Instance", typeof(InstanceScene),
                "SpecialLevel", typeof(InstanceScene),
                "InstanceChange", typeof(InstanceChangeController),
                "BattlePrepare", typeof(BattlePrepareController),
                "Fight", new[] { typeof(Fight.BattleUIController), typeof(TowerManager), typeof(BattleUIShowController) },
                "GoldFight", new[] { typeof(Fight.BattleUIController), typeof(TowerManager) },
                "BattleSettle", typeof(BattleSettleController),
                "Recipe", new System.Type[0],
            },
            Prefabs = new object[]
            {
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
                "CopiesInfo", typeof(CopiesInfo),
                "FriendSelectBox", typeof(FriendSupportBox),
                "LotteryItem_3", typeof(LotteryItem),
                "LotteryItem_5", typeof(LotteryItem),
                "LotteryItem_6", typeof(LotteryItem),
                "LotteryItem_7", typeof(LotteryItem),
                "LotteryItem_13", typeof(LotteryItem),
                "Fight/TrackBattle", typeof(TrackController),
            },
            Buttons = new[]
            {
                "BattlePrepare/BattlePreparePanel", "battleItemsSelect/NextButton", "OnNextButtonClick",
                "BattlePrepare/BattlePreparePanel", "battleItemsSelect/ReturnButton", "OnReturnButtonClick",
                "BattlePrepare/BattlePreparePanel", "supportSelect/StartButton", "OnStartButtonClick",
                "BattlePrepare/BattlePreparePanel", "supportSelect/ReturnButton", "OnReturnButtonClick",
                "BattlePrepare/BattlePreparePanel", "supportSelect/SwitchButton", "OnSupportSwitchClick",
                "BattlePrepare/BattlePreparePanel", "battleItemsSelect/ReturnFriend", "OnReturnButtonClick",
                "BattlePrepare/BattlePreparePanel", "battleItemsSelect/ReturnPVP", "OnReturnButtonClick",
                "BattlePrepare/BattlePreparePanel", "battleItemsSelect/ReturnSpecial", "OnReturnButtonClick",
                "BattlePrepare/BattlePreparePanel", "battleItemsSelect/ReturnEndLess", "OnReturnButtonClick",
                "BattlePrepare/BattlePreparePanel", "battleItemsSelect/ReturnBoss", "OnReturnButtonClick",
                "BattlePrepare/BattlePreparePanel", "supportSelect/ReturnFriend", "OnReturnButtonClick",
                "BattlePrepare/BattlePreparePanel", "supportSelect/ReturnPVP", "OnReturnPVPClick",
                "BattlePrepare/BattlePreparePanel", "supportSelect/ReturnSpecial", "OnReturnButtonClick",
                "BattlePrepare/BattlePreparePanel", "supportSelect/ReturnEndLess", "OnReturnButtonClick",
                "BattlePrepare/BattlePreparePanel", "supportSelect/ReturnBoss", "OnReturnButtonClick",
                "Instance/InstancePanel", "m_SpecialBut", "OnSpecialLevelButton",
                "Instance/InstancePanel", "m_chapteRewardBut", "OnClickChapterReward",
                "Instance/InstancePanel", "m_closeBut", "OnClickCloseBut",
                "Instance/InstancePanel", "ReturnButton", "OnReturnButton",
                "Instance/InstancePanel", "m_BossBut", "OnBossButton",
                "SpecialLevel/SpecialLevelPanel", "m_BossBut", "OnBossButton",
                "SpecialLevel/SpecialLevelPanel", "ReturnButton", "OnReturnButton",
                "SpecialLevel/SpecialLevelPanel", "m_SpecialBut", "OnSpecialLevelButton",
                "Fight/FightPanel", "m_AutoObject", "OnClickAutoBattle",
                "BattleSettle/BattleSettlePanel", "m_LotteryView/m_StopButton", "OnStopButtonClick",
                "BattleSettle/BattleSettlePanel", "m_LotteryView/m_ConfirmButton", "OnConfirmButtonClick",
                "BattleSettle/BattleSettlePanel", "m_LotteryView/m_TeamButton", "OnTeamButtonClick",
                "BattleSettle/PlayerLevelUpNotice", "confirmButton", "OnConfirmButtonClick",
                "BattleSettle/RewardTreasureView", "ConfirmButton", "OnConfirmButtonClick",
                "BattleSettle/LoseSettle", "EvolveButton", "OnEvolveButtonClick",
                "BattleSettle/LoseSettle", "UpgradeButton", "OnUpgradeButtonClick",
                "BattleSettle/LoseSettle", "ConfirmButton", "OnConfirmButtonClick",
                "Instance/FriendStageHead", "m_statgeHead", "ClickHeadBut",
                "Instance/FriendStageHeadInfo", "m_head", "OnClickFriendInfo",
                "Instance/FriendStageHeadInfo", "HelpButton", "OnClickFriendHelp",
            },
            Parts = new object[]
            {
                "BattleSettle/BattleSettlePanel", "m_LotteryView", typeof(UIScrollView),
                "BattleSettle/BattleSettlePanel", "m_LotteryView/m_WrapContent", typeof(AutoScrollLottery),
                "Fight/FightPanel", "m_Tower", typeof(Fight.Tower),
                "Fight/FightPanel", "m_FoodTower", typeof(Fight.FoodTower),
                "Fight/FightPanel", "m_WinObj", typeof(Win),
                "Fight/FightPanel", "m_WaveObject/Label", typeof(UILabel),
                "Fight/FightPanel", "m_IntegalObject/Label", typeof(UILabel),
                "Fight/FightPanel", "m_RageBattle", typeof(RageBattleState),
                "Fight/FightPanel", "TowerHP", typeof(Fight.TowerHPDisplay),
                "Fight/FightPanel", "SpeedButton", typeof(UILabel),
                "Fight/FightPanel", "FoodButton", null,
                "Fight/FightPanel", "TeamButton", null,
                "GoldFight/GoldFightPanel", "m_Tower", typeof(Fight.Tower),
                "GoldFight/GoldFightPanel", "m_FoodTower", typeof(Fight.FoodTower),
                "GoldFight/GoldFightPanel", "m_WinObj", typeof(Win),
                "GoldFight/GoldFightPanel", "TowerHP", typeof(Fight.TowerHPDisplay),
                "GoldFightPrepare/GoldFightPreparePanel", "CountLabel", typeof(UILabel),
                "GoldFightPrepare/GoldFightPreparePanel", "GoldLabel", typeof(UILabel),
                "GoldFightPrepare/GoldFightPreparePanel", "DiamondLabel", typeof(UILabel),
                "SpecialLevel/SpecialLevelPanel", "DiamondLabel", typeof(UILabel),
                "GoldFightPrepare/GoldFightPreparePanel", "StartButton", null,
                "GoldFightPrepare/GoldFightPreparePanel", "ReturnButton", null,
                "Instance/InstancePanel", "m_uiChapterRewardPanel/GetButton", null,
                "Instance/InstancePanel", "m_uiChapterRewardPanel/CloseButton", null,
            },
            Popups = new object[]
            {
                "Instance/InstancePanel", "FriendStagePanel", null,
                "Instance/InstancePanel", "FriendHelpTemp", null,
                "SpecialLevel/SpecialLevelPanel", "FriendHelpTemp", null,
                "ElementBatch/LevelUnlockAnim/LevelUnlockAnim", "lightAnim", null,
                "Instance/InstancePanel", "m_uiChapterRewardPanel", null,
                "SpecialLevel/SpecialLevelPanel", "FriendStagePanel", null,
                "SpecialLevel/SpecialLevelPanel", "m_uiChapterRewardPanel", null,
                "BattleSettle/BattleSettlePanel", "m_LotteryView", null,
                "BattleSettle/PlayerLevelUpNotice", "confirmButton", null,
                "BattleSettle/BattleSettlePanel", "m_LotteryView/m_ConfirmButton", null,
                "BattleSettle/BattleSettlePanel", "m_LotteryView/m_TeamButton", null,
                "BattlePrepare/BattlePreparePanel", "supportSelect", null,
                "Fight/FightPanel", "m_CityWall", typeof(Fight.CityWall),
                "Fight/FightPanel", "m_EndLessTower", null,
                "Fight/FightPanel", "m_SoldierPropmtTip", null,
                "Fight/FightPanel", "m_Pause/m_PausePanel", null,
                "Fight/FightPanel", "TeamButton/TeamChangeMask", typeof(TeamChangeMask),
                "Fight/FightPanel", "Change", typeof(Change),
                "Fight/FightPanel", "PropSkill1", null,
                "Fight/FightPanel", "PropSkill2", null,
                "Fight/FightPanel", "PropSkill3", null,
                "Fight/FightPanel", "PropSkill4", null,
                "GoldFight/GoldFightPanel", "m_CityWall", typeof(Fight.CityWall),
                "GoldFight/GoldFightPanel", "m_EndLessTower", null,
                "GoldFight/GoldFightPanel", "m_SoldierPropmtTip", null,
                "GoldFight/GoldFightPanel", "m_Pause/m_PausePanel", null,
            },
            Build = () =>
            {
                // Both fight prefabs get identical barracks, HP pips and tower detaching, so
                // anything added inside this loop applies to the normal fight and the gold fight
                // alike.
                foreach (string fight in new[] { "Fight/FightPanel", "GoldFight/GoldFightPanel" })
                {
                    // The fight HUD's five barracks, each showing its slot of the team in use, and
                    // the walls' HP: ten pips a side.
                    Fight.BattleUIController hud = Resources.Load<GameObject>(fight).GetComponent<Fight.BattleUIController>();
                    // Barrack0 to Barrack4 are added to m_BarrackList in index order, with m_Index
                    // equal to the number in the name. List position i is therefore barrack slot
                    // i.
                    for (int i = 0; i < 5; i++)
                    {
                        ProduceSoldierFrame barrack = hud.transform.Find("Barrack" + i).gameObject.AddComponent<ProduceSoldierFrame>();
                        barrack.m_Index = i;
                        hud.m_BarrackList.Add(barrack);
                    }
                    // This uses GetComponent, not AddComponent, so TowerHP must already carry a
                    // TowerHPDisplay when Build runs. Otherwise hp is null and the loop below
                    // throws.
                    Fight.TowerHPDisplay hp = hud.transform.Find("TowerHP").GetComponent<Fight.TowerHPDisplay>();
                    // There are ten pips per side: Left0 to Left9 go into m_LeftHPList and Right0
                    // to Right9 into m_RightHPList, each in index order.
                    for (int i = 0; i < 10; i++)
                    {
                        hp.m_LeftHPList.Add(hp.transform.Find("Left" + i).gameObject);
                        hp.m_RightHPList.Add(hp.transform.Find("Right" + i).gameObject);
                    }
                    // The towers TowerManager copies are prefabs of their own, not parts of the HUD.
                    TowerManager towers = hud.GetComponent<TowerManager>();
                    // Setting parent to null takes each tower out of the HUD hierarchy. m_Tower
                    // and m_FoodTower must already be assigned on the TowerManager for this to
                    // work.
                    towers.m_Tower.transform.parent = null;
                    towers.m_FoodTower.transform.parent = null;
                }
                // The mode's HUD pieces: the auto button carries the auto sprite, and the food and
                // pause the PVP layout moves are the HUD's own.
                GameObject fightPanel = Resources.Load<GameObject>("Fight/FightPanel");
                // Only Fight/FightPanel has a BattleUIShowController, so the steps below do not
                // touch GoldFightPanel.
                BattleUIShowController show = fightPanel.GetComponent<BattleUIShowController>();
                Fight.BattleUIController fightHud = fightPanel.GetComponent<Fight.BattleUIController>();
                // The auto sprite moves under m_AutoObject, the button wired to OnClickAutoBattle,
                // so it shows and hides with that button.
                fightHud.m_AutoSprite.transform.parent = show.m_AutoObject.transform;
                // The show controller's own food and pause objects are destroyed, and its fields
                // are then pointed at the HUD's m_Food and m_Pause. After this, both controllers
                // refer to the same two objects.
                Object.DestroyImmediate(show.m_FoodObject);
                Object.DestroyImmediate(show.m_PauseObject);
                show.m_FoodObject = fightHud.m_Food.gameObject;
                show.m_PauseObject = fightHud.m_Pause.gameObject;
                // The prepare screen: the four prop-skill boxes, three drop-soldier icons in the drop
                // node, and each support grid inside the node the switch shows.
                BattlePrepareController prepare = Resources.Load<GameObject>("BattlePrepare/BattlePreparePanel").GetComponent<BattlePrepareController>();
                // The boxes are Item1 to Item4, and itemType equals the number in the child name,
                // so it runs from 1 to 4, not from 0.
                for (int i = 1; i <= 4; i++)
                {
                    BattleItemSelectBox box = prepare.battleItemsSelect.battleItemNode.transform.Find("Item" + i).gameObject.AddComponent<BattleItemSelectBox>();
                    box.itemType = i;
                }
                // Drop1 to Drop3 are found relative to dropGrid. Moving dropGrid into dropNode
                // afterwards does not change which objects received DropSoldierIcon.
                for (int i = 1; i <= 3; i++)
                {
                    prepare.battleItemsSelect.dropGrid.transform.Find("Drop" + i).gameObject.AddComponent<DropSoldierIcon>();
                }
                prepare.battleItemsSelect.dropGrid.transform.parent = prepare.battleItemsSelect.dropNode.transform;
                // The friend and mercenary grids each go under their own node, so each grid shows
                // and hides with that node.
                prepare.supportSelect.friendGrid.transform.parent = prepare.supportSelect.friendNode.transform;
                prepare.supportSelect.mercenaryGrid.transform.parent = prepare.supportSelect.mercenaryNode.transform;
                // The treasure fragment's star row: five stars.
                UIGrid treasureStars = Resources.Load<GameObject>("BattleSettle/RewardTreasureView").GetComponent<RewardTreasureView>().starGrid;
                // The stars are one-based, Star1 to Star5, and each gets a new UISprite.
                for (int star = 1; star <= 5; star++)
                {
                    treasureStars.transform.Find("Star" + star).gameObject.AddComponent<UISprite>();
                }
                // The chapter reward panel's four reward rows.
                Transform rewards = Resources.Load<GameObject>("Instance/InstancePanel").transform.Find("m_uiChapterRewardPanel");
                // Reward0 to Reward3 under m_uiChapterRewardPanel each get a
                // ChapterRewardEveryInfo.
                for (int i = 0; i < 4; i++)
                {
                    rewards.Find("Reward" + i).gameObject.AddComponent<ChapterRewardEveryInfo>();
                }
                // The map scenes' unlock sound, which LevelNode finds by its tag.
                foreach (string scene in new[] { "Instance", "SpecialLevel" })
                {
                    // The path becomes Instance/InstancePanel or SpecialLevel/SpecialLevelPanel.
                    // Unity rejects assigning a tag that is not defined in the project's tag list.
                    Resources.Load<GameObject>(scene + "/" + scene + "Panel").transform.Find("stageSound").gameObject.tag = "stageSound";
                }
                SQLiteDataManager data = new SQLiteDataManager();
                // LoadConfig must run before either builder calls GetCopiesDBData, because both
                // read the copies data from this instance.
                data.LoadConfig();
                // BuildChapterMaps stops at the first id after 1 that has no data. It reaches ids
                // from 101 only if every id below them has data.
                BuildChapterMaps(data);
                BuildSpecialCopies(data);
            },
        };

        /// <summary>
        /// The special-level screen's rows: one for each special copy of the copies data (from id
        /// 101), with its name, entries and bought labels and its Buy button; and the diamonds.
        /// </summary>
        static void BuildSpecialCopies(SQLiteDataManager data)
        {
            // SpecialCopies must hold a CopyN child for each id visited. A missing one leaves row
            // null, and the next Find throws.
            Transform rows = Resources.Load<GameObject>("SpecialLevel/SpecialLevelPanel").transform.Find("SpecialCopies");
            // The walk starts at 101 and stops at the first id without data. For example, with 101
            // and 103 present but 102 missing, only Copy101 is built.
            for (int id = 101; data.GetCopiesDBData(id) != null; id++)
            {
                Transform row = rows.Find("Copy" + id);
                // Name, Entry and Bought get new UILabels and BuyButton gets a UIButton. No text
                // or click target is set here.
                row.Find("Name").gameObject.AddComponent<UILabel>();
                row.Find("Entry").gameObject.AddComponent<UILabel>();
                row.Find("Bought").gameObject.AddComponent<UILabel>();
                row.Find("BuyButton").gameObject.AddComponent<UIButton>();
            }
        }

        /// <summary>
        /// The chapter maps (Element/Map_N): ChapterMap over a level node for each stage of the
        /// chapter in the copies data (special copies have their own screen), each with three star
        /// sprites and its button wired to the node.
        /// </summary>
        static void BuildChapterMaps(SQLiteDataManager data)
        {
            // copies is assigned in the loop condition, so each pass works on the row for the
            // current id. The loop ends at the first id with no data.
            CopiesDB copies;
            // chapter holds the previous stage's DupChap. Starting it at 0 makes the first stage
            // register its map, unless that stage's DupChap is 0.
            int chapter = 0;
            for (int id = 1; (copies = data.GetCopiesDBData(id)) != null; id++)
            {
                // For a DupChap of 2, the path is Element/Map_2/Map_2.
                string path = "Element/Map_" + copies.DupChap + "/Map_" + copies.DupChap;
                // The prefab is registered only when DupChap differs from the previous stage's
                // chapter, so stages must come grouped by chapter. For example, ids 1 to 3 in
                // chapter 1, id 4 in chapter 2 and id 5 back in chapter 1 would register Map_1
                // twice.
                if (copies.DupChap != chapter) Resources.RegisterPrefab(path, typeof(ChapterMap));
                chapter = copies.DupChap;
                ChapterMap chapterMap = Resources.Load<GameObject>(path).GetComponent<ChapterMap>();
                chapterMap.chapter = copies.DupChap;
                // Level nodes are named by the copy id, not by their position within the chapter.
                // Stage 7 is Level7 even if it is the first stage of chapter 2.
                LevelNode node = chapterMap.levelNodeRoot.Find("Level" + id).gameObject.AddComponent<LevelNode>();
                node.levelID = id;
                // A press on the level button sends OnLevelButtonClick to the node's GameObject,
                // which holds the LevelNode added just above.
                UIButtonMessage message = node.levelButton.gameObject.AddComponent<UIButtonMessage>();
                message.target = node.gameObject;
                message.functionName = "OnLevelButtonClick";
                // Star1 to Star3 under each node's starGrid each get a new UISprite.
                for (int star = 1; star <= 3; star++)
                {
                    node.starGrid.transform.Find("Star" + star).gameObject.AddComponent<UISprite>();
                }
            }
        }
    }
}
