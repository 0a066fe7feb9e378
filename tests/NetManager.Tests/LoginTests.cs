using System.Collections.Generic;
using LuaFramework;
using UnityEngine;
using Xunit;

/// <summary>The Login screen: its server list, the SDK sign-in and the manual login.</summary>
public class LoginTests : GameTest
{
    [Fact] // JOBS.md #2: the list shows the last server and a row per server; a row picks the server to log in to
    public void ServerListPicksTheServerToLogInTo()
    {
        TestGame.Boot();
        TestGame.Click("LoginPanel/m_SelectServerBtn");
        Engine.RunFrame();

        SelectServerController popup = TestGame.Find("LoginPanel/m_SelectServer").GetComponent<SelectServerController>();
        Assert.Equal(ServerDataManager.GetInstance().GetServerDataByID(GameConfig.GetInstance().LastServerID1).Name, popup.m_LastServerID1.m_ServerName.text);
        List<ServerDataNode> rows = new List<ServerDataNode>();
        foreach (Transform row in popup.m_GridParent.transform) rows.Add(row.GetComponent<ServerDataNode>());
        Assert.Equal(new[] { "本地服务器", "本地火爆服", "本地维护服" }, rows.ConvertAll(r => r.m_ServerName.text));
        Assert.Equal(new[] { "Login_7", "Login_6", "Login_8" }, rows.ConvertAll(r => r.m_ServerState.spriteName));

        // A server under maintenance cannot be chosen.
        Assert.True(UICamera.Click(rows[2].gameObject));
        Assert.True(popup.gameObject.activeSelf);
        Assert.True(UICamera.Click(rows[1].gameObject));

        Assert.False(popup.gameObject.activeSelf);
        LoginController login = TestGame.Find("LoginPanel").GetComponent<LoginController>();
        Assert.Equal("本地火爆服", login.m_SelectServerNode.m_ServerName.text);
        Assert.Equal("Login_6", login.m_SelectServerNode.m_ServerState.spriteName);
        Assert.True(login.m_LoginServerBtn.isEnabled);
    }

    [Fact] // JOBS.md #100: off mobile the Login screen reads its servers from Config/ServerList.ini
    public void LoginReadsTheServersFromTheIni()
    {
        TestGame.Boot();

        List<ServerData> servers = ServerDataManager.GetInstance().ServerDataList;
        Assert.Equal(new[] { 1, 2, 3 }, servers.ConvertAll(s => s.ID));
        ServerData hot = ServerDataManager.GetInstance().GetServerDataByID(2);
        Assert.Equal("127.0.0.1", hot.IP);
        Assert.Equal(TestGame.Server.Port, hot.Port);
        Assert.Equal(ServerState.Hot, hot.State);
        Assert.Null(ServerDataManager.GetInstance().GetServerDataByID(999));
    }

    [Fact] // JOBS.md #3: cancelled SDK sign-ins connect nothing; the next connects once, to a listed server even where neither the SDK's server nor the last one is listed
    public void SdkSignInAfterACancelConnectsOnceToAListedServer()
    {
        TestGame.Boot();
        int last = Util.GetInt("LastServerID1");
        Util.SetInt("LastServerID1", 999);
        try
        {
            foreach (GameObject root in Engine.Roots()) Object.DestroyImmediate(root);
            Engine.Reset();
            TestGame.Boot();
            int before = TestGame.Server.Requests.Count;
            int connects = 0;
            EventDispatcher.GetInstance().RegisterFixedEventListener(NetManager.CGNetConst.NETWORK_STATE_CHANGE, ev => connects += ev.GetInt("StateCode") == (int)NetManager.CGNETWORK_EVENT.BEGIN_CONNECT_GATE_SERVER ? 1 : 0);
            System.Action<int> answer = UCGameSdk.onLoginResult;
            UCGameSdk.onLoginResult = code => answer(1);
            TestGame.Click("LoginPanel/btnSDKLogin");
            TestGame.Click("LoginPanel/btnSDKLogin");
            UCGameSdk.onLoginResult = answer;
            Assert.Empty(TestGame.RoutesSince(before));

            UCConfig.serverid = 999;
            TestGame.Click("LoginPanel/btnSDKLogin");
            TestGame.WaitFor("LoadingPanel");
            Assert.Equal(1, connects);
        }
        finally
        {
            UCConfig.serverid = 1;
            Util.SetInt("LastServerID1", last);
        }
    }

    [Fact] // JOBS.md #5: an entry the server refuses, with no data, shows why and stays on the Login screen
    public void ARefusedEntryShowsWhyAndStaysOnLogin()
    {
        TestGame.Boot();
        using (TestGame.Answer("connector.entryHandler.entry", "null", 1))
        {
            TestGame.Click("LoginPanel/btnSDKLogin");
            TestGame.WaitFor("MessageBoxPanel");
        }
        Assert.Equal("该功能暂未开放", TestGame.MessageBox());
        Assert.Null(TestGame.Find("LoadingPanel"));
    }

    [Fact] // JOBS.md #4: in this SDK build the manual login box stays hidden; its login refuses a shielded name, else saves the name and the chosen server and connects there
    public void ManualLoginSendsTheTypedNameToTheChosenServer()
    {
        TestGame.Boot();
        TestGame.Click("LoginPanel/m_SelectServerBtn");
        Engine.RunFrame();
        TestGame.Click("ServerInfo(Clone)#2");
        LoginController login = TestGame.Find("LoginPanel").GetComponent<LoginController>();
        Assert.False(login.objBoxLogin.activeSelf);
        int before = TestGame.Server.Requests.Count;
        int last = GameConfig.GetInstance().LastServerID1;
        string saved = Util.GetString("AccountName");

        login.m_AccountName.text = "GM小王";
        login.OnLogin(null);
        TestGame.WaitFor("MessageBoxPanel");
        Assert.Equal("名字中含有屏蔽字，请重新输入", TestGame.MessageBox());
        Assert.Equal(saved, Util.GetString("AccountName"));
        Assert.Empty(TestGame.RoutesSince(before));

        login.m_AccountName.text = "zhaoyun";
        login.OnLogin(null);
        TestGame.RunUntil(() => TestGame.RoutesSince(before).Contains("connector.entryHandler.entry"));
        Assert.Equal("zhaoyun", Util.GetString("AccountName"));
        Assert.Equal(2, Util.GetInt("LastServerID1"));
        Assert.Equal(last, Util.GetInt("LastServerID2"));
        // The typed name is not the device's, so the login is no guest's.
        Assert.Equal("1", TestGame.LastSent("connector.entryHandler.entry")["ACCOUNTTYPE"].ToString());
    }
}
