using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using LuaFramework;
using LuaFramework.Manager;
using NetManager;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's NetworkManager and SocketClient against the game server stand-in on 127.0.0.1.
/// </summary>
public class NetworkTests : GameTest, IDisposable
{
    // One server for the run: ServerDataManager keeps the list it read, so every test's server
    // list names the same port.
    static GameServer.Server s_Server;

    readonly List<int> m_States = new List<int>();
    readonly EventListener m_StateListener;
    readonly string m_DataPath = Application.dataPath;
    // Screens a test opened: their OnDisable/OnDestroy unregister them (Engine.Reset sends none).
    readonly List<GameObject> m_Opened = new List<GameObject>();

    public NetworkTests()
    {
        if (s_Server == null)
        {
            s_Server = new GameServer.Server();
            s_Server.Start(0);
        }
        TestManagers.Start(new NetLoginData { GUID = "10001", Id = 10001, Level = 5 });
        AppFacade.Instance.AddManager<SceneManager>(ManagerName.Scene);
        ClearNetworkStatics();
        AppFacade.Instance.AddManager<NetworkManager>(ManagerName.Network);
        // Screens of earlier tests went without OnDestroy; their listeners on these events go.
        foreach (string name in new[] { CGNetConst.NETWORK_STATE_CHANGE, "sdk_init", "sdk_login", "connector.entryHandler.entry" })
        {
            EventDispatcher.GetInstance().UnRegisterNetEventListener(name);
        }
        m_StateListener = EventDispatcher.GetInstance().RegisterFixedEventListener(CGNetConst.NETWORK_STATE_CHANGE, ev => m_States.Add(ev.GetInt("StateCode")));
    }

    public void Dispose()
    {
        EventDispatcher.GetInstance().UnRegisterFixedEventListener(m_StateListener);
        UnityEngine.Object.Destroy(ManagerHelper.GetNetManager());
        foreach (GameObject go in m_Opened)
        {
            UnityEngine.Object.Destroy(go);
        }
        Engine.RunFrame();
        ClearNetworkStatics();
    }

    /// <summary>
    /// NetworkManager's route table and queues are static and a second Awake throws on a
    /// duplicate route, so each test (and whatever starts the game after it) finds them empty.
    /// </summary>
    static void ClearNetworkStatics()
    {
        foreach (string name in new[] { "_ResponseDic", "sEvents", "sEventCustoms" })
        {
            object value = typeof(NetworkManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            value.GetType().GetMethod("Clear").Invoke(value, null);
        }
    }

    /// <summary>Runs frames until the condition holds (the replies arrive on the socket's thread).</summary>
    void RunUntil(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(5);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "timed out; logged:\n" + string.Join("\n", Logged));
            Engine.RunFrame();
            Thread.Sleep(5);
        }
    }

    static List<string> RoutesSince(int index)
    {
        List<string> routes = new List<string>();
        List<GameServer.Server.Seen> seen = s_Server.Requests;
        for (int i = index; i < seen.Count; i++)
        {
            routes.Add(seen[i].Route);
        }
        return routes;
    }

    void Connect()
    {
        ManagerHelper.GetNetManager().SendConnect(GameServer.Server.HOST, s_Server.Port);
        RunUntil(() => m_States.Contains((int)CGNETWORK_EVENT.END_CONNECT_GATE_SERVER));
    }

    [Fact] // JOBS.md #3, #5
    public void SdkLoginConnectsThroughTheGateToTheServerInTheIniAndSendsTheEntryRequest()
    {
        GameConfig.GetInstance().LoadConfig();
        UCGameSdk.account = "liubei";
        GameObject uiCamera = new GameObject("UI Root");
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<UICamera>();
        m_Opened.Add(uiCamera);
        new GameObject("PowRecover").AddComponent<PowRecover>();
        Resources.RegisterPrefab("Login/LoginPanel", typeof(LoginController));
        GameObject prefab = Resources.Load<GameObject>("Login/LoginPanel");
        // The login screen reads the game's own server list, here a copy naming the stand-in.
        string dataPath = Path.Combine(Path.GetTempPath(), "net-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dataPath, "Config"));
        File.WriteAllText(Path.Combine(dataPath, "Config", "ServerList.ini"),
            "[Server]\nNum=1\n\n[Server1]\nID=1\nNAME=local\nIP=127.0.0.1\nPORT=" + s_Server.Port + "\nSTATE=0\n");
        ServerDataManager.GetInstance().ServerDataList.Clear();
        Application.dataPath = dataPath;
        LoginController login = UnityEngine.Object.Instantiate(prefab).GetComponent<LoginController>();
        m_Opened.Add(login.gameObject);
        Application.dataPath = m_DataPath;
        Directory.Delete(dataPath, true);
        Engine.RunFrame();
        // The SDK answered init, so its login button shows.
        Assert.True(login.btnSDKLogin.gameObject.activeSelf);
        int before = s_Server.Requests.Count;

        Assert.True(UICamera.Click(login.btnSDKLogin.gameObject));
        RunUntil(() => ManagerHelper.GetGameDataManager().GetPlayerInfo().Nick != null);

        List<GameServer.Server.Seen> seen = s_Server.Requests.GetRange(before, 2);
        Assert.Equal("gate.gateHandler.entry", seen[0].Route);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, (string)seen[0].Body["uid"]);
        Assert.Equal("connector.entryHandler.entry", seen[1].Route);
        Assert.Equal("sid_liubei", (string)seen[1].Body["ACCOUNTNAME"]);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, (string)seen[1].Body["UUID"]);
        // The entry reply reached LoginDataQuickReq: the player is the one the server named.
        Assert.Equal((string)seen[1].Body["PLAYERNAME"], ManagerHelper.GetGameDataManager().GetPlayerInfo().Nick);
    }

    [Fact] // JOBS.md #105, #106
    public void RequestsGoOutOneAtATimeInOrderAndEachReplyIsAppliedBeforeTheScreenHearsOfIt()
    {
        Connect();
        int soldiersWhenHeard = -1;
        EventDispatcher.GetInstance().RegisterNetEventListener("connector.soldierHandler.sendPlayerSoldier",
            ev => soldiersWhenHeard = ManagerHelper.GetGameDataManager().GetPlayerSoldierList().Count);
        int before = s_Server.Requests.Count;

        // Holding the frame lock keeps the first reply from being handed over.
        lock (Engine.SyncRoot)
        {
            CommonDataReq.SendRequestPlayerSoldiers();
            CommonDataReq.SendRequestGetTreasureData();
            ItemDataReq.SendRequestGetItemData();
            Thread.Sleep(300);
            Assert.Single(RoutesSince(before));
        }
        RunUntil(() => ManagerHelper.GetGameDataManager().GetItemList().Count == 2);

        Assert.Equal(new[] { "connector.soldierHandler.sendPlayerSoldier", "connector.itemHandler.sendPlayerTreasure", "connector.itemHandler.sendPlayerItem" }, RoutesSince(before));
        Assert.Equal(3, soldiersWhenHeard);
        Assert.Single(PlayerDataManager.GetInstance().GetTreasures());
        EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.soldierHandler.sendPlayerSoldier");
    }

    [Fact] // JOBS.md #105
    public void AServerPushReachesItsHandler()
    {
        Connect();

        s_Server.Push("onTrackPVPBattleData", "{\"code\":200,\"errcode\":-1,\"data\":{\"BattleId\":7,\"Players\":[{\"Id\":10002,\"Name\":\"张飞\"}]}}");
        RunUntil(() => ManagerHelper.GetGameDataManager().GetTrackPVPBattleData() != null);

        Assert.Equal(7, ManagerHelper.GetGameDataManager().GetTrackPVPBattleData().BattleId);
        Assert.Equal("张飞", ManagerHelper.GetGameDataManager().GetOpponentData().Name);
        Assert.Contains((int)CGNETWORK_EVENT.RECEIVE_NOTIFY, m_States);
    }

    [Fact] // JOBS.md #105
    public void ADroppedConnectionIsReportedAndTheNextRequestReconnectsAndGoesOut()
    {
        Connect();
        // Leaving the gate for the game server already raised one disconnect.
        int disconnects = m_States.FindAll(code => code == (int)CGNETWORK_EVENT.NETWORK_DISCONNECT).Count;
        s_Server.Drop();
        RunUntil(() => m_States.FindAll(code => code == (int)CGNETWORK_EVENT.NETWORK_DISCONNECT).Count > disconnects);
        int before = s_Server.Requests.Count;
        // LoadingDataTip resends the queued requests once the game server is back.
        EventListener resend = EventDispatcher.GetInstance().RegisterFixedEventListener(CGNetConst.NETWORK_STATE_CHANGE, ev =>
        {
            if (ev.GetInt("StateCode") == (int)CGNETWORK_EVENT.END_CONNECT_GAME_SERVER)
            {
                ManagerHelper.GetNetManager().SendBufferMessage();
            }
        });

        VersionReq.SendRequestVersion();
        RunUntil(() => PlayerDataManager.GetInstance().VersionData.Value != null);
        EventDispatcher.GetInstance().UnRegisterFixedEventListener(resend);

        Assert.Equal(new[] { "connector.entryHandler.entryAgain", "connector.playerHandler.getDataVersion" }, RoutesSince(before));
        Assert.Equal("10001", s_Server.Requests[before].Body["GUID"].ToString());
        Assert.Equal(2, PlayerDataManager.GetInstance().VersionData.Value.mailVersion);
    }

    [Fact] // JOBS.md #106
    public void AnErrorCodeInAReplyShowsTheErrorBoxWhoseConfirmResyncsTheVersions()
    {
        Connect();
        Resources.RegisterPrefab("Shared/InfoBox", typeof(UIMessageBox));
        string seeded = s_Server.Replies["connector.battleHandler.settlement"];
        s_Server.Replies["connector.battleHandler.settlement"] = "{\"code\":200,\"errcode\":2}";
        try
        {
            LuaNetworkHelper.SendRequest("connector.battleHandler.settlement", "{\"GUID\":\"10001\"}");
            RunUntil(() => UnityEngine.Object.FindObjectOfType<UIMessageBox>() != null);
        }
        finally
        {
            s_Server.Replies["connector.battleHandler.settlement"] = seeded;
        }
        UIMessageBox box = UnityEngine.Object.FindObjectOfType<UIMessageBox>();
        m_Opened.Add(box.gameObject);
        Assert.Equal("金币不足\n点击返回大厅", box.contentLabel.text);
        int before = s_Server.Requests.Count;

        box.OnConfirmButtonClick(null);
        RunUntil(() => PlayerDataManager.GetInstance().VersionData.Value != null);

        Assert.Equal(new[] { "connector.playerHandler.getDataVersion" }, RoutesSince(before));
    }
}
