using LuaFramework;
using LuaFramework.Manager;
using LuaInterface;
using UnityEngine;
using Xunit;

public class LuaBridgeTests : GameTest
{
    readonly LuaScriptMgr m_Lua;

    /// <summary>
    /// Registers the managers as StartUpCommand does (those in the build) and lets GameManager
    /// start Lua.
    /// </summary>
    public LuaBridgeTests()
    {
        new GameObject("GameManager");
        m_Lua = new LuaScriptMgr();
        AppFacade.Instance.AddManager(ManagerName.Lua, m_Lua);
        AppFacade.Instance.AddManager<PanelManager>(ManagerName.Panel);
        AppFacade.Instance.AddManager<ControlManager>(ManagerName.Control);
        AppFacade.Instance.AddManager<LuaFramework.Manager.SceneManager>(ManagerName.Scene);
        AppFacade.Instance.AddManager<TimerManager>(ManagerName.Timer);
        AppFacade.Instance.AddManager<ResourcesManager>(ManagerName.Resource);
        AppFacade.Instance.AddManager<GameManager>(ManagerName.Game);
        Engine.RunFrame();
        Engine.RunFrame();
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
        AppFacade.Instance.RegisterCommand("NetDispatchMessage", typeof(SocketCommand));
        RunLua(@"Mail = { got = '' }
            function Mail.Start()
                local behaviour = Mail.gameObject:GetComponent(LuaBehaviour)
                behaviour:AddMessage('refresh_money', function(name, ev) Mail.got = Mail.got .. name .. '=' .. ev:GetInt('Gold') .. ' ' end)
                behaviour:AddOnSocket('connector.mailHandler.getMailData', function(name, data) Mail.got = Mail.got .. data end)
            end");
        GameObject panel = new GameObject("Mail");
        panel.AddComponent<LuaBehaviour>();
        Engine.RunFrame();

        EventCustom money = new EventCustom("refresh_money");
        money.SetInt("Gold", 30);
        EventDispatcher.GetInstance().DispatchEvent(money);
        AppFacade.Instance.SendMessageCommand("NetDispatchMessage", new NetEventBase("connector.mailHandler.getMailData", null, "{\"Mails\":[]}"));
        AppFacade.Instance.SendMessageCommand("NetDispatchMessage", new NetEventBase("connector.other", null, "x"));

        Assert.Equal("refresh_money=30 {\"Mails\":[]}", m_Lua.lua["Mail.got"]);
        Object.Destroy(panel);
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

        Object.Destroy(panel);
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
}
