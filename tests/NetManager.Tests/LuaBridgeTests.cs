/*
 * Tests of the bridge between C# and the game's Lua state. Each test boots the game, or logs in
 * for the one that needs the server, and defines Lua globals through TestGame.Lua. It then builds
 * GameObjects carrying LuaBehaviour or calls the helpers Lua sees, advances frames or game time
 * with Engine, and reads the Lua globals back to check what ran. Order matters: a Lua table must
 * exist before a LuaBehaviour is added to an object of the same name, because Awake reaches it as
 * soon as the component is added.
 */
using System.Collections.Generic;
using LuaFramework;
using LuaFramework.Manager;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>The Lua bridge in the game's Lua state: LuaBehaviour, the helpers Lua calls and the wraps.</summary>
public class LuaBridgeTests : GameTest
{
    [Fact] // JOBS.md #88: LuaBehaviour calls the Lua table named after its GameObject
    public void LuaBehaviourCallsTheTableNamedAfterItsObject()
    {
        TestGame.Boot();
        // Start uses FindChild to find OkButton, so the child must already be attached when Start
        // runs.
        TestGame.Lua(@"Probe = { calls = '' }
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
        // Adding the component has run only Awake; Start waits for the next frame.
        Assert.Equal("Awake:Probe ", TestGame.Lua("return Probe.calls")[0]);

        // This frame runs Start, which registers the click handler that the next line fires.
        Engine.RunFrame();
        Assert.True(UICamera.Click(panel.transform.FindChild("OkButton").gameObject));

        Assert.Equal("Awake:Probe Start:Probe OnClick:OkButton ", TestGame.Lua("return Probe.calls")[0]);
    }

    [Fact] // JOBS.md #88, #92: game events and network replies reach the panel's Lua handlers until the panel goes
    public void MessagesAndSocketRepliesReachTheLuaHandlers()
    {
        TestGame.Boot();
        TestGame.Lua(@"Mail = { got = '' }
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
        // No handler is registered for onOther, so its "x" never shows up in Mail.got.
        NetworkManager.AddEvent("onChat", null, "{\"Mails\":[]}");
        NetworkManager.AddEvent("onOther", null, "x");
        // The socket events queued above are handed to Lua only when a frame runs.
        Engine.RunFrame();

        Assert.Equal("refresh_money=30 {\"Mails\":[]}", TestGame.Lua("return Mail.got")[0]);
        Object.Destroy(panel);
        // The destroy takes effect with this frame; an unchanged string afterwards shows the
        // panel's listener left with it.
        Engine.RunFrame();
        EventDispatcher.GetInstance().DispatchEvent(money);
        Assert.Equal("refresh_money=30 {\"Mails\":[]}", TestGame.Lua("return Mail.got")[0]);
    }

    [Fact] // JOBS.md #88: a timer added through TimerManager fires its Lua function its count of times, and stops with its panel
    public void TimersFireTheirCountAndStopWithTheirPanel()
    {
        TestGame.Boot();
        TestGame.Lua("Ticker = { ticks = 0, other = 0 } function Ticker.Tick() Ticker.ticks = Ticker.ticks + 1 end function Ticker.Other() Ticker.other = Ticker.other + 1 end");
        GameObject panel = new GameObject("Ticker");
        // Interval of 1 s with a count of 2: at most two ticks, the first at 1 s.
        panel.AddComponent<LuaBehaviour>().AddTimer(1f, 2, (LuaFunction)TestGame.Lua("return Ticker.Tick")[0]);
        GameObject other = new GameObject("Other");
        // This timer has no count and a 0.5 s interval. After 0.9 s in 0.1 s steps it has fired
        // once, at 0.5 s, while Tick, due at 1 s, has not fired yet.
        other.AddComponent<LuaBehaviour>().AddTimer(0.5f, (LuaFunction)TestGame.Lua("return Ticker.Other")[0]);
        Engine.Wait(0.9f, 0.1f);
        Assert.Equal(0.0, TestGame.Lua("return Ticker.ticks")[0]);
        Assert.Equal(1.0, TestGame.Lua("return Ticker.other")[0]);

        Object.Destroy(other);
        // Over 3.9 s in total Tick would reach three intervals, but its count stops it at 2. Other
        // stays at 1 because its panel is gone.
        Engine.Wait(3f, 0.1f);

        Assert.Equal(2.0, TestGame.Lua("return Ticker.ticks")[0]);
        Assert.Equal(1.0, TestGame.Lua("return Ticker.other")[0]);
    }

    [Fact] // JOBS.md #95: a Lua script reads and sets a PlayerSoldier field through its wrap and calls its methods
    public void LuaUsesPlayerSoldierThroughItsWrap()
    {
        TestGame.Boot();
        // Setting 3.8 reads back as 3, as the next assert shows. The script returns both the text
        // and the soldier object itself.
        object[] result = TestGame.Lua(@"local soldier = PlayerSoldier.Create(7, 500101)
            soldier.lv = 3.8
            return soldier.id .. ' ' .. soldier.lv .. ' ' .. soldier:GetBaseData().Name, soldier");

        Assert.Equal("7 3 刀盾兵", result[0]);
        Assert.Equal(3, ((PlayerSoldier)result[1]).lv);
        // Assigning maxExp through the wrap raises a Lua error whose message names the field.
        LuaScriptException e = Assert.Throws<LuaScriptException>(() => TestGame.Lua("PlayerSoldier.Create(7, 500101).maxExp = 1"));
        Assert.Contains("maxExp", e.Message);
    }

    [Fact] // JOBS.md #89: a panel finds the prefabs it lists, in its own module or the shared one
    public void PanelFindsItsPrefabsByName()
    {
        TestGame.Boot();

        // GetGameObject looks in the panel's own module and GetSharedGameObject in the shared one.
        Assert.Equal("ServerInfo", GetLuaBehaviour.LuaInstance.GetGameObject("ServerInfo").name);
        Assert.Equal("UIMessageBox", GetLuaBehaviour.LuaInstance.GetSharedGameObject("UIMessageBox").name);
        // An unknown name gives null and logs the error checked below.
        Assert.Null(GetLuaBehaviour.LuaInstance.GetGameObject("Unknown"));
        Assert.Contains("Error: GetGameObject nameUnknown not found", Logged);
    }

    [Fact] // JOBS.md #93, #101: Lua reaches LuaHelper and the managers, the resource manager through its wrap
    public void LuaReachesLuaHelperAndTheManagers()
    {
        TestGame.Boot();
        object[] result = TestGame.Lua(@"local resMgr = LuaHelper.GetResManager()
            return LuaHelper.getStringLength('ab中') .. ' ' .. LuaHelper.TimeToString(90061) .. ' '
                .. tostring(resMgr:GetLuaFile('Network').text:find('Network = {}', 1, true) ~= nil) .. ' '
                .. tostring(resMgr:GetLuaFile('Missing')),
                LuaHelper.ShieldWords('我是管理员，找客服'), LuaHelper.isNotError('我是管理员')");

        // 90061 s is 86400 + 3661, which is one day and 01:01:01. Each character of a shielded
        // word becomes one asterisk, and isNotError is false for text that holds such a word.
        Assert.Equal(new object[] { "4 1天01:01:01 true nil", "我是***，找**", false }, result);
    }

    [Fact] // JOBS.md #96: a drag behaviour added from Lua calls Lua on a press
    public void DragBehaviourCallsLuaOnPress()
    {
        TestGame.Boot();
        GameObject card = new GameObject("Card");
        TestGame.Lua(@"Presses = ''
            local card = GameObject.Find('Card')
            LuaHelper.AddLuaDragBehaviour(card):AddPress(function(go, state) Presses = Presses .. go.name .. ':' .. tostring(state) .. ' ' end)");

        // A click is a press followed by a release, so the handler hears true and then false.
        UICamera.Click(card);

        Assert.Equal("Card:true Card:false ", TestGame.Lua("return Presses")[0]);
    }

    [Fact] // JOBS.md #94: Lua's requests reach the server with the fields each sender sets
    public void LuaRequestsReachTheServer()
    {
        TestGame.Login();
        int before = TestGame.Server.Requests.Count;

        // The doubled quotes of the verbatim string reach Lua as plain quotes. The first request
        // is sent with no body.
        TestGame.Lua(@"LuaNetworkHelper.SendRequest('connector.shopHandler.getMonthCardData')
            LuaNetworkHelper.SendRequest('connector.itemHandler.sellItem', '{""ITEMID"":2001,""NUM"":1}')");
        // Once both requests have arrived, GetRange from before picks exactly these two, in the
        // order they were sent.
        TestGame.RunUntil(() => TestGame.Server.Requests.Count == before + 2);

        List<GameServer.Server.Seen> seen = TestGame.Server.Requests.GetRange(before, 2);
        Assert.Equal("connector.shopHandler.getMonthCardData", seen[0].Route);
        Assert.Equal("{\"ITEMID\":2001,\"NUM\":1}", seen[1].Body.ToJsonString());
    }
}
