using System.Text.RegularExpressions;
using LuaFramework;
using UnityEngine;
using Xunit;

public class ArenaTests : GameTest
{
    /// <summary>Lobby → PVP hub → the arena button, which asks for the arena data and opens the Arena screen.</summary>
    static ArenaController OpenArena()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnPVPBattle");
        TestGame.WaitFor("InstancePVPPanel");
        TestGame.Click("InstancePVPPanel/mBtnPVP");
        return TestGame.WaitFor("ArenaPanel").GetComponent<ArenaController>();
    }

    static string Label(Transform row, string child)
    {
        return row.FindChild(child).GetComponent<UILabel>().text;
    }

    [Fact] // JOBS.md #45, #46: the arena data fills the Arena screen: own standing, ranks, countdowns, season panel, stamina
    public void ArenaDataFillsTheArenaScreen()
    {
        ArenaController arena = OpenArena();

        Assert.Equal(ManagerHelper.GetGameDataManager().GetPlayerInfo().Nick, arena.mNameLabel.text);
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
        ArenaController arena = OpenArena();
        using (TestGame.Answer("connector.battleHandler.getArenaRecord", "[]"))
        {
            TestGame.Await("connector.battleHandler.getArenaRecord", () => TestGame.Click("ArenaPanel/RecordButton"));
        }
        Assert.True(arena.battleRecord.activeSelf);
        Assert.True(arena.boxEmpty.activeSelf);
        TestGame.Click("battleRecord/CloseButton");

        using (TestGame.Answer("connector.battleHandler.getArenaRecord", "[{\"Id\": 7, \"Time\": 100}, {\"Id\": 8, \"Time\": 600}]"))
        {
            TestGame.Await("connector.battleHandler.getArenaRecord", () => TestGame.Click("ArenaPanel/RecordButton"));
        }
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
        ArenaController arena = OpenArena();
        using (TestGame.Answer("connector.battleHandler.getArenaRewardData", "[]"))
        {
            TestGame.Await("connector.battleHandler.getArenaRewardData", () => TestGame.Click("ArenaPanel/RewardButton"));
        }
        Assert.True(arena.battleReward.activeSelf);
        Assert.True(arena.boxRewardEmpty.activeSelf);
        TestGame.Click("battleReward/CloseButton");

        TestGame.Await("connector.battleHandler.getArenaRewardData", () => TestGame.Click("ArenaPanel/RewardButton"));
        Engine.RunFrame();
        Assert.False(arena.boxRewardEmpty.activeSelf);
        ArenaRewardInfo row = arena.RewardScrollView.transform.FindChild("Grid").GetChild(0).GetComponent<ArenaRewardInfo>();
        Assert.True(row.m_Button.activeSelf);
        PlayerInfo player = ManagerHelper.GetGameDataManager().GetPlayerInfo();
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
        OpenArena();
        PlayerInfo player = ManagerHelper.GetGameDataManager().GetPlayerInfo();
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
        ArenaController arena = OpenArena();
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
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnPVPBattle");
        TestGame.WaitFor("InstancePVPPanel");
        TestGame.Click("InstancePVPPanel/TrackPVPButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("敬请期待", TestGame.MessageBox());

        TestGame.Await("onTrackPVPBattleData", () => TestGame.Server.Push("onTrackPVPBattleData",
            "{\"code\": 200, \"errcode\": -1, \"data\": {\"BattleId\": 9, \"Players\": [{\"Id\": 10001, \"Name\": \"我\"}, {\"Id\": 10002, \"Name\": \"张飞\"}]}}"));
        Assert.Equal(9, ManagerHelper.GetGameDataManager().GetTrackPVPBattleData().BattleId);
        Assert.Equal("张飞", ManagerHelper.GetGameDataManager().GetOpponentData().Name);
    }
}
