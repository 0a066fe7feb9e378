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
                "Fight", new[] { typeof(Fight.BattleUIController), typeof(TowerManager), typeof(RageBattleState) },
                "BattleSettle", typeof(BattleSettleController),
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
            },
            Buttons = new[]
            {
                "BattlePrepare/BattlePreparePanel", "battleItemsSelect/NextButton", "OnNextButtonClick",
                "BattlePrepare/BattlePreparePanel", "battleItemsSelect/ReturnButton", "OnReturnButtonClick",
                "BattlePrepare/BattlePreparePanel", "supportSelect/StartButton", "OnStartButtonClick",
                "BattlePrepare/BattlePreparePanel", "supportSelect/ReturnButton", "OnReturnButtonClick",
                "BattlePrepare/BattlePreparePanel", "supportSelect/SwitchButton", "OnSupportSwitchClick",
                "Instance/InstancePanel", "m_SpecialBut", "OnSpecialLevelButton",
                "Instance/InstancePanel", "m_chapteRewardBut", "OnClickChapterReward",
                "Instance/InstancePanel", "m_closeBut", "OnClickCloseBut",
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
            },
            Popups = new object[]
            {
                "Instance/InstancePanel", "FriendStagePanel", null,
                "Instance/InstancePanel", "m_uiChapterRewardPanel", null,
                "BattleSettle/BattleSettlePanel", "m_LotteryView", null,
                "BattleSettle/BattleSettlePanel", "m_LotteryView/m_ConfirmButton", null,
                "BattleSettle/BattleSettlePanel", "m_LotteryView/m_TeamButton", null,
                "BattlePrepare/BattlePreparePanel", "supportSelect", null,
                "Fight/FightPanel", "m_CityWall", typeof(Fight.CityWall),
                "Fight/FightPanel", "m_EndLessTower", null,
                "Fight/FightPanel", "m_SoldierPropmtTip", null,
                "Fight/FightPanel", "m_Pause/m_PausePanel", null,
            },
            Build = () =>
            {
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
                BuildChapterMaps();
            },
        };

        /// <summary>
        /// The chapter maps (Element/Map_N): ChapterMap over a level node for each stage of the
        /// chapter in the copies data (special copies have their own screen), each with three star
        /// sprites and its button wired to the node.
        /// </summary>
        static void BuildChapterMaps()
        {
            SQLiteDataManager data = SQLiteDataManager.GetInstance();
            data.LoadConfig();
            CopiesDB copies;
            int chapter = 0;
            for (int id = 1; (copies = data.GetCopiesDBData(id)) != null; id++)
            {
                string path = "Element/Map_" + copies.DupChap + "/Map_" + copies.DupChap;
                if (copies.DupChap != chapter) Resources.RegisterPrefab(path, typeof(ChapterMap));
                chapter = copies.DupChap;
                ChapterMap chapterMap = Resources.Load<GameObject>(path).GetComponent<ChapterMap>();
                chapterMap.chapter = copies.DupChap;
                LevelNode node = chapterMap.levelNodeRoot.Find("Level" + id).gameObject.AddComponent<LevelNode>();
                node.levelID = id;
                UIButtonMessage message = node.levelButton.gameObject.AddComponent<UIButtonMessage>();
                message.target = node.gameObject;
                message.functionName = "OnLevelButtonClick";
                for (int star = 1; star <= 3; star++)
                {
                    node.starGrid.transform.Find("Star" + star).gameObject.AddComponent<UISprite>();
                }
            }
        }
    }
}
