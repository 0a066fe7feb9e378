using System;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading;
using LuaFramework;
using LuaFramework.Manager;
using UnityEngine;
using Xunit;

/// <summary>
/// The game started as host/ starts it: the game server stand-in (one for the whole run, so every
/// server list names the same port), a data folder naming it (and holding the run's own
/// PlayerPrefs), host/'s boot scene and prefab wiring, and frames. Boot starts as a new process
/// would: the game's static state is emptied.
/// </summary>
static class TestGame
{
    static readonly string s_GameFolder = Application.dataPath;
    static GameServer.Server s_Server;
    static readonly System.Collections.Generic.List<string> s_Errors = new System.Collections.Generic.List<string>();

    public static GameServer.Server Server
    {
        get
        {
            if (s_Server == null)
            {
                s_Server = new GameServer.Server();
                s_Server.Start(0);
            }
            return s_Server;
        }
    }

    /// <summary>Boots the game and runs it to the Login screen.</summary>
    public static void Boot()
    {
        foreach (string name in new[] { "_ResponseDic", "sEvents", "sEventCustoms" })
        {
            object value = typeof(NetworkManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            value.GetType().GetMethod("Clear").Invoke(value, null);
        }
        Empty(typeof(EventDispatcher), "g_Dispatcher");
        Empty(typeof(SDKHelp), "m_BuyListener");
        Empty(typeof(ServerDataManager), "m_Instance");
        Empty(typeof(GameConfig), "m_Instance");
        Empty(typeof(Fight.FightData), "m_Instance");
        Empty(typeof(TaskActivityDataManager), "instance");
        Empty(typeof(SceneShardData), "instance");
        PlayerDataManager.ResetInstance();
        CollectionDataManager.ResetInstance();
        FightDataManager.ResetInstance();
        s_Errors.Clear();
        Application.logMessageReceived += (condition, stack, type) =>
        {
            if (type == LogType.Exception || type == LogType.Error) s_Errors.Add(condition + "\n" + stack);
        };
        Application.dataPath = Host.Program.DataFolder(s_GameFolder, Server.Port);
        Application.persistentDataPath = System.IO.Path.Combine(Application.dataPath, "persistent");
        Host.Scenes.Boot();
        RunUntil(() => Find("LoginPanel") != null);
        Engine.RunFrame();
    }

    /// <summary>Boots, signs in through the SDK button and runs to the Lobby.</summary>
    public static void Login()
    {
        Boot();
        SignIn();
    }

    /// <summary>
    /// From the Login screen, signs in through the SDK button, skips the story and runs to the
    /// Lobby; a day's login reward that opens there is taken and closed, as a player would.
    /// </summary>
    public static void SignIn()
    {
        Click("LoginPanel/btnSDKLogin");
        WaitFor("StoryPanel/SkipButton");
        Click("StoryPanel/SkipButton");
        RunUntil(() => Find("LobbyPanel") != null);
        Engine.RunFrame();
        Engine.RunFrame();
        if (Find("ActivityRegisterPanel") == null) return;
        WaitFor("MessageBoxPanel");
        Click("MessageBoxPanel");
        Click("ActivityRegisterPanel");
    }

    static void Empty(Type type, string field)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>Runs frames until the condition holds; the socket answers on its own thread.</summary>
    public static void RunUntil(Func<bool> done, float seconds = 10f)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "timed out; errors logged:\n" + string.Join("\n", s_Errors));
            Engine.RunFrame();
            Thread.Sleep(2);
        }
    }

    /// <summary>The signed-in player.</summary>
    public static PlayerInfo Player
    {
        get { return ManagerHelper.GetGameDataManager().GetPlayerInfo(); }
    }

    public static GameObject Find(string path)
    {
        return Host.Screen.Find(path);
    }

    /// <summary>Runs until the active object at path is there and one frame more (its Start), and returns it.</summary>
    public static GameObject WaitFor(string path)
    {
        RunUntil(() => Find(path) != null);
        Engine.RunFrame();
        return Find(path);
    }

    /// <summary>
    /// Does what sends a request on route, and runs until the game has handled its reply; data
    /// (with errcode), when given, is the server's answer this once.
    /// </summary>
    public static void Await(string route, Action send, string data = null, int errcode = -1)
    {
        bool answered = false;
        EventListener listener = EventDispatcher.GetInstance().RegisterCustomEventListener(route, ev => answered = true);
        using (data == null ? null : Answer(route, data, errcode))
        {
            send();
            RunUntil(() => answered);
        }
        EventDispatcher.GetInstance().UnRegisterCustomEventListener(listener);
    }

    /// <summary>The text of the active label at path.</summary>
    public static string Text(string path)
    {
        GameObject go = Find(path);
        Assert.True(go != null, "no active object " + path);
        return go.GetComponent<UILabel>().text;
    }

    /// <summary>The body of the last request the server saw on route.</summary>
    public static JsonObject LastSent(string route)
    {
        System.Collections.Generic.List<GameServer.Server.Seen> seen = Server.Requests;
        for (int i = seen.Count - 1; i >= 0; i--)
        {
            if (seen[i].Route == route) return seen[i].Body;
        }
        Assert.Fail("no request on " + route);
        return null;
    }

    /// <summary>The routes of the requests the server saw from index from on.</summary>
    public static System.Collections.Generic.List<string> RoutesSince(int from)
    {
        System.Collections.Generic.List<string> routes = new System.Collections.Generic.List<string>();
        foreach (GameServer.Server.Seen seen in Server.Requests.GetRange(from, Server.Requests.Count - from)) routes.Add(seen.Route);
        return routes;
    }

    /// <summary>Answers route with {errcode, data} until disposed; then the seeded reply is back.</summary>
    public static IDisposable Answer(string route, string data, int errcode = -1)
    {
        string seeded;
        Server.Replies.TryGetValue(route, out seeded);
        lock (Server.Replies)
        {
            Server.Replies[route] = "{\"code\": 200, \"errcode\": " + errcode + ", \"data\": " + data + "}";
        }
        return new Restore(() =>
        {
            lock (Server.Replies)
            {
                if (seeded == null) Server.Replies.Remove(route);
                else Server.Replies[route] = seeded;
            }
        });
    }

    class Restore : IDisposable
    {
        readonly Action m_Undo;
        public Restore(Action undo) { m_Undo = undo; }
        public void Dispose() { m_Undo(); }
    }

    /// <summary>A player's tap on an active object, as host/ gives it; fails when it cannot be tapped or nothing takes it.</summary>
    public static void Click(string path)
    {
        string said = Host.Screen.Tap(path);
        Assert.True(said.StartsWith("clicked "), said);
        Engine.RunFrame();
    }

    /// <summary>A player's drag of one active object onto another, as host/ gives it; fails when either cannot be touched.</summary>
    public static void Drag(string from, string to)
    {
        string said = Host.Screen.Drag(from, to);
        Assert.True(said.StartsWith("dragged "), said);
        Engine.RunFrame();
    }

    /// <summary>Runs a chunk of Lua in the game's Lua state, as the game's scripts run; gives back what it returns.</summary>
    public static object[] Lua(string code)
    {
        LuaInterface.LuaState lua = AppFacade.Instance.GetManager<LuaScriptMgr>(ManagerName.Lua).lua;
        return ((LuaInterface.LuaFunction)((LuaInterface.LuaFunction)lua["load"]).Call(code)[0]).Call();
    }

    /// <summary>The text of the open message box (Lua "Shared/MessageBox"), or null.</summary>
    public static string MessageBox()
    {
        GameObject box = Find("MessageBoxPanel");
        return box == null ? null : box.transform.FindChild("Label").GetComponent<UILabel>().text;
    }
}
