using System.Text.RegularExpressions;
using LuaFramework;
using UnityEngine;
using Xunit;

/// <summary>The PVP hub and its modes: arena, endless and world boss.</summary>
public class PvpTests : GameTest
{
    /// <summary>Lobby → PVP hub → a mode button, which asks for the mode's data and opens its panel (logging in first unless told not to).</summary>
    static GameObject OpenMode(string button, string panel, bool login = true)
    {
        if (login) TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnPVPBattle");
        TestGame.WaitFor("InstancePVPPanel");
        TestGame.Click("InstancePVPPanel/" + button);
        return panel == null ? null : TestGame.WaitFor(panel);
    }

    static string Label(Transform row, string child)
    {
        return row.FindChild(child).GetComponent<UILabel>().text;
    }

    static string Label(GameObject go)
    {
        return go.GetComponent<UILabel>().text;
    }

    [Fact] // JOBS.md #45, #46: the arena data fills the Arena screen: own standing, ranks, countdowns, season panel, stamina
    public void ArenaDataFillsTheArenaScreen()
    {
        ArenaController arena = OpenMode("mBtnPVP", "ArenaPanel").GetComponent<ArenaController>();

        Assert.Equal(TestGame.Player.Nick, arena.mNameLabel.text);
        Assert.Equal("1100", arena.mScoreLabel.text);
        Assert.Equal("6", arena.mRankLabel.text);
        Assert.Equal("Arena_Dan4", arena.mGradeSprite.spriteName);
        Assert.Equal("I", arena.mGradeLabel.text);
        // Settle time 0 is Thursday 00:00: four days, four hours and 59 minutes to Sunday 05:00.
        Assert.Equal("4天4时59分", arena.mCountDown.text);
        Assert.Equal("0天0时10分", arena.mShopTimeLabel.text);

        // World ranks shift up by one; friends are ranked by score.
        Transform world = arena.mEarthRankList.transform;
        Assert.Equal(2, world.childCount);
        Assert.Equal("张飞", Label(world.GetChild(0), "m_rankName"));
        Assert.Equal("2", Label(world.GetChild(0), "m_Rank"));
        Assert.Equal("Arena_Dan1", world.GetChild(0).FindChild("m_levelIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("Public_class3", world.GetChild(1).FindChild("m_rankIcon").GetComponent<UISprite>().spriteName);
        Transform friends = arena.mFriendRankList.transform;
        Assert.Equal(new[] { "张飞", "关羽" }, new[] { Label(friends.GetChild(0), "m_rankName"), Label(friends.GetChild(1), "m_rankName") });
        Assert.Equal("2", Label(friends.GetChild(1), "m_Rank"));

        // Season state 0: the panel names the grade.
        Assert.True(arena.m_Openobj.activeSelf);
        Assert.Equal("白银", Label(arena.m_Openobj.transform, "LabelValue"));
        Assert.Equal("当前段位", arena.m_DescTop.text);

        ArenaPlayerCurrency currency = arena.GetComponent<ArenaPlayerCurrency>();
        Assert.Equal("5[ACD3F4]/10[-]", currency.powLabel.text);
        Assert.Matches(new Regex("^[0-1][0-9]:[0-5][0-9]$"), currency.maxPowTag.text);

        Battle battle = FightDataManager.Instance().CurrentBattle;
        Assert.Equal(PVPFight.Name, battle.InstanceName);
        Assert.Equal(GameScene.Arena, battle.LastScene);
    }

    [Fact] // JOBS.md #47: the records show newest first, or the empty box; a revenge goes to the prepare screen
    public void RecordsShowNewestFirstAndRevengeGoesToPrepare()
    {
        ArenaController arena = OpenMode("mBtnPVP", "ArenaPanel").GetComponent<ArenaController>();
        TestGame.Await("connector.battleHandler.getArenaRecord", () => TestGame.Click("ArenaPanel/RecordButton"), "[]");
        Assert.True(arena.battleRecord.activeSelf);
        Assert.True(arena.boxEmpty.activeSelf);
        TestGame.Click("battleRecord/CloseButton");

        TestGame.Await("connector.battleHandler.getArenaRecord", () => TestGame.Click("ArenaPanel/RecordButton"), "[{\"Id\": 7, \"Time\": 100}, {\"Id\": 8, \"Time\": 600}]");
        Engine.RunFrame();
        Transform rows = arena.RecordScrollView.transform.FindChild("Grid");
        Assert.Equal(2, rows.childCount);
        Assert.False(arena.boxEmpty.activeSelf);
        ArenaRecordInfo newest = rows.GetChild(0).GetComponent<ArenaRecordInfo>();
        Assert.Equal(LuaHelper.DateToString(600), newest.m_TimeLabel.text);
        Assert.Equal(LuaHelper.DateToString(100), rows.GetChild(1).GetComponent<ArenaRecordInfo>().m_TimeLabel.text);

        Assert.True(UICamera.Click(newest.m_RevengeButton));
        TestGame.WaitFor("BattlePreparePanel");
        Assert.Equal("8", TestGame.LastSent("connector.battleHandler.revenge")["RECORDID"].ToString());
        Assert.Equal(PVPFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
    }

    [Fact] // JOBS.md #48: the rank rewards show as rows, or the empty box; a claim adds the items and marks the row received
    public void RewardClaimAddsTheItemsAndMarksTheRowReceived()
    {
        ArenaController arena = OpenMode("mBtnPVP", "ArenaPanel").GetComponent<ArenaController>();
        TestGame.Await("connector.battleHandler.getArenaRewardData", () => TestGame.Click("ArenaPanel/RewardButton"), "[]");
        Assert.True(arena.battleReward.activeSelf);
        Assert.True(arena.boxRewardEmpty.activeSelf);
        TestGame.Click("battleReward/CloseButton");

        TestGame.Await("connector.battleHandler.getArenaRewardData", () => TestGame.Click("ArenaPanel/RewardButton"));
        Engine.RunFrame();
        Assert.False(arena.boxRewardEmpty.activeSelf);
        ArenaRewardInfo row = arena.RewardScrollView.transform.FindChild("Grid").GetChild(0).GetComponent<ArenaRewardInfo>();
        Assert.True(row.m_Button.activeSelf);
        PlayerInfo player = TestGame.Player;
        int diamonds = player.Diamond;

        TestGame.Await("connector.battleHandler.getReward", () => Assert.True(UICamera.Click(row.m_Button)));
        Assert.True(row.m_ButtonRec.activeSelf);
        Assert.False(row.m_Button.activeSelf);
        Assert.Equal("1", TestGame.LastSent("connector.battleHandler.getReward")["REWARDID"].ToString());
        Assert.Equal(diamonds + 20, player.Diamond);
    }

    [Fact] // JOBS.md #49: the shop opens without charge; a paid refresh and a purchase take their price
    public void ShopOpensFreeThenRefreshAndPurchaseTakeTheirPrice()
    {
        OpenMode("mBtnPVP", "ArenaPanel");
        PlayerInfo player = TestGame.Player;
        TestGame.Await("connector.shopHandler.getArenaShopData", () => TestGame.Click("ArenaPanel/ShopButton"));
        TestGame.WaitFor("ArenaShopPanel");
        Assert.Equal("0", TestGame.LastSent("connector.shopHandler.getArenaShopData")["REFRESH"].ToString());
        Assert.Equal(300, player.Diamond);

        // The shop panel's refresh and buy buttons (Lua).
        TestGame.Await("connector.shopHandler.getArenaShopData", () => LuaNetworkHelper.SendRequestPvpShop(1));
        Assert.Equal(290, player.Diamond);
        int items = ManagerHelper.GetGameDataManager().GetItemDataByKeyId(2001).Num;
        TestGame.Await("connector.shopHandler.buyArenaGoods", () => LuaNetworkHelper.SendRequestPvpBuy(1));
        Assert.Equal("1", TestGame.LastSent("connector.shopHandler.buyArenaGoods")["GOODSID"].ToString());
        Assert.Equal(items + 1, ManagerHelper.GetGameDataManager().GetItemDataByKeyId(2001).Num);
        Assert.Equal(30, player.ArenaCurrency);
        Assert.Equal(1, ManagerHelper.GetGameDataManager().GetArenaShop(1).State);
    }

    [Fact] // JOBS.md #51: a rival's head opens the rival's room with the row kept for it
    public void RivalHeadOpensTheRivalsRoom()
    {
        ArenaController arena = OpenMode("mBtnPVP", "ArenaPanel").GetComponent<ArenaController>();
        Transform rival = arena.mEarthRankList.transform.GetChild(1);
        TestGame.Await("connector.friendHandler.entryFriendRoom", () => Assert.True(UICamera.Click(rival.FindChild("m_headIcon").gameObject)));
        FriendLobbyController room = TestGame.WaitFor("FriendFightPanel").GetComponent<FriendLobbyController>();

        Assert.Equal("10005", TestGame.LastSent("connector.friendHandler.entryFriendRoom")["FRIENDID"].ToString());
        Assert.Equal("马超", PlayerDataManager.GetInstance().GetRankBase().Nick);
        Assert.Equal(10005, PlayerDataManager.GetInstance().GetFriendInfoData().friendId);
        Assert.False(PlayerDataManager.GetInstance().isNotFriend.Value);
        Assert.Equal(NoFriend.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
        // Not a friend: no fight or help.
        Assert.False(room.m_fightBut.activeSelf);
        Assert.False(room.m_helpBut.activeSelf);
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

    [Fact] // JOBS.md #44: the PVP hub shows the open systems; a closed one is hidden, or shown locked and warns
    public void PvpHubShowsOpenSystemsAndLockedOnesThatWarn()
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
        Assert.True(hub.mBtnBoss.activeSelf);
        Assert.False(PublicTools.IsSystemOpenWithBox(11));
        Assert.True(PublicTools.IsSystemOpenWithBox(9));
        TestGame.Player.Level = 10;
        Assert.True(PublicTools.IsSystemOpenWithBox(11));
    }

    [Fact] // JOBS.md #52: the endless screen ranks the player among friends; Fight goes to the prepare screen while tries are left
    public void EndlessRanksThePlayerAmongFriendsAndFightsWhileTriesAreLeft()
    {
        EndLessController endless = OpenMode("mBtnEndless", "EndLessPanel").GetComponent<EndLessController>();

        Assert.Equal("2", Label(endless.myRankShow));
        Assert.Equal("1200", Label(endless.myScoreShow));
        Assert.Equal(TestGame.Player.Nick, Label(endless.myNameShow));
        Assert.Equal("1", endless.m_countLabel.text);
        Assert.Matches(new Regex("^[0-7]天[0-2][0-9]时[0-5][0-9]分$"), endless.countDown.text);
        Transform rows = endless.EarthScrollView.transform.FindChild("Grid");
        Assert.Equal(2, rows.childCount);
        Assert.Equal("张飞", Label(rows.GetChild(0).FindChild("m_rankName").gameObject));
        Assert.Equal("3000", Label(rows.GetChild(0).FindChild("m_RankScore").gameObject));
        Assert.False(endless.boxEmpty.activeSelf);
        Assert.Equal(GameScene.EndLess, FightDataManager.Instance().CurrentBattle.LastScene);

        TestGame.Click("EndLessPanel/FightButton");
        TestGame.WaitFor("BattlePreparePanel");
        Assert.Equal(EndLessFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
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

    [Fact] // JOBS.md #54: the boss screen shows the standing, countdown, ranking and skill; Fight goes to the prepare screen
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
        Assert.Equal("1", boss.m_countValue.text);
        Assert.Equal("挑战剩余时间", boss.m_timeLable.text);
        Assert.Equal("1天1时1分", boss.countDown.text);
        Assert.Equal("BossBackground1", boss.m_backGround.mainTexture.name);
        Assert.Equal(GameScene.BossFight, FightDataManager.Instance().CurrentBattle.LastScene);

        TestGame.Click("BossFightPanel/RankButton");
        Assert.True(boss.m_rankBossPanel.activeSelf);
        Transform rows = boss.m_bossrank.m_WrapContent.transform;
        Assert.Equal("张飞", Label(rows.GetChild(0).FindChild("m_rankName").gameObject));
        Assert.Equal("2", Label(rows.GetChild(1).FindChild("m_Rank").gameObject));

        // A reward row of the prefab's list: four reward slots.
        BossRewardEveryInfo reward = boss.m_reward.m_WrapContent.transform.Find("Reward0").gameObject.AddComponent<BossRewardEveryInfo>();
        for (int i = 0; i < 4; i++) reward.NodeInfo.Add(reward.transform.Find("Node" + i).gameObject);
        TestGame.Click("BossFightPanel/RewardButton");
        Assert.True(boss.m_rankRewardPanel.activeSelf);
        Assert.Equal("1~10", reward.ValueText.text);
        Assert.Equal("100", reward.NodeInfo[0].transform.FindChild("Diamond/Num").GetComponent<UILabel>().text);
        Assert.False(reward.NodeInfo[2].activeSelf);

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
}
