using System.Text.RegularExpressions;
using LuaFramework;
using UnityEngine;
using Xunit;

/// <summary>The PVP hub and its modes: arena, endless and world boss; the special copies' entries.</summary>
public class PvpTests : GameTest
{
    /// <summary>Lobby → PVP hub → a mode button of the carousel, which asks for the mode's data and opens its panel (logging in first unless told not to).</summary>
    static GameObject OpenMode(string button, string panel, bool login = true)
    {
        if (login) TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnPVPBattle");
        TestGame.WaitFor("InstancePVPPanel");
        TestGame.Click("mGrid/" + button);
        return panel == null ? null : TestGame.WaitFor(panel);
    }

    /// <summary>On the prepare screen: no items, no helper, start; runs until the fight scene is open.</summary>
    internal static void StartFight()
    {
        TestGame.WaitFor("BattlePreparePanel");
        TestGame.Click("battleItemsSelect/NextButton");
        TestGame.Click("supportSelect/StartButton");
        TestGame.WaitFor("FightPanel");
    }

    static string Label(GameObject go)
    {
        return go.GetComponent<UILabel>().text;
    }

    [Fact] // JOBS.md #44: the arrows page the carousel (no taps while it moves), the shop opens with its countdown, Return goes to the Lobby
    public void HubPagesTheCarouselOpensTheShopAndReturns()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnPVPBattle");
        InstancePVP hub = TestGame.WaitFor("InstancePVPPanel").GetComponent<InstancePVP>();
        TestGame.Click("InstancePVPPanel/mBtnRight");
        Assert.StartsWith("cannot click", Host.Screen.Tap("InstancePVPPanel/mBtnRight"));
        Engine.Wait(1.5f);
        TestGame.Click("InstancePVPPanel/mBtnRight");
        Engine.Wait(1.5f);
        Assert.Equal(-660f, hub.m_moveObj.transform.localPosition.x);
        Assert.StartsWith("cannot click", Host.Screen.Tap("InstancePVPPanel/mBtnRight"));
        TestGame.Click("InstancePVPPanel/mBtnLeft");
        Engine.Wait(1.5f);
        Assert.Equal(-330f, hub.m_moveObj.transform.localPosition.x);

        TestGame.Await("connector.shopHandler.getArenaShopData", () => TestGame.Click("InstancePVPPanel/ShopButton"));
        TestGame.WaitFor("ArenaShopPanel");
        Assert.Equal("0天1时0分", TestGame.Text("ArenaShopPanel/TimeLabel"));
        TestGame.Click("ArenaShopPanel/CloseButton");
        TestGame.Click("InstancePVPPanel/ReturnButton");
        TestGame.WaitFor("LobbyPanel");
    }

    [Fact] // JOBS.md #44: a closed system is hidden, or shown and locked; a locked one's tap tells the level that opens it
    public void HubHidesClosedSystemsAndLockedOnesTellTheirLevel()
    {
        TestGame.Login();
        // 9 endless opens at 1; 10 arena at 10 and hidden till then; 11 boss at 10, shown locked.
        ManagerHelper.GetDBDataManager().GetSystemOpenData(10).Level = 10;
        SystemOpenDB boss = ManagerHelper.GetDBDataManager().GetSystemOpenData(11);
        boss.Level = 10;
        boss.WarnType = 1;
        TestGame.Click("LobbyPanel/mBtnPVPBattle");
        InstancePVP hub = TestGame.WaitFor("InstancePVPPanel").GetComponent<InstancePVP>();

        Assert.True(hub.mBtnEndless.activeSelf);
        Assert.False(hub.mBtnPVP.activeSelf);
        int sent = TestGame.Server.Requests.Count;
        TestGame.Click("mGrid/mBtnBoss");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("10级开启BOSS战", TestGame.MessageBox());
        Assert.Equal(sent, TestGame.Server.Requests.Count);
        // The cross-server fight opens at 30.
        TestGame.Click("MessageBoxPanel");
        TestGame.Click("mGrid/mBtnAncientBattle");
        TestGame.RunUntil(() => TestGame.MessageBox() == "30级开启跨服战");
    }

    [Fact] // JOBS.md #45, #46: the arena data fills the Arena screen: own standing, ranks, countdowns, season panel (closes), stamina; the placeholders stay hidden; the intro opens and closes; Return goes to the PVP hub
    public void ArenaDataFillsTheArenaScreen()
    {
        ArenaController arena = OpenMode("mBtnPVP", "ArenaPanel").GetComponent<ArenaController>();

        Assert.Equal(TestGame.Player.Nick, arena.mNameLabel.text);
        Assert.Equal("1100", arena.mScoreLabel.text);
        Assert.Equal("6", arena.mRankLabel.text);
        Assert.Equal("Arena_Dan4", arena.mGradeSprite.spriteName);
        Assert.Equal("I", arena.mGradeLabel.text);
        // Settle time 0 is Thursday 00:00: four days, four hours and 59 minutes to Monday 05:00.
        Assert.Equal("4天4时59分", arena.mCountDown.text);
        Assert.Equal("0天1时0分", arena.mShopTimeLabel.text);
        Assert.Null(TestGame.Find("ArenaPanel/boxEmpty"));
        Assert.Null(TestGame.Find("ArenaPanel/boxRewardEmpty"));
        Assert.Null(TestGame.Find("ArenaPanel/m_RewardTemp"));

        // World ranks shift up by one; friends are ranked by score.
        Assert.Equal("张飞", TestGame.Text("EarthRanking(Clone)#1/m_rankName"));
        Assert.Equal("2", TestGame.Text("EarthRanking(Clone)#1/m_Rank"));
        Assert.Equal("Arena_Dan1", TestGame.Find("EarthRanking(Clone)#1/m_levelIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("Public_class3", TestGame.Find("EarthRanking(Clone)#2/m_rankIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("张飞", TestGame.Text("FriendRanking(Clone)#1/m_rankName"));
        Assert.Equal("关羽", TestGame.Text("FriendRanking(Clone)#2/m_rankName"));
        Assert.Equal("2", TestGame.Text("FriendRanking(Clone)#2/m_Rank"));

        // Season state 0: the panel names the grade.
        Assert.Equal("白银", TestGame.Text("m_Openobj/LabelValue"));
        Assert.Equal("当前段位", arena.m_DescTop.text);

        ArenaPlayerCurrency currency = arena.GetComponent<ArenaPlayerCurrency>();
        Assert.Equal("5[ACD3F4]/10[-]", currency.powLabel.text);
        Assert.Matches(new Regex("^[0-1][0-9]:[0-5][0-9]$"), currency.maxPowTag.text);
        Assert.Equal(GameScene.Arena, FightDataManager.Instance().CurrentBattle.LastScene);

        TestGame.Click("m_Openobj/CloseButton");
        Assert.False(arena.m_Openobj.activeSelf);
        Assert.Null(TestGame.Find("m_DescTop"));
        TestGame.Click("ArenaPanel/IntroduceButton");
        TestGame.Click("ArenaIntroducePanel/CloseButton");
        Engine.RunFrame();
        Assert.Null(TestGame.Find("ArenaIntroducePanel"));
        TestGame.Click("ArenaPanel/ReturnButton");
        TestGame.WaitFor("InstancePVPPanel");
        Assert.Equal(NoneFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
    }

    [Fact] // JOBS.md #45: from a Sunday and from a Monday before 05:00 the settle countdown runs to that Monday's 05:00
    public void ArenaCountdownFromSundayAndEarlyMondayRunsToMondayFive()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnPVPBattle");
        // 1970-01-04 is a Sunday: 10:20 that day, then 03:00 on the Monday after.
        foreach (var (time, shown) in new[] { (296400, "0天18时40分"), (356400, "0天1时59分") })
        {
            TestGame.WaitFor("InstancePVPPanel");
            using (TestGame.Answer("connector.battleHandler.getArenaData", "{\"curTime\": " + time + ", \"group\": [], \"myArena\": {\"Rank\": 5, \"Score\": 1100, \"Grade\": 4, \"State\": -1, \"Reward\": []}, \"rankList\": [], \"countdown\": 3600}"))
            {
                TestGame.Click("mGrid/mBtnPVP");
                Assert.Equal(shown, TestGame.WaitFor("ArenaPanel").GetComponent<ArenaController>().mCountDown.text);
            }
            TestGame.Click("ArenaPanel/ReturnButton");
        }
    }

    const string RECORD = "connector.battleHandler.getArenaRecord";

    [Fact] // JOBS.md #47: the records show newest first (reopened, once), or the empty box; a revenge fights the record's opponent
    public void RecordsShowNewestFirstAndRevengeFightsTheOpponent()
    {
        ArenaController arena = OpenMode("mBtnPVP", "ArenaPanel").GetComponent<ArenaController>();
        TestGame.Await(RECORD, () => TestGame.Click("ArenaPanel/RecordButton"), "[]");
        Assert.True(arena.boxEmpty.activeSelf);
        TestGame.Click("battleRecord/CloseButton");

        using (TestGame.Answer(RECORD, "[{\"Id\": 7, \"Time\": 100}, {\"Id\": 8, \"Time\": 600}]"))
        {
            TestGame.Await(RECORD, () => TestGame.Click("ArenaPanel/RecordButton"));
            TestGame.Click("battleRecord/CloseButton");
            TestGame.Await(RECORD, () => TestGame.Click("ArenaPanel/RecordButton"));
        }
        Engine.RunFrame();
        Assert.Equal(2, arena.RecordScrollView.transform.FindChild("Grid").childCount);
        Assert.False(arena.boxEmpty.activeSelf);
        Assert.Equal(LuaHelper.DateToString(600), TestGame.Text("ArenaBattleInfo(Clone)#1/m_TimeLabel"));
        Assert.Equal(LuaHelper.DateToString(100), TestGame.Text("ArenaBattleInfo(Clone)#2/m_TimeLabel"));

        TestGame.Click("ArenaBattleInfo(Clone)#1/m_RevengeButton");
        StartFight();
        Assert.Equal("8", TestGame.LastSent("connector.battleHandler.revenge")["RECORDID"].ToString());
        // The revenge reply's player (马超, no friend) is the opponent.
        Assert.Equal("10005", TestGame.LastSent("connector.battleHandler.entryPVP")["OPPONENT"].ToString());
    }

    [Fact] // JOBS.md #48: the rank rewards show as rows (reopened, once), or the empty box; a claim adds the items and marks the row received
    public void RewardClaimAddsTheItemsAndMarksTheRowReceived()
    {
        ArenaController arena = OpenMode("mBtnPVP", "ArenaPanel").GetComponent<ArenaController>();
        TestGame.Await("connector.battleHandler.getArenaRewardData", () => TestGame.Click("ArenaPanel/RewardButton"), "[]");
        Assert.True(arena.boxRewardEmpty.activeSelf);
        TestGame.Click("battleReward/CloseButton");

        TestGame.Await("connector.battleHandler.getArenaRewardData", () => TestGame.Click("ArenaPanel/RewardButton"));
        TestGame.Click("battleReward/CloseButton");
        TestGame.Await("connector.battleHandler.getArenaRewardData", () => TestGame.Click("ArenaPanel/RewardButton"));
        Engine.RunFrame();
        Assert.Equal(1, arena.rewardInfoGrid.transform.childCount);
        Assert.False(arena.boxRewardEmpty.activeSelf);
        int diamonds = TestGame.Player.Diamond;
        TestGame.Await("connector.battleHandler.getReward", () => TestGame.Click("ArenaReward(Clone)/m_Button"));
        Assert.NotNull(TestGame.Find("ArenaReward(Clone)/m_ButtonRec"));
        Assert.Null(TestGame.Find("ArenaReward(Clone)/m_Button"));
        Assert.Equal("1", TestGame.LastSent("connector.battleHandler.getReward")["REWARDID"].ToString());
        Assert.Equal(diamonds + 20, TestGame.Player.Diamond);
    }

    const string SHOP = "connector.shopHandler.getArenaShopData";

    [Fact] // JOBS.md #49: the shop opens free with its goods named and the refresh price; a refresh and a purchase take their price and show the shop again; Close closes it
    public void ShopOpensFreeThenRefreshAndPurchaseTakeTheirPrice()
    {
        OpenMode("mBtnPVP", "ArenaPanel");
        PlayerInfo player = TestGame.Player;
        TestGame.Await(SHOP, () => TestGame.Click("ArenaPanel/ShopButton"));
        TestGame.WaitFor("ArenaShopPanel");
        Assert.Equal("0", TestGame.LastSent(SHOP)["REFRESH"].ToString());
        Assert.Equal(300, player.Diamond);
        Assert.Equal("0天1时0分", TestGame.Text("ArenaShopPanel/TimeLabel"));
        Assert.Equal("20", TestGame.Text("Arena_Item(Clone)/Cost"));
        Assert.Equal("进阶石", TestGame.Text("Arena_Item(Clone)/Name"));
        Assert.Equal("10", TestGame.Text("ArenaShopPanel/CostLabel"));
        Assert.Equal("50", TestGame.Text("ArenaShopPanel/CurrencyLabel"));

        TestGame.Await(SHOP, () => TestGame.Click("ArenaShopPanel/RefreshButton"));
        Assert.Equal("1", TestGame.LastSent(SHOP)["REFRESH"].ToString());
        Assert.Equal(290, player.Diamond);
        int items = ManagerHelper.GetGameDataManager().GetItemDataByKeyId(2001).Num;
        TestGame.Await("connector.shopHandler.buyArenaGoods", () => TestGame.Click("Arena_Item(Clone)/BuyButton"));
        Engine.RunFrame();
        Assert.Equal("1", TestGame.LastSent("connector.shopHandler.buyArenaGoods")["GOODSID"].ToString());
        Assert.Equal(items + 1, ManagerHelper.GetGameDataManager().GetItemDataByKeyId(2001).Num);
        Assert.Equal("30", TestGame.Text("ArenaShopPanel/CurrencyLabel"));
        Assert.NotNull(TestGame.Find("Arena_Item(Clone)/Sold"));
        Assert.Null(TestGame.Find("Arena_Item(Clone)/BuyButton"));

        TestGame.Click("ArenaShopPanel/CloseButton");
        Engine.RunFrame();
        Assert.Null(TestGame.Find("ArenaShopPanel"));
    }

    [Fact] // JOBS.md #50: Fight lists the matched opponents; a tap on one (马超, no friend) learns that player; the fight goes out against them, spends stamina, and is won and settled back to the arena
    public void MatchedOpponentIsTheOneFought()
    {
        OpenMode("mBtnPVP", "ArenaPanel");
        TestGame.Await("connector.battleHandler.getArenaOpponent", () => TestGame.Click("ArenaPanel/FightButton"));
        Assert.Equal("张飞", TestGame.Text("MatchPanel/Grid/ArenaPlayerInfo(Clone)#1/m_rankName"));
        Assert.Equal("马超", TestGame.Text("ArenaPlayerInfo(Clone)#2/m_rankName"));
        Assert.Equal("1200", TestGame.Text("ArenaPlayerInfo(Clone)#2/m_RankScore"));

        TestGame.Click("ArenaPlayerInfo(Clone)#2/m_headIcon");
        StartFight();
        Assert.Equal("10005", TestGame.LastSent("connector.arenaHandler.realizePlayerInfo")["AIM"].ToString());
        Assert.Equal("10005", TestGame.LastSent("connector.battleHandler.entryPVP")["OPPONENT"].ToString());
        Assert.Equal(PVPFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);

        FightTests.Fight("OtherSettle", true);
        Assert.Equal("10005", TestGame.LastSent("connector.arenaHandler.checkoutArena")["ENEMYID"].ToString());
        Assert.Equal("1", TestGame.LastSent("connector.arenaHandler.checkoutArena")["ISWIN"].ToString());
        TestGame.Click("OtherSettle");
        Assert.Equal("4[ACD3F4]/10[-]", TestGame.WaitFor("ArenaPanel").GetComponent<ArenaPlayerCurrency>().powLabel.text);
    }

    [Fact] // JOBS.md #51: a rival's head opens the rival's room (no fight or help); a friend's head the friend's room, with the fight
    public void RankHeadsOpenTheRivalsOrTheFriendsRoom()
    {
        OpenMode("mBtnPVP", "ArenaPanel");
        using (TestGame.Answer("connector.friendHandler.entryFriendRoom", "{\"teamList\": [], \"playerName\": \"马超\", \"friendId\": 10005}"))
        {
            TestGame.Await("connector.friendHandler.entryFriendRoom", () => TestGame.Click("EarthRanking(Clone)#2/m_headIcon"));
        }
        FriendLobbyController room = TestGame.WaitFor("FriendFightPanel").GetComponent<FriendLobbyController>();
        Assert.Equal("10005", TestGame.LastSent("connector.friendHandler.entryFriendRoom")["FRIENDID"].ToString());
        Assert.Equal("马超", room.playerName.text);
        Assert.Equal(NoFriend.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
        Assert.False(room.m_fightBut.activeSelf);
        Assert.False(room.m_helpBut.activeSelf);

        TestGame.Click("FriendFightPanel/ReturnButton");
        TestGame.WaitFor("ArenaPanel");
        TestGame.Await("connector.friendHandler.entryFriendRoom", () => TestGame.Click("FriendRanking(Clone)#2/m_headIcon"));
        Assert.Equal("关羽", TestGame.WaitFor("FriendFightPanel").GetComponent<FriendLobbyController>().playerName.text);
        Assert.Equal("10003", TestGame.LastSent("connector.friendHandler.entryFriendRoom")["FRIENDID"].ToString());
        Assert.Equal(FriendFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
        Assert.NotNull(TestGame.Find("FriendFightPanel/m_fightBut"));
    }

    [Fact] // JOBS.md #43: the track PVP button says it is to come; a pushed track match is kept with its opponent
    public void TrackPvpIsToComeAndAPushedMatchKeepsTheOpponent()
    {
        OpenMode("TrackPVPButton", null);
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("敬请期待", TestGame.MessageBox());

        TestGame.Await("onTrackPVPBattleData", () => TestGame.Server.Push("onTrackPVPBattleData",
            "{\"code\": 200, \"errcode\": -1, \"data\": {\"BattleId\": 9, \"Players\": [{\"Id\": 10001, \"Name\": \"我\"}, {\"Id\": 10002, \"Name\": \"张飞\"}]}}"));
        Assert.Equal(9, ManagerHelper.GetGameDataManager().GetTrackPVPBattleData().BattleId);
        Assert.Equal("张飞", ManagerHelper.GetGameDataManager().GetOpponentData().Name);
    }

    [Fact] // JOBS.md #52: the endless screen ranks the player among friends, opens and closes its intro; Fight goes to the prepare screen while tries are left
    public void EndlessRanksThePlayerAmongFriendsAndFightsWhileTriesAreLeft()
    {
        EndLessController endless = OpenMode("mBtnEndless", "EndLessPanel").GetComponent<EndLessController>();

        Assert.Equal("2", Label(endless.myRankShow));
        Assert.Equal("1200", Label(endless.myScoreShow));
        Assert.Equal("1", endless.m_countLabel.text);
        Assert.Matches(new Regex("^[0-7]天[0-2][0-9]时[0-5][0-9]分$"), endless.countDown.text);
        Assert.Equal("张飞", TestGame.Text("EndLessRanking(Clone)#1/m_rankName"));
        Assert.Equal("3000", TestGame.Text("EndLessRanking(Clone)#1/m_RankScore"));
        Assert.NotEqual(TestGame.Find("EndLessRanking(Clone)#1").transform.localPosition, TestGame.Find("EndLessRanking(Clone)#2").transform.localPosition);
        Assert.False(endless.boxEmpty.activeSelf);

        TestGame.Click("EndLessPanel/IntroduceButton");
        TestGame.Click("IntroducePanel/CloseButton");
        Assert.False(endless.IntroducePanel.activeSelf);
        TestGame.Click("EndLessPanel/FightButton");
        TestGame.WaitFor("BattlePreparePanel");
        Assert.Equal(EndLessFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
    }

    [Fact] // JOBS.md #52: on a Monday before 05:00 the weekly countdown runs to 05:00 that morning
    public void EndlessCountdownOnEarlyMondayRunsToThatMorning()
    {
        TestGame.Login();
        // 1970-01-05 03:10, a Monday, on the server's clock.
        PlayerDataManager.GetInstance().SetServerLongTime(357000);
        EndLessController endless = OpenMode("mBtnEndless", "EndLessPanel", false).GetComponent<EndLessController>();
        Assert.Equal("0天01时50分", endless.countDown.text);
    }

    [Fact] // JOBS.md #52: with no tries left Fight only warns; Return leaves the mode for the PVP hub
    public void EndlessWithoutTriesOnlyWarnsAndReturnLeavesTheMode()
    {
        using (TestGame.Answer("connector.battleHandler.getEndlessData", "{\"curTime\": 0, \"friend\": [], \"myEndless\": {\"Score\": 0, \"Count\": 0}}"))
        {
            OpenMode("mBtnEndless", "EndLessPanel");
        }
        int sent = TestGame.Server.Requests.Count;
        TestGame.Click("EndLessPanel/FightButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("今日挑战次数已用完", TestGame.MessageBox());
        Assert.Equal(sent, TestGame.Server.Requests.Count);

        TestGame.Click("EndLessPanel/ReturnButton");
        TestGame.WaitFor("InstancePVPPanel");
        Assert.Equal(NoneFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
    }

    [Fact] // JOBS.md #54, #84: the boss screen shows the standing, countdown, ranking, rank rewards and skill, each list's info box; the panels close; Fight goes to the prepare screen
    public void BossScreenShowsTheStandingAndFightsWhileOpen()
    {
        TestGame.Login();
        long end = PlayerDataManager.GetInstance().GetServerCurrentTime() + 90090;
        BossFightController boss;
        using (TestGame.Answer("connector.battleHandler.getBossData", "{\"bossInfo\": {\"Id\": 1, \"BossId\": 1, \"Flag\": 1, \"Duration\": " + end + "}, \"myBoss\": {\"Rank\": 3, \"Harm\": 5000, \"Count\": 1}, "
            + "\"rankList\": [{\"PlayerId\": 10002, \"Nick\": \"张飞\", \"HeadId\": 2, \"Lv\": 5, \"Rank\": 0, \"Score\": 9000}, {\"PlayerId\": 10003, \"Nick\": \"关羽\", \"HeadId\": 3, \"Lv\": 6, \"Rank\": 1, \"Score\": 7000}]}"))
        {
            boss = OpenMode("mBtnBoss", "BossFightPanel", false).GetComponent<BossFightController>();
        }

        Assert.Equal("4", Label(boss.myRankShow));
        Assert.Equal("5000", Label(boss.myScoreShow));
        Assert.Equal("挑战剩余时间", boss.m_timeLable.text);
        Assert.Equal("1天1时1分", boss.countDown.text);
        Assert.Equal("BossBackground1", boss.m_backGround.mainTexture.name);

        TestGame.Click("BossFightPanel/RankButton");
        Assert.Equal("张飞", TestGame.Text("Rank0/m_rankName"));
        Assert.Equal("2", TestGame.Text("Rank1/m_Rank"));
        TestGame.Click("m_rankBossPanel/InfoButton");
        TestGame.Click("BossHarmInfo(Clone)/ConfirmButton");
        TestGame.Click("m_rankBossPanel/CloseButton");
        Assert.False(boss.m_rankBossPanel.activeSelf);

        TestGame.Click("BossFightPanel/RewardButton");
        Assert.Equal("1~10", TestGame.Text("Reward0/ValueText"));
        Assert.Equal("100", TestGame.Text("Reward0/Node0/Diamond/Num"));
        Assert.Null(TestGame.Find("Reward0/Node2"));
        Assert.Equal("51~", TestGame.Text("Reward2/ValueText"));
        TestGame.Click("m_rankRewardPanel/InfoButton");
        TestGame.Click("BossRewardInfo(Clone)/ConfirmButton");
        TestGame.Click("m_rankRewardPanel/CloseButton");
        Assert.False(boss.m_rankRewardPanel.activeSelf);

        TestGame.Click("BossFightPanel/SkillButton");
        UIMessageBox skill = TestGame.Find("BossSkillInfo(Clone)").GetComponent<UIMessageBox>();
        Assert.Equal(ManagerHelper.GetDBDataManager().GetPropSkillData(1).Name, skill.lableTop.text);

        TestGame.Click("BossFightPanel/FightButton");
        TestGame.WaitFor("BattlePreparePanel");
        Assert.Equal(BossFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
    }

    static int BossRequests()
    {
        return TestGame.Server.Requests.FindAll(r => r.Route == "connector.battleHandler.getBossData").Count;
    }

    [Fact] // JOBS.md #54: a boss past its time asks for the boss data once more, and Fight out of time only warns
    public void BossPastItsTimeAsksOnceMoreAndFightOnlyWarns()
    {
        using (TestGame.Answer("connector.battleHandler.getBossData", "{\"bossInfo\": {\"Id\": 1, \"BossId\": 1, \"Flag\": 2, \"Duration\": 0}, \"myBoss\": {\"Rank\": -1, \"Harm\": 0, \"Count\": 1}, \"rankList\": []}"))
        {
            int before = BossRequests();
            BossFightController boss = OpenMode("mBtnBoss", "BossFightPanel").GetComponent<BossFightController>();
            TestGame.RunUntil(() => BossRequests() == before + 2);
            Engine.Wait(1.5f);
            Assert.Equal(before + 2, BossRequests());
            Assert.Equal("--", Label(boss.myRankShow));
            Assert.Equal("结果公示时间", boss.m_timeLable.text);
        }
        int sent = TestGame.Server.Requests.Count;
        TestGame.Click("BossFightPanel/FightButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("当前不在挑战时间内", TestGame.MessageBox());
        Assert.Equal(sent, TestGame.Server.Requests.Count);
    }

    [Fact] // JOBS.md #56: a special copy's Buy buys entries; its bought count and the diamonds show the reply
    public void BuyingSpecialEntriesShowsTheNewDiamonds()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnCopiesBattle");
        TestGame.WaitFor("InstancePanel");
        TestGame.Click("InstancePanel/m_SpecialBut");
        TestGame.WaitFor("SpecialLevelPanel");
        Assert.Equal("300", TestGame.Text("SpecialLevelPanel/DiamondLabel"));

        TestGame.Await("connector.battleHandler.buyEntrySpecialCopies", () => TestGame.Click("Copy101/BuyButton"));
        Assert.Equal("101", TestGame.LastSent("connector.battleHandler.buyEntrySpecialCopies")["COPIESID"].ToString());
        Assert.Equal("280", TestGame.Text("SpecialLevelPanel/DiamondLabel"));
        Assert.Equal("1", TestGame.Text("Copy101/Bought"));
    }
}
