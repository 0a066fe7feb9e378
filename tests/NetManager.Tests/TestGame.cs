using System;
using System.Reflection;
using System.Threading;
using LuaFramework.Manager;
using UnityEngine;
using Xunit;

/// <summary>
/// The game started as host/ starts it: the game server stand-in (one for the whole run, so every
/// server list names the same port), a data folder naming it, host/'s boot scene and prefab
/// wiring, and frames. Boot starts as a new process would: the game's static state is emptied.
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
        Empty(typeof(ServerDataManager), "m_Instance");
        Empty(typeof(GameConfig), "m_Instance");
        Empty(typeof(SDKHelp), "m_BuyListener");
        PlayerDataManager.ResetInstance();
        CollectionDataManager.ResetInstance();
        FightDataManager.ResetInstance();
        s_Errors.Clear();
        Application.logMessageReceived += (condition, stack, type) =>
        {
            if (type == LogType.Exception || type == LogType.Error) s_Errors.Add(condition + "\n" + stack);
        };
        Application.dataPath = Host.Program.DataFolder(s_GameFolder, Server.Port);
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

    /// <summary>From the Login screen, signs in through the SDK button and runs to the Lobby.</summary>
    public static void SignIn()
    {
        Click("LoginPanel/btnSDKLogin");
        RunUntil(() => Find("LobbyPanel") != null);
        Engine.RunFrame();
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

    public static GameObject Find(string path)
    {
        return Host.Screen.Find(path);
    }

    /// <summary>A player's tap on an active object; fails when it cannot be tapped.</summary>
    public static void Click(string path)
    {
        GameObject go = Find(path);
        Assert.True(go != null && UICamera.Click(go), "cannot click " + path);
        Engine.RunFrame();
    }

    /// <summary>The text of the open message box (Lua "Shared/MessageBox"), or null.</summary>
    public static string MessageBox()
    {
        GameObject box = Find("MessageBoxPanel");
        return box == null ? null : box.transform.FindChild("Label").GetComponent<UILabel>().text;
    }
}
