using System.Collections.Generic;
using LuaFramework;
using LuaFramework.Manager;
using UnityEngine;
using Xunit;

/// <summary>The player's data as the server's replies set it, pushed in as the socket would.</summary>
public class PlayerDataTests : GameTest
{
    // Table rows: family 1 is 500101, 500201 and 501101, two of them in a team give Atk +10 %;
    // copy 1 is a normal copy, 101 the special copy of chapter 1; fragment 101 is slot 1 of
    // treasure 1; a class 1 player needs 300 exp at level 3 and 400 at level 4.
    static PlayerInfo Start()
    {
        PlayerInfo player = TestManagers.Start(new NetLoginData { GUID = "g1", Id = 7, Level = 3, Type = 1, CurExp = 150, Gold = 100, DupNow = 1 });
        AppFacade.Instance.AddManager<NetworkManager>(ManagerName.Network);
        return player;
    }

    static void Reply(string route, string data)
    {
        NetworkManager.AddEvent(route, SimpleJson.SimpleJson.DeserializeObject("{\"code\":200,\"errcode\":-1,\"data\":" + data + "}"), route);
        Engine.RunFrame();
    }

    static string Soldier(int id, int keyId, int isTeam)
    {
        return "{\"Id\":" + id + ",\"KeyId\":" + keyId + ",\"MaxLv\":10,\"Level\":1,\"Star\":1,\"Exp\":0,\"Evolve\":0,\"Food\":2,\"IsTeam\":" + isTeam
            + ",\"Locked\":0,\"WeaponId\":-1,\"ArmorId\":-1,\"OrnamentId\":-1,\"ShoesId\":-1}";
    }

    [Fact] // JOBS.md #23
    public void SoldierListSetsTheTeamsAndTheirFamilyBonus()
    {
        PlayerInfo player = Start();
        Reply("connector.soldierHandler.sendPlayerSoldier", "[" + Soldier(1, 500101, 10) + "," + Soldier(2, 500201, 11) + "," + Soldier(3, 501101, 0) + "]");

        Assert.Equal(new[] { 1, 2, -1, -1, -1 }, player.ATeamList);
        Assert.Equal(0.1f, PlayerDataManager.GetInstance().FindSoldier(1).AddAtk);
        Assert.Equal(0.1f, PlayerDataManager.GetInstance().FindSoldier(2).AddAtk);
        // The third family member is not in a team, so it neither counts nor gains.
        Assert.Equal(0f, PlayerDataManager.GetInstance().FindSoldier(3).AddAtk);
    }

    [Fact] // JOBS.md #39, #40
    public void StageSettlementKeepsTheOldLevelAndGivesLevelGoldStarsAndTheFragment()
    {
        PlayerInfo player = Start();
        Reply("connector.battleHandler.getCopiesData", "{\"chapter\":[1],\"specialInfo\":[],\"star\":[{\"copiesId\":1,\"star\":1}]}");
        Reply("connector.battleHandler.settlement", "{\"BattleType\":1,\"IsWin\":1,\"Fragment\":101,\"Star\":3,\"Score\":0,\"RankGold\":-1,"
            + "\"SettleData\":{\"Player\":{\"Type\":1,\"Level\":4,\"Exp\":100,\"MaxPower\":60},\"Reward\":[{\"Type\":3,\"KeyId\":0,\"Num\":50,\"BackId\":-1}],\"Soldiers\":[]}}");

        BattleResult result = PlayerDataManager.GetInstance().BattleResult.Value;
        Assert.Equal(BattleType.Battle, result.Type);
        Assert.Equal(3, result.PlayerOldLevel);
        Assert.Equal(0.5f, result.PlayerOldExpPercent);
        Assert.Equal(60, result.SettlePlayer.MaxPower);
        Assert.Equal(4, player.Level);
        Assert.Equal(0.25f, PlayerDataManager.GetInstance().GetPlayerExpPercent());
        Assert.Equal(150, player.Gold);
        Assert.Equal(3, PlayerDataManager.GetInstance().GetNormalCopiesData(1).star);
        Assert.Equal(101, result.TreasureID);
        Assert.Equal(101, PlayerDataManager.GetInstance().GetTreasures()[0].Fr1Id);
        Assert.Equal(2, player.DupNow);
    }

    [Fact] // JOBS.md #39
    public void LostStageGivesNoStarsAndAnArenaResultIsNoStageResult()
    {
        Start();
        Reply("connector.battleHandler.getCopiesData", "{\"chapter\":[1],\"specialInfo\":[],\"star\":[{\"copiesId\":1,\"star\":2}]}");
        Reply("connector.battleHandler.settlement", "{\"BattleType\":1,\"IsWin\":0,\"Fragment\":101,\"Star\":3,"
            + "\"SettleData\":{\"Player\":{\"Type\":1,\"Level\":3,\"Exp\":150},\"Reward\":[],\"Soldiers\":[]}}");
        Assert.Equal(2, PlayerDataManager.GetInstance().GetNormalCopiesData(1).star);
        Assert.Null(PlayerDataManager.GetInstance().GetTreasures());

        Reply("connector.arenaHandler.checkoutArena", "{\"IsWin\":1,\"Score\":1200,\"Rank\":3,\"RankGold\":30}");
        Assert.Equal(BattleType.Arena, PlayerDataManager.GetInstance().BattleResult.Value.Type);
        Assert.Equal(130, ManagerHelper.GetGameDataManager().GetPlayerInfo().Gold);
    }

    [Fact] // JOBS.md #39, #56
    public void SpecialCopyWinUsesOneEntryOfThatCopyOnly()
    {
        Start();
        Reply("connector.battleHandler.getCopiesData", "{\"chapter\":[1],\"star\":[],\"specialInfo\":[{\"chapter\":1,\"progress\":101,"
            + "\"entry\":[{\"copiesId\":101,\"hasEnt\":1,\"buyCount\":0},{\"copiesId\":102,\"hasEnt\":0,\"buyCount\":0}]}]}");
        PlayerDataManager.GetInstance().SetBattleStageID(101);
        Reply("connector.battleHandler.settlement", "{\"BattleType\":5,\"IsWin\":1,\"Star\":3,"
            + "\"SettleData\":{\"Player\":{\"Type\":1,\"Level\":3,\"Exp\":150},\"Reward\":[],\"Soldiers\":[]}}");

        Assert.Equal(2, PlayerDataManager.GetInstance().GetSpecialCopiesData(101).hasEnt);
        Assert.Equal(0, PlayerDataManager.GetInstance().GetSpecialCopiesData(102).hasEnt);
        // A special copy is no normal copy, so no star entry is made for it.
        Assert.Null(PlayerDataManager.GetInstance().GetNormalCopiesData(101));
    }

    [Fact] // JOBS.md #102: the data cache holds what loading fetched; a card shop fetch gives the time the shop has left
    public void CacheHoldsTheLoadedDataAndTheShopTimeLeft()
    {
        TestGame.Login();
        GameDataManager data = ManagerHelper.GetGameDataManager();
        Assert.Equal(TestGame.LastSent("connector.entryHandler.entry")["PLAYERNAME"].ToString(), data.GetPlayerInfo().Nick);
        Assert.Equal(2, data.GetEquipmentList().Count);
        // The third item is a prop skill, counted on the player.
        Assert.Equal(2, data.GetItemList().Count);
        Assert.Equal(3, data.GetPlayerSoldierList().Count);
        Assert.Equal(0, data.GetSpecialCopiesData(101).hasEnt);

        long end = data.GetServerCurrentTime() + 3600;
        using (TestGame.Answer("connector.shopHandler.getLimitTimeShop", "{\"Goods\": [{\"Id\": 1, \"Type\": 1, \"GoodsType\": 1, \"Goods\": \"2001\", \"CostType\": 3, \"Cost\": 500, \"State\": 0}], \"CostType\": -1, \"Countdown\": " + end + "}"))
        {
            TestGame.Await("connector.shopHandler.getLimitTimeShop", () => TestGame.Lua("LuaNetworkHelper.SendRequestCardShop(0)"));
        }
        Assert.Equal("01:00:00", data.GetCardShopTime());
        Assert.Equal(2001, data.GetCardShop(1).ItemId);

        data.SetNormalBattle(2);
        Assert.Equal(2, ((NormalFight)FightDataManager.Instance().CurrentBattle).LevelID);
        Assert.Equal(2, data.GetCurrentBattleId());
    }

    [Fact] // JOBS.md #103: exp past a level's need raises the level, once per level, paying each level's diamonds and power; the lobby shows it
    public void ExpRaisesTheLevelAndTheLobbyShowsIt()
    {
        TestGame.Login();
        PlayerInfo player = ManagerHelper.GetGameDataManager().GetPlayerInfo();

        // Level 5 needs 500, level 6 600: 20 + 1200 exp makes level 7 with 120 left.
        PlayerDataManager.GetInstance().AddPlayerExp(1200);

        Assert.Equal(7, player.Level);
        Assert.Equal(120, player.CurExp);
        Assert.Equal(320, player.Diamond);
        Assert.Equal(50, player.CurPower);
        Assert.Equal("7", TestGame.Text("LobbyPanel/playerLevel"));
        Assert.Equal(0.17f, TestGame.Find("LobbyPanel/playerExpBar").GetComponent<UIProgressBar>().value);

        PlayerDataManager.GetInstance().AddPlayerGold(-player.Gold - 1);
        Assert.Equal(0, player.Gold);
    }

    [Fact] // JOBS.md #104: loading stores stars, treasures and technology; play and the Lua screens change them
    public void StarsTreasuresAndTechnologyChangeWithPlay()
    {
        TestGame.Login();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        Assert.Equal(5, player.GetNormalCopiesTotalStarData(1));
        player.SetNormalCopiesData(2, 1);
        player.SetNormalCopiesData(3, 3);
        Assert.Equal(8, player.GetNormalCopiesTotalStarData(1));

        // The upgrade screen asks the server, then raises the level.
        Assert.Equal(1, player.GetUpgradeOptionLevel(UpgradeOptionType.FoodSpeed));
        TestGame.Await("connector.upgradeHandler.clickUpgrade", () => TestGame.Lua("LuaNetworkHelper.SendRequest('connector.upgradeHandler.clickUpgrade', '{\"TYPE\":1}')"));
        TestGame.Lua("PlayerDataManager.GetInstance():AddUpgradeOptionLevel(1)");
        Assert.Equal(2, player.GetUpgradeOptionLevel(UpgradeOptionType.FoodSpeed));

        // The treasure screen clears treasure 1's new-fragment marks and tells the server.
        Assert.Equal(1, player.GetTreasures()[0].Label1);
        TestGame.Await("connector.itemHandler.resetTreasureLabel", () => TestGame.Lua(@"PlayerDataManager.GetInstance():FlushTreasures(1)
            LuaNetworkHelper.SendRequest('connector.itemHandler.resetTreasureLabel', '{""TRID"":1}')"));
        Assert.Equal(0, player.GetTreasures()[0].Label1);
    }
}
