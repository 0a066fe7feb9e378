using System.Collections.Generic;
using LuaFramework;
using LuaFramework.Manager;
using UnityEngine;
using Xunit;

/// <summary>The player's data as loading and play set it.</summary>
public class PlayerDataTests : GameTest
{
    [Fact] // JOBS.md #102: the data cache holds what loading fetched; a card shop fetch gives the time the shop has left
    public void CacheHoldsTheLoadedDataAndTheShopTimeLeft()
    {
        TestGame.Login();
        GameDataManager data = ManagerHelper.GetGameDataManager();
        Assert.Equal(TestGame.LastSent("connector.entryHandler.entry")["PLAYERNAME"].ToString(), data.GetPlayerInfo().Nick);
        Assert.Equal(2, data.GetEquipmentList().Count);
        Assert.Equal(4, data.GetPlayerSoldierList().Count);
        Assert.Equal(0, data.GetSpecialCopiesData(101).hasEnt);

        long end = data.GetServerCurrentTime() + 3600;
        TestGame.Await("connector.shopHandler.getLimitTimeShop", () => TestGame.Click("LobbyPanel/m_CardShop"), "{\"Goods\": [{\"Id\": 1, \"Type\": 1, \"GoodsType\": 1, \"Goods\": \"2001\", \"CostType\": 3, \"Cost\": 500, \"State\": 0}], \"CostType\": -1, \"Countdown\": " + end + "}");
        Assert.Equal("01:00:00", data.GetCardShopTime());
        Assert.Equal(2001, data.GetCardShop(1).ItemId);

        // Lua's stage choice: no script or tap calls it (the map's level tap sets the stage in C#).
        data.SetNormalBattle(2);
        Assert.Equal(2, ((NormalFight)FightDataManager.Instance().CurrentBattle).LevelID);
        Assert.Equal(2, data.GetCurrentBattleId());
    }

    [Fact] // JOBS.md #103: exp past a level's need raises the level, once per level, paying each level's diamonds and power; the lobby shows it
    public void ExpRaisesTheLevelAndTheLobbyShowsIt()
    {
        TestGame.Login();
        PlayerInfo player = TestGame.Player;

        // A claimed task's 1200 exp: level 5 needs 500, level 6 600, so 20 + 1200 makes level 7 with 120 left.
        TestGame.Click("LobbyPanel/mBtnTask");
        TestGame.WaitFor("TaskPanel");
        using (TestGame.Answer("connector.taskHandler.getTaskReward", "{\"item\": [{\"Type\": 9, \"Num\": 1200}], \"missionId\": 100101}"))
        {
            TestGame.Await("connector.taskHandler.getTaskReward", () => TestGame.Click("Row0/Node/m_rightEndButton"));
        }
        TestGame.Click("TaskPanel/CloseButton");

        Assert.Equal(7, player.Level);
        Assert.Equal(120, player.CurExp);
        Assert.Equal(320, player.Diamond);
        Assert.Equal(50, player.CurPower);
        Assert.Equal("7", TestGame.Text("LobbyPanel/playerLevel"));
        Assert.Equal(0.17f, TestGame.Find("LobbyPanel/playerExpBar").GetComponent<UIProgressBar>().value);

        // No tap spends more gold than the player holds.
        PlayerDataManager.GetInstance().AddPlayerGold(-player.Gold - 1);
        Assert.Equal(0, player.Gold);
    }

    [Fact] // JOBS.md #104: loading stores stars, treasures and technology; play and the Lua screens change them
    public void StarsTreasuresAndTechnologyChangeWithPlay()
    {
        TestGame.Login();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        Assert.Equal(5, player.GetNormalCopiesTotalStarData(1));

        // The upgrade screen asks the server; the reply raises the level and gives the gold left.
        TestGame.Click("LobbyPanel/mBtnUpgrade");
        Assert.Equal("1", TestGame.WaitFor("Option1/Level").GetComponent<UILabel>().text);
        TestGame.Await("connector.upgradeHandler.clickUpgrade", () => TestGame.Click("Option1/UpgradeButton"));
        Assert.Equal("1", TestGame.LastSent("connector.upgradeHandler.clickUpgrade")["TYPE"].ToString());
        Assert.Equal(2, player.GetUpgradeOptionLevel(UpgradeOptionType.FoodSpeed));
        Assert.Equal("2", TestGame.Text("Option1/Level"));
        Assert.Equal("4500", TestGame.Text("UpgradePanel/GoldLabel"));

        // The treasure screen shows treasure 1's new fragment; a tap marks it seen and tells the server.
        TestGame.Click("UpgradePanel/ReturnButton");
        TestGame.WaitFor("LobbyPanel");
        TestGame.Click("LobbyPanel/mBtnTreasure");
        Assert.Equal("传国玉玺碎片一", TestGame.WaitFor("SingleTrea1/Fragment1").GetComponent<UILabel>().text);
        Assert.NotNull(TestGame.Find("SingleTrea1/New1"));
        TestGame.Await("connector.itemHandler.resetTreasureLabel", () => TestGame.Click("TreasureGrid/SingleTrea1"));
        Assert.Equal("1", TestGame.LastSent("connector.itemHandler.resetTreasureLabel")["TRID"].ToString());
        Assert.Null(TestGame.Find("SingleTrea1/New1"));
        Assert.Equal(0, player.GetTreasures()[0].Label1);

        // Stage 3 won from the map gives its three stars.
        TestGame.Click("TreasurePanel/ReturnButton");
        TestGame.WaitFor("LobbyPanel");
        TestGame.Click("LobbyPanel/mBtnCopiesBattle");
        TestGame.RunUntil(() => UICamera.CanClick(TestGame.Find("Level3/levelButton")));
        TestGame.Click("Level3/levelButton");
        TestGame.WaitFor("battleItemsSelect/NextButton");
        TestGame.Click("NextButton");
        TestGame.Click("StartButton");
        FightTests.Fight("WinSettle", true);
        Assert.Equal(8, player.GetNormalCopiesTotalStarData(1));
    }
}
