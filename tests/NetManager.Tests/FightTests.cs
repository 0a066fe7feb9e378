using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Fight;
using LuaFramework;
using LuaFramework.Manager;
using NetManager;
using UnityEngine;
using Xunit;

public class FightTests : GameTest, IDisposable
{
    readonly GameServer.Server m_Server = new GameServer.Server();
    readonly GameObject m_GameManager;
    readonly PlayerInfo m_Player;

    /// <summary>
    /// The managers the fight uses, a player with 刀盾兵 (id 1) and 弓箭手 (id 2) in team A and
    /// 骑兵 (id 3) in team B, and the game connected to the game server stand-in.
    /// </summary>
    public FightTests()
    {
        s_Logged = Logged;
        // Screens of earlier tests were never destroyed: their listeners go.
        EventDispatcher.GetInstance().RemoveAllEventListeners();
        EventDispatcher.GetInstance().UnRegisterNetEventListener(CGNetConst.NETWORK_STATE_CHANGE);
        m_GameManager = new GameObject("GameManager");
        AppFacade.Instance.AddManager(ManagerName.Lua, null);
        AppFacade.Instance.AddManager<ResourcesManager>(ManagerName.Resource);
        AppFacade.Instance.AddManager<ControlManager>(ManagerName.Control);
        AppFacade.Instance.AddManager<LuaFramework.Manager.SceneManager>(ManagerName.Scene);
        AppFacade.Instance.AddManager<DBDataManager>(ManagerName.DBData).OnInit();
        m_Player = new PlayerInfo(new NetLoginData { GUID = "10001", Id = 10001, Type = 1, Level = 5, CurPower = 10, SpPower = 5, Gold = 1000 });
        m_Player.ATeamList = new List<int> { 1, 2, -1, -1, -1 };
        m_Player.BTeamList = new List<int> { 3, -1, -1, -1, -1 };
        GameDataManager gameData = AppFacade.Instance.AddManager<GameDataManager>(ManagerName.GameData);
        gameData.SetPlayerInfo(m_Player);
        gameData.AddPlayerSoldier(PlayerSoldier.Create(1, 500101));
        gameData.AddPlayerSoldier(PlayerSoldier.Create(2, 500201));
        gameData.AddPlayerSoldier(PlayerSoldier.Create(3, 501101));
        PlayerDataManager.ResetInstance();
        PlayerDataManager.GetInstance().SetPlayerCopiesData(new PlayerCopiesData { star = new List<NormalCopiesData>() });
        FightDataManager.ResetInstance();
        FightDataManager.Instance().Init();

        AppFacade.Instance.AddManager<NetworkManager>(ManagerName.Network);
        m_Server.Start(0);
        bool connected = false;
        EventDispatcher.GetInstance().RegisterCustomEventListener(CGNetConst.NETWORK_STATE_CHANGE, ev =>
        {
            connected |= ev.GetInt("StateCode") == (int)CGNETWORK_EVENT.END_CONNECT_GATE_SERVER;
        });
        ManagerHelper.GetNetManager().SendConnect(GameServer.Server.HOST, m_Server.Port);
        Until(() => connected);
    }

    public void Dispose()
    {
        UnityEngine.Object.DestroyImmediate(m_GameManager);
        m_Server.Stop();
    }

    /// <summary>Runs frames (the socket answers on its own thread) until the condition holds.</summary>
    static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 500 && !condition(); i++)
        {
            Engine.RunFrame();
            System.Threading.Thread.Sleep(5);
        }
        Assert.True(condition(), string.Join("\n", s_Logged));
    }
    static List<string> s_Logged;

    /// <summary>Waits for the request on route and returns what the server saw.</summary>
    JsonObject Sent(string route)
    {
        GameServer.Server.Seen seen = null;
        Until(() => (seen = m_Server.Requests.Find(r => r.Route == route)) != null);
        return seen.Body;
    }

    void Reply(string route, string data)
    {
        m_Server.Replies[route] = "{\"code\": 200, \"errcode\": -1, \"data\": " + data + "}";
    }

    const string STAGE_ENTRY = "{\"battleId\": 77, \"keyId\": 1, \"power\": {\"type\": 0, \"num\": 9}, \"friendSoldier\": [{\"KeyId\": 500201, \"Id\": 40, \"MaxLv\": 10, \"Star\": 1, \"Level\": 3, \"IsTeam\": 0}], \"opponent\": null, \"skillUseNum\": 0}";

    /// <summary>Chooses the mode, sets what the prepare screens set, sends its entry and waits for the reply.</summary>
    Battle Enter(string mode, string route, string reply)
    {
        Reply(route, reply);
        FightDataManager.Instance().SetBattle(mode);
        Battle battle = FightDataManager.Instance().CurrentBattle;
        battle.Reset(1);
        battle.SupportPlayerID = 10009;
        battle.PropSkills = new List<int> { 3 };
        battle.FriendId = 10002;
        bool answered = false;
        EventDispatcher.GetInstance().RegisterNetEventListener(route, ev => answered = true);
        battle.SendRequest();
        Until(() => answered);
        return battle;
    }

    [Fact] // JOBS.md #31-#33: the chosen mode sends its entry, and the reply fills the fight data
    public void StageEntrySendsTheChoicesAndItsReplyFillsTheFight()
    {
        Enter(NormalFight.Name, "connector.battleHandler.entryCopies", STAGE_ENTRY);

        JsonObject sent = Sent("connector.battleHandler.entryCopies");
        Assert.Equal("1", sent["COPIESID"].ToString());
        Assert.Equal("10009", sent["FRIEND"].ToString());
        Assert.Equal("[3]", sent["PROPS"].ToJsonString());
        FightData fight = FightData.GetInstance();
        Assert.Equal(1, fight.FightInfo.BattleId);
        Assert.Equal(77, PlayerDataManager.GetInstance().battleId.Value);
        Assert.Equal(9, m_Player.CurPower);
        Assert.Equal(new[] { 1, 2 }, new[] { fight.LocalPlayer.TeamAList[0].id, fight.LocalPlayer.TeamAList[1].id });
        Assert.Null(fight.LocalPlayer.TeamAList[2]);
        Assert.Equal(40, fight.LocalPlayer.SupportList[0].id);
        Assert.Null(fight.OtherPlayer);
        Assert.Equal(3, LocalPlayer.Instance.GetBattleSoldier(5).Soldier.id);
    }

    [Fact] // JOBS.md #33, #50: an arena entry names the opponent, whose team becomes the other side
    public void ArenaEntryNamesTheOpponentAndFillsTheOtherSide()
    {
        Enter(PVPFight.Name, "connector.battleHandler.entryPVP", "{\"battleId\": 4, \"enemyInfo\": {\"Id\": 20002, \"Nick\": \"张飞\"}, \"treasure\": [], \"enemyS\": [{\"KeyId\": 500101, \"Id\": 11, \"MaxLv\": 10, \"Level\": 4, \"Evolve\": 0}], \"friendSoldier\": [], \"power\": {\"type\": 1, \"num\": 4}}");

        JsonObject sent = Sent("connector.battleHandler.entryPVP");
        Assert.Equal("10002", sent["OPPONENT"].ToString());
        Assert.Equal("10009", sent["FRIEND"].ToString());
        FightData fight = FightData.GetInstance();
        Assert.Equal(FightData.GetPVPCopiesID, fight.FightInfo.BattleId);
        Assert.Equal(20002, fight.OtherPlayer.Info.Id);
        Assert.Equal(11, fight.OtherPlayer.TeamAList[0].id);
        Assert.Equal(4, m_Player.SpPower);
    }

    [Fact] // JOBS.md #32: choosing the current mode again keeps what was set on it; another starts afresh
    public void ChoosingTheSameModeKeepsItAndAnotherStartsAfresh()
    {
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

    [Fact] // JOBS.md #34, #37: the barracks send the team's soldiers while there is food for them
    public void BarracksSpendFoodOnTheTeamInUse()
    {
        Enter(NormalFight.Name, "connector.battleHandler.entryCopies", STAGE_ENTRY);
        BattleUIController ui = Hud();
        Assert.True(ui.m_NormalBattle.activeSelf);
        Assert.Equal("0/10", ui.m_Food.m_FoodLabel.text);
        Assert.False(ui.m_BarrackList[2].gameObject.activeSelf);

        UICamera.Click(ui.m_BarrackList[0].gameObject);
        Assert.Empty(LocalPlayer.Instance.m_FieldList);
        Engine.Wait(5.1f);
        Assert.True(ui.m_SoldierPropmtTip.activeSelf);

        LuaHelper.SetPlayerFood(5.0f);
        UICamera.Click(ui.m_BarrackList[0].gameObject);
        Engine.RunFrame();
        Assert.Equal("3/10", ui.m_Food.m_FoodLabel.text);
        Assert.False(ui.m_SoldierPropmtTip.activeSelf);

        // Lua turns barrack 0 to team B: 骑兵, 3 food.
        LuaHelper.FightSoldierChangeTeam(0);
        UICamera.Click(ui.m_BarrackList[0].gameObject);
        UICamera.Click(ui.m_BarrackList[1].gameObject);
        Assert.Equal(new[] { 500101, 501101 }, LocalPlayer.Instance.m_FieldList.ConvertAll(s => s.BaseData.Id));
        Assert.Equal(0.0f, LocalPlayer.Instance.Food);
    }

    [Fact] // JOBS.md #34: pause stops time and gives back the speed the fight had
    public void PauseStopsTimeAndResumesAtTheFightSpeed()
    {
        Enter(NormalFight.Name, "connector.battleHandler.entryCopies", STAGE_ENTRY);
        BattleUIController ui = Hud();
        LuaHelper.SetTimeScale(2.0f);
        UICamera.Click(ui.m_Pause.gameObject);
        Assert.Equal(0.0f, Time.timeScale);
        Assert.True(ui.m_Pause.m_PausePanel.activeSelf);
        UICamera.Click(ui.m_Pause.gameObject);
        Assert.Equal(2.0f, Time.timeScale);
    }

    [Fact] // JOBS.md #38, #39: a stage win sends the settlement with what happened; its reply is stored
    public void StageWinSendsTheSettlementAndItsReplyIsStored()
    {
        Enter(NormalFight.Name, "connector.battleHandler.entryCopies", STAGE_ENTRY);
        BattleUIController ui = Hud();
        m_Player.PropSk3 = 2;
        FightData.GetInstance().UseSkillList.Add(3);

        Reply("connector.battleHandler.settlement", "{\"BattleType\": 1, \"IsWin\": 1, \"Star\": 3, \"SettleData\": {\"Player\": {\"Type\": 1, \"Level\": 5, \"Exp\": 0, \"MaxPower\": 60}, \"Reward\": [], \"Soldiers\": []}}");

        ui.SettleMement(true);
        JsonObject sent = Sent("connector.battleHandler.settlement");
        Assert.Equal("1", sent["ISWIN"].ToString());
        Assert.Equal("1", sent["KEYID"].ToString());
        Assert.Equal("77", sent["BATTLEID"].ToString());
        Assert.Equal("10009", sent["FRIEND"].ToString());
        Assert.Equal("[3]", sent["PROPS"].ToJsonString());

        Until(() => PlayerDataManager.GetInstance().BattleResult.Value != null);
        Assert.Equal(1, PlayerDataManager.GetInstance().BattleResult.Value.IsWin);
        Assert.Equal(3, PlayerDataManager.GetInstance().GetNormalCopiesData(1).star);
        Assert.True(FightData.GetInstance().m_isLeftWin);
        Assert.Equal(1, m_Player.PropSk3);
    }

    [Fact] // JOBS.md #38, #39, #53: an endless loss sends the score and waves the fight reported
    public void EndlessLossSendsScoreAndWavesAndTheReplyCapsTheGold()
    {
        Enter(EndLessFight.Name, "connector.battleHandler.entryEndless", STAGE_ENTRY);
        BattleUIController ui = Hud();
        EventHelper.SendEventIntegralRefresh(15050);
        EventHelper.SendEventWaveRefresh(7);
        Reply("connector.endlessHandler.checkoutEndless", "{\"BattleId\": 2, \"IsWin\": 0, \"Score\": 30000, \"Rank\": 2, \"SettleData\": {\"Player\": {\"Type\": 1, \"Level\": 5, \"Exp\": 0, \"MaxPower\": 60}, \"Reward\": [], \"Soldiers\": []}}");

        ui.SettleMement(false);
        JsonObject sent = Sent("connector.endlessHandler.checkoutEndless");
        Assert.Equal("15050", sent["SCORE"].ToString());
        Assert.Equal("7", sent["COUNT"].ToString());

        Until(() => PlayerDataManager.GetInstance().BattleResult.Value != null);
        Assert.Equal(240, PlayerDataManager.GetInstance().BattleResult.Value.RankGold);
        Assert.False(FightData.GetInstance().m_isLeftWin);
    }

    [Fact] // JOBS.md #38, #55: the boss settle counts the tower skill uses on top of the entry's
    public void BossSettleCountsTheTowerSkillUses()
    {
        Enter(BossFight.Name, "connector.battleHandler.entryBoss", STAGE_ENTRY.Replace("\"skillUseNum\": 0", "\"skillUseNum\": 3"));
        BattleUIController ui = Hud();
        UICamera.Click(ui.m_TowerSkill.gameObject);
        UICamera.Click(ui.m_TowerSkill.gameObject);
        Engine.RunFrame();
        Assert.True(ui.m_TowerSkill.m_CDMask.activeSelf);
        EventHelper.SendEventIntegralRefresh(8000);

        ui.SettleMement(true);
        JsonObject sent = Sent("connector.bossHandler.checkoutBoss");
        Assert.Equal("8000", sent["SCORE"].ToString());
        Assert.Equal("4", sent["SKILLNUM"].ToString());
        Until(() => PlayerDataManager.GetInstance().BattleResult.Value != null);
    }

    [Fact] // JOBS.md #38, #50, #63: arena and friend losses name the opponent
    public void ArenaAndFriendSettlesNameTheOpponent()
    {
        string entry = "{\"battleId\": 4, \"enemyInfo\": {\"Id\": 20002}, \"treasure\": [], \"enemyS\": [], \"friendSoldier\": [], \"power\": {\"type\": 1, \"num\": 4}}";
        Enter(PVPFight.Name, "connector.battleHandler.entryPVP", entry);
        Hud().SettleMement(false);
        JsonObject arena = Sent("connector.arenaHandler.checkoutArena");
        Assert.Equal("20002", arena["ENEMYID"].ToString());
        Assert.Equal("0", arena["ISWIN"].ToString());
        Until(() => PlayerDataManager.GetInstance().BattleResult.Value != null);
        PlayerDataManager.GetInstance().BattleResult.SetValue(null);

        Enter(FriendFight.Name, "connector.battleHandler.entryFriend", entry);
        BattleUIController.Instance.SettleMement(true);
        JsonObject friend = Sent("connector.friendHandler.fightOver");
        Assert.Equal("1", friend["ISWIN"].ToString());
        Until(() => PlayerDataManager.GetInstance().BattleResult.Value != null);
    }

    [Fact] // JOBS.md #35: the walls and the copy's towers are built from the fight data and the tables
    public void BattlefieldBuildsTheWallsAndTheCopysTowers()
    {
        m_Player.UpCityLv = 2;
        Enter(NormalFight.Name, "connector.battleHandler.entryCopies", STAGE_ENTRY);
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
        field.SetActive(true);
        Engine.RunFrame();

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
    }

    [Fact] // JOBS.md #36: the rage timer counts down, pulses under ten seconds and then plays the rage skill
    public void RageTimerPulsesThenPlaysTheRageSkill()
    {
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

    [Fact] // JOBS.md #36, #18: the action sequence runs its steps in order over frames
    public void SequenceRunsItsStepsInOrderOverFrames()
    {
        GameObject label = new GameObject("Time");
        ActionManager actions = label.AddComponent<ActionManager>();
        List<string> steps = new List<string>();
        float start = Time.time;
        actions.RunAction(Sequence.Create(DelayTime.Create(0.5f),
            CallFunc.Create(() => steps.Add("a@" + (Time.time - start).ToString("0.0"))),
            ScaleTo.Create(1.0f, 2.0f, 2.0f, 2.0f),
            CallFunc.Create(() => steps.Add("b@" + (Time.time - start).ToString("0.0")))));

        Engine.Wait(0.4f, 0.1f);
        Assert.Empty(steps);
        Engine.Wait(0.6f, 0.1f);
        Assert.Equal(new[] { "a@0.5" }, steps);
        Assert.Equal(1.5f, label.transform.localScale.x, 3);
        Engine.Wait(0.5f, 0.1f);
        Assert.Equal(new[] { "a@0.5", "b@1.5" }, steps);
        Assert.Equal(new Vector3(2.0f, 2.0f, 2.0f), label.transform.localScale);
    }

    [Fact]
    public void ActionsStopWhileTheirObjectIsInactiveAndASequenceMayRestartItself()
    {
        GameObject image = new GameObject("ImageAnim");
        ActionManager actions = image.AddComponent<ActionManager>();
        int calls = 0;
        System.Action loop = null;
        loop = () => actions.RunAction(Sequence.Create(DelayTime.Create(0.25f), CallFunc.Create(() => { calls++; loop(); })));
        loop();
        Engine.Wait(1.0f, 0.05f);
        Assert.Equal(4, calls);
        image.SetActive(false);
        Engine.Wait(1.0f, 0.05f);
        Assert.Equal(4, calls);
    }
}
