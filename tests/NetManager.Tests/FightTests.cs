using System.Collections.Generic;
using System.Text.Json.Nodes;
using Fight;
using LuaFramework;
using UnityEngine;
using Xunit;

/// <summary>The fight: its entry, the HUD and battlefield the Fight panel holds, and its settle.</summary>
public class FightTests : GameTest
{
    // Seed: soldiers 1 (刀盾兵 500101) and 2 (弓箭手 500201) in team A; LogIn puts 3 (骑兵 501101) in team B.
    const string STAGE_ENTRY = "{\"battleId\": 77, \"keyId\": 1, \"power\": {\"type\": 0, \"num\": 9}, \"friendSoldier\": [{\"KeyId\": 500201, \"Id\": 40, \"MaxLv\": 10, \"Star\": 1, \"Level\": 3, \"IsTeam\": 0}], \"opponent\": null, \"skillUseNum\": 0}";
    const string PVP_ENTRY = "{\"battleId\": 4, \"enemyInfo\": {\"Id\": 20002, \"Nick\": \"张飞\"}, \"treasure\": [], \"enemyS\": [{\"KeyId\": 500101, \"Id\": 11, \"MaxLv\": 10, \"Level\": 4, \"Evolve\": 0}], \"friendSoldier\": [], \"power\": {\"type\": 1, \"num\": 4}}";

    static void LogIn()
    {
        TestGame.Login();
        TestGame.Player.BTeamList = new List<int> { 3, -1, -1, -1, -1 };
    }

    /// <summary>Chooses the mode and stage, sets what the prepare screens set, sends its entry and runs until the reply is handled.</summary>
    static Battle Enter(string mode, string route, string reply, int stage = 1)
    {
        PlayerDataManager.GetInstance().SetBattleStageID(stage);
        FightDataManager.Instance().SetBattle(mode);
        Battle battle = FightDataManager.Instance().CurrentBattle;
        battle.Reset(stage);
        battle.SupportPlayerID = 10009;
        battle.PropSkills = new List<int> { 3 };
        battle.FriendId = 10002;
        TestGame.Await(route, battle.SendRequest, reply);
        return battle;
    }

    /// <summary>
    /// Ends the fight as the HUD does, runs until its reply (reply, or the seeded one) opens the
    /// settle screen and gives what the server saw.
    /// </summary>
    static JsonObject Settle(bool win, string route, string reply = null)
    {
        GameObject last = TestGame.Find("BattleSettlePanel");
        TestGame.Await(route, () => BattleUIController.Instance.SettleMement(win), reply);
        TestGame.RunUntil(() => TestGame.Find("BattleSettlePanel") != last);
        return TestGame.LastSent(route);
    }

    [Fact] // JOBS.md #31-#33: the chosen mode sends its entry with the chosen prop skills and support, and the reply fills the fight data
    public void StageEntrySendsTheChoicesAndItsReplyFillsTheFight()
    {
        LogIn();
        Enter(NormalFight.Name, "connector.battleHandler.entryCopies", STAGE_ENTRY);

        JsonObject sent = TestGame.LastSent("connector.battleHandler.entryCopies");
        Assert.Equal("1", sent["COPIESID"].ToString());
        Assert.Equal("10009", sent["FRIEND"].ToString());
        Assert.Equal("[3]", sent["PROPS"].ToJsonString());
        FightData fight = FightData.GetInstance();
        Assert.Equal(1, fight.FightInfo.BattleId);
        Assert.Equal(77, PlayerDataManager.GetInstance().battleId.Value);
        Assert.Equal(9, TestGame.Player.CurPower);
        Assert.Equal(new[] { 1, 2 }, new[] { fight.LocalPlayer.TeamAList[0].id, fight.LocalPlayer.TeamAList[1].id });
        Assert.Null(fight.LocalPlayer.TeamAList[2]);
        Assert.Equal(40, fight.LocalPlayer.SupportList[0].id);
        Assert.Null(fight.OtherPlayer);
        Assert.Equal(3, LocalPlayer.Instance.GetBattleSoldier(5).Soldier.id);
    }

    [Fact] // JOBS.md #33, #50: an arena entry names the opponent, whose team becomes the other side
    public void ArenaEntryNamesTheOpponentAndFillsTheOtherSide()
    {
        LogIn();
        Enter(PVPFight.Name, "connector.battleHandler.entryPVP", PVP_ENTRY);

        JsonObject sent = TestGame.LastSent("connector.battleHandler.entryPVP");
        Assert.Equal("10002", sent["OPPONENT"].ToString());
        Assert.Equal("10009", sent["FRIEND"].ToString());
        FightData fight = FightData.GetInstance();
        Assert.Equal(FightData.GetPVPCopiesID, fight.FightInfo.BattleId);
        Assert.Equal(20002, fight.OtherPlayer.Info.Id);
        Assert.Equal(11, fight.OtherPlayer.TeamAList[0].id);
        Assert.Equal(4, TestGame.Player.SpPower);
    }

    [Fact] // JOBS.md #32: choosing the current mode again keeps what was set on it; another starts afresh
    public void ChoosingTheSameModeKeepsItAndAnotherStartsAfresh()
    {
        TestGame.Boot();
        FightDataManager.Instance().SetBattle(FriendFight.Name);
        FightDataManager.Instance().CurrentBattle.LastScene = GameScene.Arena;
        FightDataManager.Instance().SetBattle(FriendFight.Name);
        Assert.Equal(GameScene.Arena, FightDataManager.Instance().CurrentBattle.LastScene);

        FightDataManager.Instance().SetBattle(EndLessFight.Name);
        Assert.Equal(1, FightDataManager.Instance().CurrentBattle.CostType);
        FightDataManager.Instance().SetBattle(FriendFight.Name);
        Assert.Equal(GameScene.Friend, FightDataManager.Instance().CurrentBattle.LastScene);
    }

    static T Part<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>The fight HUD as the Fight panel wires it: pause, food, tower skill, five barracks and the win/lose banner.</summary>
    static BattleUIController Hud()
    {
        GameObject panel = new GameObject("FightPanel");
        panel.SetActive(false);
        BattleUIController ui = panel.AddComponent<BattleUIController>();
        ui.m_NormalBattle = new GameObject("NormalBattle");
        ui.m_SoldierPropmtTip = new GameObject("SoldierTip");
        ui.m_SoldierPropmtTip.SetActive(false);
        ui.m_Pause = Part<Pause>(panel, "Pause");
        ui.m_Pause.m_PausePanel = new GameObject("PausePanel");
        ui.m_Pause.m_PausePanel.SetActive(false);
        ui.m_Food = Part<FoodDisplay>(panel, "Food");
        ui.m_Food.m_FoodLabel = Part<UILabel>(panel, "FoodLabel");
        ui.m_Food.m_FoodBar = Part<UIProgressBar>(panel, "FoodBar");
        ui.m_TowerSkill = Part<TowerSkillDisplay>(panel, "TowerSkill");
        ui.m_TowerSkill.m_CDMask = new GameObject("CDMask");
        ui.m_AutoSprite = Part<UISprite>(panel, "Auto");
        for (int i = 0; i < 5; i++)
        {
            ProduceSoldierFrame barrack = Part<ProduceSoldierFrame>(panel, "Barrack" + i);
            barrack.m_Index = i;
            barrack.m_HeadSprite = Part<UISprite>(barrack.gameObject, "Head");
            barrack.m_FoodLabel = Part<UILabel>(barrack.gameObject, "Food");
            ui.m_BarrackList.Add(barrack);
        }
        Win win = Part<Win>(panel, "Win");
        win.m_Wintext = Part<SkeletonAnimation>(panel, "WinText").gameObject;
        win.m_Losetext = Part<SkeletonAnimation>(panel, "LoseText").gameObject;
        win.m_Background = new GameObject("Background");
        ui.m_WinObj = win.gameObject;
        panel.SetActive(true);
        Engine.RunFrame();
        return ui;
    }

    /// <summary>The battlefield as the Fight panel holds it: TowerManager with its wall and tower templates, wearing spine skins or not.</summary>
    static GameObject Field(bool skins)
    {
        GameObject field = new GameObject("Field");
        field.SetActive(false);
        TowerManager towers = field.AddComponent<TowerManager>();
        towers.m_CityWall = new GameObject("CityWall");
        towers.m_CityWall.AddComponent<CityWall>();
        towers.m_CityWall.AddComponent<MeshRenderer>();
        towers.m_Tower = new GameObject("Tower");
        towers.m_Tower.AddComponent<Tower>();
        towers.m_FoodTower = new GameObject("FoodTower");
        towers.m_FoodTower.AddComponent<FoodTower>();
        towers.m_EndLessTower = new GameObject("EndLessTower");
        if (skins)
        {
            foreach (GameObject template in new[] { towers.m_CityWall, towers.m_Tower, towers.m_FoodTower }) template.AddComponent<SkeletonAnimation>();
        }
        field.SetActive(true);
        Engine.RunFrame();
        return field;
    }

    [Fact] // JOBS.md #34, #37: the barracks send the team's soldiers while there is food for them
    public void BarracksSpendFoodOnTheTeamInUse()
    {
        LogIn();
        Enter(NormalFight.Name, "connector.battleHandler.entryCopies", STAGE_ENTRY);
        BattleUIController ui = Hud();
        Assert.True(ui.m_NormalBattle.activeSelf);
        Assert.Equal("0/10", ui.m_Food.m_FoodLabel.text);
        Assert.False(ui.m_BarrackList[2].gameObject.activeSelf);

        Assert.True(UICamera.Click(ui.m_BarrackList[0].gameObject));
        Assert.Empty(LocalPlayer.Instance.m_FieldList);
        Engine.Wait(5.1f);
        Assert.True(ui.m_SoldierPropmtTip.activeSelf);

        LuaHelper.SetPlayerFood(6.0f);
        UICamera.Click(ui.m_BarrackList[0].gameObject);
        Engine.RunFrame();
        Assert.Equal("4/10", ui.m_Food.m_FoodLabel.text);
        Assert.False(ui.m_SoldierPropmtTip.activeSelf);

        // Lua turns barrack 0 to team B: 骑兵, 4 food; 弓箭手 in barrack 1 costs 3.
        LuaHelper.FightSoldierChangeTeam(0);
        UICamera.Click(ui.m_BarrackList[0].gameObject);
        UICamera.Click(ui.m_BarrackList[1].gameObject);
        Assert.Equal(new[] { 500101, 501101 }, LocalPlayer.Instance.m_FieldList.ConvertAll(s => s.BaseData.Id));
        Assert.Equal(0.0f, LocalPlayer.Instance.Food);
    }

    [Fact] // JOBS.md #34: pause stops time and gives back the speed the fight had
    public void PauseStopsTimeAndResumesAtTheFightSpeed()
    {
        LogIn();
        Enter(NormalFight.Name, "connector.battleHandler.entryCopies", STAGE_ENTRY);
        BattleUIController ui = Hud();
        LuaHelper.SetTimeScale(2.0f);
        UICamera.Click(ui.m_Pause.gameObject);
        Assert.Equal(0.0f, Time.timeScale);
        Assert.True(ui.m_Pause.m_PausePanel.activeSelf);
        UICamera.Click(ui.m_Pause.gameObject);
        Assert.Equal(2.0f, Time.timeScale);
    }

    [Fact] // JOBS.md #38, #39, #40: a stage end sends the settlement with what happened; a loss gives nothing, a frontier win its level, gold, stars and fragment
    public void StageSettleSendsWhatHappenedAndItsReplyIsStored()
    {
        using (TestGame.Answer("connector.itemHandler.sendPlayerTreasure", "[]"))
        {
            LogIn();
        }
        PlayerInfo player = TestGame.Player;
        player.DupNow = 2;
        int gold = player.Gold;
        string reply = "{\"BattleType\": 1, \"IsWin\": 1, \"Fragment\": 101, \"Star\": 3, \"SettleData\": {\"Player\": {\"Type\": 1, \"Level\": 6, \"Exp\": 150, \"MaxPower\": 60}, "
            + "\"Reward\": [{\"Type\": 3, \"KeyId\": 0, \"Num\": 50, \"BackId\": -1}], \"Soldiers\": []}}";
        string entry = STAGE_ENTRY.Replace("\"keyId\": 1", "\"keyId\": 2");
        Enter(NormalFight.Name, "connector.battleHandler.entryCopies", entry, 2);
        Hud();
        Assert.Equal("0", Settle(false, "connector.battleHandler.settlement", "{\"BattleType\": 1, \"IsWin\": 0, \"Fragment\": 101, \"Star\": 3, \"SettleData\": {\"Player\": {\"Type\": 1, \"Level\": 5, \"Exp\": 20}, \"Reward\": [], \"Soldiers\": []}}")["ISWIN"].ToString());
        Assert.Equal(2, PlayerDataManager.GetInstance().GetNormalCopiesData(2).star);
        Assert.Empty(PlayerDataManager.GetInstance().GetTreasures());
        Assert.Equal(2, player.DupNow);

        Enter(NormalFight.Name, "connector.battleHandler.entryCopies", entry, 2);
        Hud();
        player.PropSk3 = 2;
        FightData.GetInstance().UseSkillList.Add(3);
        JsonObject sent = Settle(true, "connector.battleHandler.settlement", reply);
        Assert.Equal("1", sent["ISWIN"].ToString());
        Assert.Equal("2", sent["KEYID"].ToString());
        Assert.Equal("77", sent["BATTLEID"].ToString());
        Assert.Equal("10009", sent["FRIEND"].ToString());
        Assert.Equal("[3]", sent["PROPS"].ToJsonString());

        BattleResult result = PlayerDataManager.GetInstance().BattleResult.Value;
        Assert.Equal(BattleType.Battle, result.Type);
        Assert.Equal(1, result.IsWin);
        Assert.True(FightData.GetInstance().m_isLeftWin);
        Assert.Equal(1, player.PropSk3);
        // Level 5 needs 500 exp and level 6 600: 20 was 4 %, 150 is 25 %.
        Assert.Equal(5, result.PlayerOldLevel);
        Assert.Equal(0.04f, result.PlayerOldExpPercent);
        Assert.Equal(60, result.SettlePlayer.MaxPower);
        Assert.Equal(6, player.Level);
        Assert.Equal(0.25f, PlayerDataManager.GetInstance().GetPlayerExpPercent());
        Assert.Equal(gold + 50, player.Gold);
        Assert.Equal(3, PlayerDataManager.GetInstance().GetNormalCopiesData(2).star);
        Assert.Equal(101, result.TreasureID);
        Assert.Equal(101, PlayerDataManager.GetInstance().GetTreasures()[0].Fr1Id);
        Assert.Equal(3, player.DupNow);
    }

    [Fact] // JOBS.md #39, #56: a special copy win uses one entry of that copy only, and makes no star entry
    public void SpecialCopyWinUsesOneEntryOfThatCopyOnly()
    {
        using (TestGame.Answer("connector.battleHandler.getCopiesData", "{\"chapter\": [1], \"star\": [], \"specialInfo\": [{\"chapter\": 1, \"progress\": 101, "
            + "\"entry\": [{\"copiesId\": 101, \"hasEnt\": 1, \"buyCount\": 0}, {\"copiesId\": 102, \"hasEnt\": 0, \"buyCount\": 0}]}]}"))
        {
            LogIn();
        }
        Enter(SpecialFight.Name, "connector.battleHandler.entryCopies", STAGE_ENTRY, 101);
        Hud();
        Settle(true, "connector.battleHandler.settlement", "{\"BattleType\": 5, \"IsWin\": 1, \"Star\": 3, \"SettleData\": {\"Player\": {\"Type\": 1, \"Level\": 5, \"Exp\": 20}, \"Reward\": [], \"Soldiers\": []}}");

        Assert.Equal(2, PlayerDataManager.GetInstance().GetSpecialCopiesData(101).hasEnt);
        Assert.Equal(0, PlayerDataManager.GetInstance().GetSpecialCopiesData(102).hasEnt);
        Assert.Null(PlayerDataManager.GetInstance().GetNormalCopiesData(101));
    }

    [Fact] // JOBS.md #38, #39, #53: an endless loss sends the score and waves the fight reported
    public void EndlessLossSendsScoreAndWavesAndTheReplyCapsTheGold()
    {
        LogIn();
        Enter(EndLessFight.Name, "connector.battleHandler.entryEndless", STAGE_ENTRY);
        Hud();
        EventHelper.SendEventIntegralRefresh(15050);
        EventHelper.SendEventWaveRefresh(7);
        JsonObject sent = Settle(false, "connector.endlessHandler.checkoutEndless", "{\"BattleId\": 2, \"IsWin\": 0, \"Score\": 30000, \"Rank\": 2, \"SettleData\": {\"Player\": {\"Type\": 1, \"Level\": 5, \"Exp\": 0, \"MaxPower\": 60}, \"Reward\": [], \"Soldiers\": []}}");
        Assert.Equal("15050", sent["SCORE"].ToString());
        Assert.Equal("7", sent["COUNT"].ToString());
        Assert.Equal(240, PlayerDataManager.GetInstance().BattleResult.Value.RankGold);
        Assert.False(FightData.GetInstance().m_isLeftWin);
    }

    [Fact] // JOBS.md #38, #55: the boss settle counts the tower skill uses on top of the entry's
    public void BossSettleCountsTheTowerSkillUses()
    {
        LogIn();
        // The boss screen fetched the boss first.
        TestGame.Await("connector.battleHandler.getBossData", NetManager.BossDataReq.SendRequestBossShow);
        Enter(BossFight.Name, "connector.battleHandler.entryBoss", STAGE_ENTRY.Replace("\"skillUseNum\": 0", "\"skillUseNum\": 3"));
        BattleUIController ui = Hud();
        UICamera.Click(ui.m_TowerSkill.gameObject);
        UICamera.Click(ui.m_TowerSkill.gameObject);
        Engine.RunFrame();
        Assert.True(ui.m_TowerSkill.m_CDMask.activeSelf);
        EventHelper.SendEventIntegralRefresh(8000);

        JsonObject sent = Settle(true, "connector.bossHandler.checkoutBoss");
        Assert.Equal("8000", sent["SCORE"].ToString());
        Assert.Equal("4", sent["SKILLNUM"].ToString());
    }

    [Fact] // JOBS.md #38, #39, #50, #63: arena and friend settles name the opponent; the arena's reply pays its rank gold
    public void ArenaAndFriendSettlesNameTheOpponent()
    {
        LogIn();
        int gold = TestGame.Player.Gold;
        Enter(PVPFight.Name, "connector.battleHandler.entryPVP", PVP_ENTRY);
        Hud();
        JsonObject arena = Settle(false, "connector.arenaHandler.checkoutArena");
        Assert.Equal("20002", arena["ENEMYID"].ToString());
        Assert.Equal("0", arena["ISWIN"].ToString());
        Assert.Equal(BattleType.Arena, PlayerDataManager.GetInstance().BattleResult.Value.Type);
        Assert.Equal(gold + 50, TestGame.Player.Gold);

        Enter(FriendFight.Name, "connector.battleHandler.entryFriend", PVP_ENTRY);
        Hud();
        Assert.Equal("1", Settle(true, "connector.friendHandler.fightOver")["ISWIN"].ToString());
    }

    [Fact] // JOBS.md #35, #110: the walls and the copy's towers are built from the fight data and the tables, each wearing a clone of its spine art
    public void BattlefieldBuildsTheWallsAndTheCopysTowers()
    {
        LogIn();
        TestGame.Player.UpCityLv = 2;
        Enter(NormalFight.Name, "connector.battleHandler.entryCopies", STAGE_ENTRY);
        GameObject field = Field(false);

        CityWall left = RoleManager.Instance.CityWallL.GetComponent<CityWall>();
        CityWall right = RoleManager.Instance.CityWallR.GetComponent<CityWall>();
        Assert.Equal(5400, left.HP);
        Assert.Equal(Camp.Enemy, right.m_Camp);
        Assert.Equal((int)FightData.GetInstance().FightInfo.CityWalMaxHp, right.HP);
        Assert.Equal(-1.0f, RoleManager.Instance.CityWallR.transform.localScale.x);
        FoodTower food = field.GetComponentInChildren<FoodTower>();
        Assert.Equal(2, food.Food);
        Assert.Equal(new Vector3(-420, -60, 0), food.transform.localPosition);
        Tower[] all = field.GetComponentsInChildren<Tower>();
        Assert.Equal(new[] { 1000.0f, 1500.0f }, System.Array.ConvertAll(all, t => t.MaxHP));

        Object.Destroy(field);
        field = Field(true);
        SkeletonAnimation wall = RoleManager.Instance.CityWallL.GetComponent<SkeletonAnimation>();
        Assert.Equal("WallLeft1_SkeletonData(Clone)", wall.skeletonDataAsset.name);
        Assert.Equal("WallLeft1_Material(Clone)", wall.skeletonDataAsset.atlasAsset.materials[0].name);
        Assert.Equal(FightData.GetInstance().FightInfo.CityWallSkin + "_SkeletonData(Clone)", RoleManager.Instance.CityWallR.GetComponent<SkeletonAnimation>().skeletonDataAsset.name);
        foreach (Tower tower in field.GetComponentsInChildren<Tower>())
        {
            Assert.Equal(tower.Model.Skl + "_SkeletonData(Clone)", tower.GetComponent<SkeletonAnimation>().skeletonDataAsset.name);
        }
        // The loaded art itself is left as it was.
        AtlasAsset atlas = (AtlasAsset)Resources.Load("Fight/Animation/WallLeft1/WallLeft1_Atlas");
        Assert.NotSame(wall.skeletonDataAsset.atlasAsset.materials[0], atlas.materials[0]);
    }

    [Fact] // JOBS.md #36: the rage timer counts down, pulses under ten seconds and then plays the rage skill
    public void RageTimerPulsesThenPlaysTheRageSkill()
    {
        TestGame.Boot();
        GameObject go = new GameObject("RageBattle");
        go.SetActive(false);
        RageBattleState rage = go.AddComponent<RageBattleState>();
        rage.mTimeLabel = Part<UILabel>(go, "Time");
        rage.mTimeAnim = rage.mTimeLabel.gameObject.AddComponent<ActionManager>();
        rage.mlifeTime = 11;
        go.SetActive(true);

        Engine.Wait(1.5f);
        Assert.Equal("00:09", rage.mTimeLabel.text);
        Assert.Equal(Color.red, rage.mTimeLabel.color);
        // Each second the label jumps to 1.5 and shrinks back to 1 over half a second.
        Engine.Wait(0.6f);
        Assert.InRange(rage.mTimeLabel.transform.localScale.x, 1.3f, 1.5f);
        Engine.Wait(0.5f);
        Assert.Equal(1.0f, rage.mTimeLabel.transform.localScale.x, 3);
        Engine.Wait(8.0f);
        Assert.Equal("00:00", rage.mTimeLabel.text);
        Assert.DoesNotContain("Log: PlaySkill Friend 104", Logged);
        Engine.Wait(1.5f);
        Assert.Contains("Log: PlaySkill Friend 104", Logged);
    }
}
