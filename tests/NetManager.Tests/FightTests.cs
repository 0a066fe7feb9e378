using Fight;
using UnityEngine;
using Xunit;

/// <summary>The fight as a player fights it: from each mode's screen through the prepare, the HUD's taps, to the settle and back.</summary>
public class FightTests : GameTest
{
    const string SETTLEMENT = "connector.battleHandler.settlement";

    /// <summary>Logged in (at the seed's stage 3, or at dupNow), the stage map as the Lobby's copies button opens it.</summary>
    internal static void OpenMap(int dupNow = 0)
    {
        TestGame.Login();
        if (dupNow > 0) TestGame.Player.DupNow = dupNow;
        TestGame.Click("LobbyPanel/mBtnCopiesBattle");
        TestGame.WaitFor("InstancePanel");
    }

    /// <summary>Taps path once it can be tapped (a screen's intro may hold the taps back).</summary>
    static void Tap(string path)
    {
        TestGame.RunUntil(() => UICamera.CanClick(TestGame.Find(path)));
        TestGame.Click(path);
    }

    /// <summary>On the battle prepare: taps the items, Next and Start, and runs into the fight.</summary>
    static void Prepare(params string[] items)
    {
        TestGame.WaitFor("battleItemsSelect/NextButton");
        foreach (string item in items) TestGame.Click(item);
        TestGame.Click("NextButton");
        TestGame.Click("StartButton");
        TestGame.WaitFor("FightPanel");
    }

    /// <summary>Fights on, tapping the barracks each second when told to, until the settle screen shows path.</summary>
    internal static void Fight(string settle, bool tapBarracks)
    {
        TestGame.RunUntil(() =>
        {
            foreach (string barrack in new[] { "Barrack0", "Barrack1" })
            {
                if (tapBarracks && TestGame.Find(barrack) != null) Host.Screen.Tap(barrack);
            }
            Engine.Wait(1f);
            return TestGame.Find(settle) != null;
        }, 60);
        Engine.RunFrame();
    }

    /// <summary>Taps the win screen on: the seed's win levels the player up (5 to 6) and gives a treasure fragment, whose notice and view come first by taps; then the wheel, which it lets stop.</summary>
    static void StopTheWheel()
    {
        TestGame.Click("WinSettle");
        Assert.Equal("6", TestGame.Text("PlayerLevelUpNotice(Clone)/LevelLabel"));
        Tap("PlayerLevelUpNotice(Clone)/confirmButton");
        Assert.Equal("传国玉玺碎片一", TestGame.Text("RewardTreasureView(Clone)/name"));
        TestGame.Click("RewardTreasureView(Clone)/ConfirmButton");
        Assert.Null(TestGame.Find("RewardTreasureView(Clone)"));
        TestGame.WaitFor("m_LotteryView");
        Engine.Wait(4f);
    }

    [Fact] // JOBS.md #26-#28, #31-#35, #38-#41, #67, #69: the frontier stage, reached by its quest's go, won by tapping the barracks: win screen, the level-up notice and the treasure, the wheel stopping on the soldier won and its team button, the quests' mark in the Lobby, the map with the next stage opening
    public void AStageWonByTheBarracksShowsTheWinScreenTheWheelAndTheNextStage()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnTask");
        TestGame.WaitFor("TaskPanel");
        TestGame.Click("m_WrapContent/Row1/Node/m_rightTaskProgress");
        TestGame.WaitFor("InstancePanel");
        Tap("Level3/levelButton");
        TestGame.WaitFor("BattlePreparePanel");
        // Stage 3 drops 弓箭手, one star.
        Assert.Equal("Public_head_kuang_01", TestGame.Find("Drop1/spBack").GetComponent<UISprite>().spriteName);
        Assert.Null(TestGame.Find("Drop2"));
        int props = TestGame.Player.PropSk1;
        TestGame.WaitFor("battleItemsSelect/NextButton");
        TestGame.Click("Item1");
        TestGame.Click("NextButton");
        // 张飞's help: the entry reply's 骑兵 takes the first empty barrack.
        TestGame.Click("FriendSelectBox(Clone)#1");
        TestGame.Click("StartButton");
        TestGame.WaitFor("FightPanel");
        Assert.Equal("10002", TestGame.LastSent("connector.battleHandler.entryCopies")["FRIEND"].ToString());
        Assert.Equal("Soldier_5011_body_1", TestGame.Find("Barrack2/m_HeadSprite").GetComponent<UISprite>().spriteName);

        Assert.Equal("0/10", TestGame.Text("m_FoodLabel"));
        TestGame.Click("Barrack0");
        Assert.Null(TestGame.Find("FightPanel/Friend刀盾兵"));
        Engine.Wait(1.1f);
        Assert.Equal("2/10", TestGame.Text("m_FoodLabel"));
        Assert.NotNull(TestGame.Find("TowerHP/Right9"));
        TestGame.Click("Barrack0");
        Assert.Equal("0/10", TestGame.Text("m_FoodLabel"));
        Assert.NotNull(TestGame.Find("FightPanel/Friend刀盾兵"));
        Assert.NotNull(TestGame.Find("FightPanel/Enemy刀盾兵#2"));
        Engine.Wait(1.7f);
        TestGame.Click("Barrack2");
        Assert.NotNull(TestGame.Find("FightPanel/Friend骑兵"));
        TestGame.Click("PropSkill1");
        Assert.Null(TestGame.Find("PropSkill1"));
        Fight("WinSettle", true);

        Assert.Equal("1", TestGame.LastSent(SETTLEMENT)["ISWIN"].ToString());
        Assert.Equal("[1]", TestGame.LastSent(SETTLEMENT)["PROPS"].ToJsonString());
        Assert.Equal(props - 1, TestGame.Player.PropSk1);
        Assert.Equal(3, DataCollectionSystem.GetInstance().TaskOtherData.comCopies);
        StopTheWheel();
        Assert.Equal("Fight_diban_04", TestGame.Find("LotteryItem_5(Clone)/image").GetComponent<UISprite>().spriteName);
        TestGame.Click("m_LotteryView/m_TeamButton");
        TestGame.WaitFor("TeamPanel");
        TestGame.Click("TeamPanel/ReturnButton");
        TestGame.WaitFor("LobbyPanel");
        Assert.NotNull(TestGame.Find("LobbyPanel/mBtnTask/Prompt"));
        TestGame.Click("LobbyPanel/mBtnCopiesBattle");
        TestGame.WaitFor("InstancePanel");
        Engine.Wait(0.5f);
        Assert.NotNull(TestGame.Find("Level4/LevelUnlockAnim(Clone)"));
    }

    [Fact] // JOBS.md #39, #84, #106: a won fight whose settle the server refuses shows the error box, whose confirm resyncs the versions
    public void ARefusedSettleShowsTheErrorBoxWhoseConfirmResyncsTheVersions()
    {
        OpenMap();
        Tap("Level3/levelButton");
        Prepare();
        using (TestGame.Answer(SETTLEMENT, "null", 2))
        {
            Fight("InfoBox(Clone)", true);
        }
        Assert.Equal("金币不足\n点击返回大厅", TestGame.Text("InfoBox(Clone)/contentLabel"));
        int before = TestGame.Server.Requests.Count;

        TestGame.Await("connector.playerHandler.getDataVersion", () => TestGame.Click("InfoBox(Clone)/ConfirmButton"));
        Assert.Equal(new[] { "connector.playerHandler.getDataVersion" }, TestGame.RoutesSince(before));
    }

    [Fact] // JOBS.md #36, #42: an idle fight: at 0:00 the rage panel opens and the rage skill strikes; the left wall falls, and the lose screen's forge button leads to the equipment's forge and back to the Lobby
    public void AnIdleFightReachesTheRageThenLosesAndTheLoseScreenLeadsToTheForge()
    {
        OpenMap();
        Tap("Level1/levelButton");
        Prepare();
        TestGame.RunUntil(() =>
        {
            Engine.Wait(1f);
            return TestGame.Find("RageBattlePanel") != null;
        }, 60);

        Assert.Equal("00:00", TestGame.Text("mTimeLabel"));
        Role boss = TestGame.Find("Enemy骑兵").GetComponent<Role>();
        float hp = boss.HP;
        Engine.Wait(2.5f);
        Assert.True(boss.HP <= hp - 300);
        TestGame.Click("RageBattlePanel");
        Assert.Null(TestGame.Find("RageBattlePanel"));
        Fight("LoseSettle", false);

        Assert.Equal("0", TestGame.LastSent(SETTLEMENT)["ISWIN"].ToString());
        Assert.True(Host.Screen.TakesTap(TestGame.Find("LoseSettle/UpgradeButton")));
        TestGame.Click("LoseSettle/EvolveButton");
        TestGame.WaitFor("RecipePanel");
        Assert.Equal("青龙刀 Lv1", TestGame.Text("EquipmentItem#1/Name"));
        TestGame.Click("EquipmentItem#1/UpgradeButton");
        TestGame.RunUntil(() => TestGame.Text("EquipmentItem#1/Name") == "青龙刀 Lv2");
        TestGame.Click("RecipePanel/ReturnButton");
        TestGame.WaitFor("LobbyPanel");
    }

    [Fact] // JOBS.md #37, #42: the HUD's Lua taps: speed doubles the fight's time, food buys the upgrade once full, team sends team B (none here); the settle runs at x1 again, and the lose screen goes back to the map
    public void TheHudsSpeedFoodAndTeamTapsAndTheSettleAtNormalSpeed()
    {
        OpenMap();
        Tap("Level1/levelButton");
        Prepare();
        TestGame.Click("SpeedButton");
        Assert.Equal("x2", TestGame.Text("SpeedButton"));
        // 33 frames: 1.1 s of the player's time, 2.2 s of the fight's at x2.
        for (int i = 0; i < 33; i++) Engine.RunFrame();
        Assert.Equal("4/10", TestGame.Text("m_FoodLabel"));
        Engine.Wait(3.5f);
        TestGame.Click("FoodButton");
        Assert.Equal("0/20", TestGame.Text("m_FoodLabel"));
        TestGame.Click("TeamButton");
        Assert.Null(TestGame.Find("Barrack0"));
        Assert.NotNull(TestGame.Find("TeamButton/TeamChangeMask"));
        Fight("LoseSettle", false);
        Assert.Equal(1f, Time.timeScale);

        TestGame.Click("LoseSettle/ConfirmButton");
        TestGame.WaitFor("InstancePanel");
    }

    [Fact] // JOBS.md #30, #34, #39: a special copy from the special levels, won by auto battle, uses one entry and goes back to the special levels, whose switch leads to the stage map
    public void ASpecialCopyWonByAutoBattleUsesAnEntry()
    {
        OpenMap();
        Tap("InstancePanel/m_SpecialBut");
        TestGame.WaitFor("SpecialLevelPanel");
        Assert.Equal("进阶试炼", TestGame.Text("Copy101/Name"));
        Assert.Equal("0", TestGame.Text("Copy101/Entry"));
        TestGame.Click("Copy101");
        Prepare();
        TestGame.Click("m_AutoObject");
        Assert.Equal("Fight_icon_di_01", TestGame.Find("m_AutoSprite").GetComponent<UISprite>().spriteName);
        using (TestGame.Answer(SETTLEMENT, "{\"BattleType\": 5, \"IsWin\": 1, \"Star\": 3, \"SettleData\": {\"Player\": {\"Type\": 1, \"Level\": 5, \"Exp\": 20}, \"Reward\": [], \"Soldiers\": []}}"))
        {
            Fight("WinSettle", false);
        }

        TestGame.RunUntil(() =>
        {
            Host.Screen.Tap("WinSettle");
            Engine.Wait(1.1f);
            return TestGame.Find("SpecialLevelPanel") != null;
        });
        Engine.RunFrame();
        Assert.Equal("1", TestGame.Text("Copy101/Entry"));
        Assert.Null(TestGame.Find("SpecialLevelPanel/FriendStagePanel"));
        Tap("SpecialLevelPanel/m_SpecialBut");
        TestGame.WaitFor("InstancePanel");
    }

    [Fact] // JOBS.md #34: a battle with track data (battle 8) shows the track field in place of the normal one
    public void ABattleWithTrackDataShowsTheTrackField()
    {
        OpenMap();
        Tap("Level3/levelButton");
        using (TestGame.Answer("connector.battleHandler.entryCopies", "{\"battleId\": 8, \"keyId\": 8, \"power\": {\"type\": 0, \"num\": 39}, \"friendSoldier\": [], \"opponent\": null, \"skillUseNum\": 0, \"monster\": [[10001]]}"))
        {
            Prepare();
        }
        Engine.RunFrame();

        Assert.NotNull(TestGame.Find("FightPanel/TrackBattle").GetComponent<TrackController>());
        Assert.Null(TestGame.Find("FightPanel/m_NormalBattle"));
    }

    [Fact] // JOBS.md #27, #38, #41: the gold copy's prepare enters its fight; the kills' gold goes with the settlement; the wheel leads back to the map
    public void TheGoldCopyIsEnteredFromItsPrepareAndSettlesItsGold()
    {
        OpenMap(4);
        Tap("Level4/levelButton");
        TestGame.WaitFor("GoldFightPreparePanel");
        Assert.Equal("2", TestGame.Text("GoldFightPreparePanel/CountLabel"));
        TestGame.Click("GoldFightPreparePanel/StartButton");
        TestGame.WaitFor("GoldFightPanel");
        Fight("WinSettle", true);

        Assert.Equal("[]", TestGame.LastSent("connector.battleHandler.entryCopies")["PROPS"].ToJsonString());
        Assert.True(int.Parse(TestGame.LastSent(SETTLEMENT)["GOLD"].ToString()) >= 340);
        StopTheWheel();
        TestGame.Click("m_LotteryView/m_ConfirmButton");
        TestGame.WaitFor("InstancePanel");
    }

    [Fact] // JOBS.md #31, #32: the arena's prepare screen shows its own return, which leads back to the arena
    public void TheArenasPrepareLeadsBackToTheArena()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnPVPBattle");
        TestGame.WaitFor("mBtnPVP");
        TestGame.Click("mBtnPVP");
        TestGame.WaitFor("ArenaPanel");
        TestGame.Await("connector.battleHandler.getArenaOpponent", () => TestGame.Click("ArenaPanel/FightButton"));
        TestGame.Click("ArenaPlayerInfo(Clone)/m_headIcon");
        TestGame.WaitFor("battleItemsSelect/NextButton");
        TestGame.Click("NextButton");
        TestGame.Click("supportSelect/ReturnPVP");
        TestGame.WaitFor("ArenaPanel");
    }

    [Fact] // JOBS.md #34, #52, #53: an endless run scores its kills until the left wall falls, the HUD showing the wave and score; its settle shows the gold and goes back to the endless screen
    public void AnEndlessRunScoresItsKillsUntilTheWallFalls()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnPVPBattle");
        TestGame.WaitFor("mBtnEndless");
        TestGame.Click("mBtnEndless");
        TestGame.WaitFor("EndLessPanel");
        TestGame.Click("EndLessPanel/FightButton");
        Prepare();
        Assert.NotNull(TestGame.Find("FightPanel/m_EndLessTower"));
        TestGame.RunUntil(() =>
        {
            Engine.Wait(1f);
            return TestGame.Text("m_WaveObject/Label") == "2";
        });
        Assert.Equal("340", TestGame.Text("m_IntegalObject/Label"));
        Fight("OtherSettle", false);

        // Wave 1's 刀盾兵 (200 HP) and 弓箭手 (140) fell to the tower; wave 2's 骑兵 broke through.
        Assert.Equal("340", TestGame.LastSent("connector.endlessHandler.checkoutEndless")["SCORE"].ToString());
        Assert.Equal("2", TestGame.LastSent("connector.endlessHandler.checkoutEndless")["COUNT"].ToString());
        Assert.Equal("3", TestGame.Text("OtherSettle/GoldLabel"));
        TestGame.Click("OtherSettle");
        TestGame.WaitFor("EndLessPanel");
    }

    [Fact] // JOBS.md #54, #55: the boss fight scores the harm done to the boss, with the tower skill's uses
    public void TheBossFightScoresTheHarmDone()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnPVPBattle");
        TestGame.WaitFor("mBtnBoss");
        TestGame.Click("mBtnBoss");
        TestGame.WaitFor("BossFightPanel");
        TestGame.Click("BossFightPanel/FightButton");
        Prepare();
        TestGame.Click("m_TowerSkill");
        Engine.RunFrame();
        Assert.NotNull(TestGame.Find("m_TowerSkill/m_CDMask"));
        Fight("OtherSettle", false);

        Assert.True(int.Parse(TestGame.Text("OtherSettle/ScoreLabel")) > 80);
        Assert.Equal("4", TestGame.LastSent("connector.bossHandler.checkoutBoss")["SKILLNUM"].ToString());
        TestGame.Click("OtherSettle");
        TestGame.WaitFor("BossFightPanel");
    }

    [Fact] // JOBS.md #63: a friend fight from the friend's room against the opponent's soldiers, won and settled, back to the friends
    public void AFriendFightIsWonAgainstTheOpponentsSoldiers()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnFriend");
        TestGame.WaitFor("FriendPanel");
        TestGame.Click("FriendNew(Clone)#2/HeadIdValue");
        TestGame.WaitFor("FriendFightPanel");
        TestGame.Click("FriendFightPanel/m_fightBut");
        Prepare();
        Engine.Wait(1f);
        Assert.NotNull(TestGame.Find("FightPanel/Enemy弓箭手"));
        Fight("OtherSettle", true);

        Assert.Equal("10003", TestGame.LastSent("connector.battleHandler.entryFriend")["FRIENDID"].ToString());
        Assert.Equal("1", TestGame.LastSent("connector.friendHandler.fightOver")["ISWIN"].ToString());
        Assert.Equal("10003", TestGame.LastSent("connector.friendHandler.fightOver")["FRIENDID"].ToString());
        TestGame.Click("OtherSettle");
        TestGame.WaitFor("FriendPanel");
    }
}
