using System;
using LuaFramework;
using LuaFramework.Manager;
using LuaInterface;
using UnityEngine;
using Xunit;

public class LuaBridgeTests : GameTest, IDisposable
{
    readonly LuaScriptMgr m_Lua;

    /// <summary>
    /// Starts the game as the boot scene does (GlobalGenerator); the "Game" level it loads has the
    /// UI camera the panels go under.
    /// </summary>
    public LuaBridgeTests()
    {
        Application.levelLoaded += BuildGameLevel;
        new GameObject("Boot").AddComponent<GlobalGenerator>();
        Engine.RunFrame();
        Engine.RunFrame();
        Engine.RunFrame();
        m_Lua = AppFacade.Instance.GetManager<LuaScriptMgr>(ManagerName.Lua);
    }

    public void Dispose()
    {
        Application.levelLoaded -= BuildGameLevel;
    }

    static void BuildGameLevel(string level)
    {
        new GameObject("Camera").tag = "MainCamera";
    }

    void RunLua(string code)
    {
        LuaFunction load = (LuaFunction)m_Lua.lua["load"];
        LuaFunction chunk = (LuaFunction)load.Call(code)[0];
        chunk.Call();
    }

    [Fact] // JOBS.md #88: LuaBehaviour calls the Lua table named after its GameObject
    public void LuaBehaviourCallsTheTableNamedAfterItsObject()
    {
        RunLua(@"Probe = { calls = '' }
            function Probe.Awake(go) Probe.calls = Probe.calls .. 'Awake:' .. go.name .. ' ' end
            function Probe.Start()
                Probe.calls = Probe.calls .. 'Start:' .. Probe.transform.name .. ' '
                local behaviour = Probe.gameObject:GetComponent(LuaBehaviour)
                behaviour:AddClick(Probe.transform:FindChild('OkButton').gameObject, Probe.OnClick)
            end
            function Probe.OnClick(go) Probe.calls = Probe.calls .. 'OnClick:' .. go.name .. ' ' end");
        GameObject panel = new GameObject("Probe");
        new GameObject("OkButton").transform.parent = panel.transform;
        panel.AddComponent<LuaBehaviour>();
        Assert.Equal("Awake:Probe ", m_Lua.lua["Probe.calls"]);

        Engine.RunFrame();
        Assert.True(UICamera.Click(panel.transform.FindChild("OkButton").gameObject));

        Assert.Equal("Awake:Probe Start:Probe OnClick:OkButton ", m_Lua.lua["Probe.calls"]);
    }

    [Fact] // JOBS.md #88, #92: game events and network replies reach the panel's Lua handlers
    public void MessagesAndSocketRepliesReachTheLuaHandlers()
    {
        RunLua(@"Mail = { got = '' }
            function Mail.Start()
                local behaviour = Mail.gameObject:GetComponent(LuaBehaviour)
                behaviour:AddMessage('refresh_money', function(name, ev) Mail.got = Mail.got .. name .. '=' .. ev:GetInt('Gold') .. ' ' end)
                behaviour:AddOnSocket('onChat', function(name, data) Mail.got = Mail.got .. data end)
            end");
        GameObject panel = new GameObject("Mail");
        panel.AddComponent<LuaBehaviour>();
        Engine.RunFrame();

        EventCustom money = new EventCustom("refresh_money");
        money.SetInt("Gold", 30);
        EventDispatcher.GetInstance().DispatchEvent(money);
        NetworkManager.AddEvent("onChat", null, "{\"Mails\":[]}");
        NetworkManager.AddEvent("onOther", null, "x");
        Engine.RunFrame();

        Assert.Equal("refresh_money=30 {\"Mails\":[]}", m_Lua.lua["Mail.got"]);
        UnityEngine.Object.Destroy(panel);
        Engine.RunFrame();
        EventDispatcher.GetInstance().DispatchEvent(money);
        Assert.Equal("refresh_money=30 {\"Mails\":[]}", m_Lua.lua["Mail.got"]);
    }

    [Fact] // JOBS.md #91: Util.CallMethod gives back what the Lua function returns
    public void CallMethodReturnsTheLuaResults()
    {
        RunLua("Calc = {} function Calc.Sum(a, b) return a + b, 'sum' end");

        object[] results = Util.CallMethod("Calc", "Sum", 2, 3);

        Assert.Equal(new object[] { 5.0, "sum" }, results);
        Assert.Null(Util.CallMethod("Calc", "Missing"));
    }

    [Fact] // JOBS.md #88: a timer added through TimerManager fires its Lua function
    public void TimerAddedThroughTimerManagerFiresItsLuaFunction()
    {
        RunLua("Ticker = { ticks = 0 } function Ticker.Tick() Ticker.ticks = Ticker.ticks + 1 end");
        GameObject panel = new GameObject("Ticker");
        LuaBehaviour behaviour = panel.AddComponent<LuaBehaviour>();

        behaviour.AddTimer(1f, 2, (LuaFunction)m_Lua.lua["Ticker.Tick"]);
        Engine.Wait(0.9f, 0.1f);
        Assert.Equal(0.0, m_Lua.lua["Ticker.ticks"]);
        Engine.Wait(3f, 0.1f);

        Assert.Equal(2.0, m_Lua.lua["Ticker.ticks"]);
    }

    [Fact]
    public void TimersOfADestroyedPanelStop()
    {
        RunLua("Ticker = { ticks = 0 } function Ticker.Tick() Ticker.ticks = Ticker.ticks + 1 end");
        GameObject panel = new GameObject("Ticker");
        panel.AddComponent<LuaBehaviour>().AddTimer(0.5f, (LuaFunction)m_Lua.lua["Ticker.Tick"]);
        Engine.Wait(0.65f, 0.1f);

        UnityEngine.Object.Destroy(panel);
        Engine.Wait(2f, 0.1f);

        Assert.Equal(1.0, m_Lua.lua["Ticker.ticks"]);
    }

    [Fact]
    public void CSharpErrorsBecomeLuaErrorsTheScriptCanCatch()
    {
        RunLua(@"local ok, err = pcall(function() return GameObject.Find('x', 'y', 'z') end)
            Result = tostring(ok) .. ' ' .. err");

        Assert.StartsWith("false ", (string)m_Lua.lua["Result"]);
        Assert.Contains("GameObject.Find", (string)m_Lua.lua["Result"]);
        LuaScriptException e = Assert.Throws<LuaScriptException>(() => RunLua("local x = nil; x.y = 1"));
        Assert.Contains("attempt to index", e.Message);
    }

    [Fact] // JOBS.md #91, #90: the start opens the Login scene; a scene change opens the next panel
    public void TheStartOpensLoginAndASceneChangeOpensTheNextPanel()
    {
        Assert.Equal("Login", ManagerHelper.GetSceneManager().CurScene);
        Assert.NotNull(GameObject.Find("Camera").transform.FindChild("LoginPanel").GetComponent<LuaBehaviour>());

        Util.CallMethod("StoryAnimationCtrl", "End");
        Engine.RunFrame();
        Engine.RunFrame();

        Transform camera = GameObject.FindWithTag("MainCamera").transform;
        Assert.Equal(1, camera.childCount);
        Assert.Equal("LobbyPanel", camera.GetChild(0).name);
        Assert.Equal("Lobby", ManagerHelper.GetSceneManager().CurScene);
        Assert.Equal("Login", ManagerHelper.GetSceneManager().LastScene);
    }

    [Fact] // JOBS.md #84, #91: CreateCtrl("Shared", "MessageBox", text) opens a message box showing the text
    public void CreateCtrlOpensAMessageBoxShowingItsText()
    {
        ManagerHelper.GetControlManager().CreateCtrl("Shared", "MessageBox", "敬请期待");

        Transform box = GameObject.FindWithTag("MainCamera").transform.FindChild("MessageBoxPanel");
        Assert.Equal("敬请期待", box.FindChild("Label").GetComponent<UILabel>().text);
        Engine.RunFrame();
        Assert.True(UICamera.Click(box.gameObject));
        Engine.RunFrame();
        Assert.False(box.gameObject);
    }

    [Fact] // JOBS.md #95: a Lua script reads and sets a PlayerSoldier field through its wrap and calls its methods
    public void LuaUsesPlayerSoldierThroughItsWrap()
    {
        RunLua(@"local soldier = PlayerSoldier.Create(7, 500101)
            soldier.lv = 3.8
            Result = soldier.id .. ' ' .. soldier.lv .. ' ' .. soldier:GetBaseData().Name
            Soldier = soldier");

        Assert.Equal("7 3 刀盾兵", m_Lua.lua["Result"]);
        Assert.Equal(3, ((PlayerSoldier)m_Lua.lua["Soldier"]).lv);
        LuaScriptException e = Assert.Throws<LuaScriptException>(() => RunLua("Soldier.maxExp = 1"));
        Assert.Contains("maxExp", e.Message);
    }

    [Fact] // JOBS.md #89: a panel finds the prefabs it lists, in its own module or the shared one
    public void PanelFindsItsPrefabsByName()
    {
        GameObject panel = new GameObject("LoginPanel");
        panel.AddComponent<LuaBehaviour>().OnInit("Login");
        panel.AddComponent<GetLuaBehaviour>();

        Assert.Equal("ServerInfo", GetLuaBehaviour.LuaInstance.GetGameObject("ServerInfo").name);
        Assert.Equal("UIMessageBox", GetLuaBehaviour.LuaInstance.GetSharedGameObject("UIMessageBox").name);
        Assert.Null(GetLuaBehaviour.LuaInstance.GetGameObject("Unknown"));
        Assert.Contains("Error: GetGameObject nameUnknown not found", Logged);
    }

    [Fact] // JOBS.md #93, #101: Lua reaches LuaHelper and the managers, the resource manager through its wrap
    public void LuaReachesLuaHelperAndTheManagers()
    {
        RunLua(@"local resMgr = LuaHelper.GetResManager()
            Result = LuaHelper.getStringLength('ab中') .. ' ' .. LuaHelper.TimeToString(90061) .. ' '
                .. tostring(resMgr:GetLuaFile('Network').text:find('Network = {}', 1, true) ~= nil) .. ' '
                .. tostring(resMgr:GetLuaFile('Missing'))");

        Assert.Equal("4 1天01:01:01 true nil", m_Lua.lua["Result"]);
        Assert.Throws<LuaScriptException>(() => RunLua("LuaHelper.GetResManager():GetLuaFile()"));
    }

    [Fact] // JOBS.md #96: a drag behaviour added from Lua calls Lua on a press
    public void DragBehaviourCallsLuaOnPress()
    {
        GameObject card = new GameObject("Card");
        RunLua(@"Presses = ''
            local card = GameObject.Find('Card')
            LuaHelper.AddLuaDragBehaviour(card):AddPress(function(go, state) Presses = Presses .. go.name .. ':' .. tostring(state) .. ' ' end)");

        UICamera.Click(card);

        Assert.Equal("Card:true Card:false ", m_Lua.lua["Presses"]);
    }
}
