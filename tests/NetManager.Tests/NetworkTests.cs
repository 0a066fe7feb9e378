using System.Threading;
using LuaFramework;
using LuaFramework.Manager;
using NetManager;
using UnityEngine;
using Xunit;

/// <summary>The socket, the route dispatch and the event bus, with the game's wait, reconnect and exit.</summary>
public class NetworkTests : GameTest
{
    [Fact] // JOBS.md #105, #106: requests go out one at a time in order, and each reply is applied before the screen hears of it
    public void RequestsGoOutOneAtATimeAndEachReplyIsAppliedBeforeTheScreenHearsOfIt()
    {
        TestGame.Login();
        ManagerHelper.GetGameDataManager().GetPlayerSoldierList().Clear();
        int soldiersWhenHeard = -1;
        bool itemsHeard = false;
        EventDispatcher.GetInstance().RegisterCustomEventListener("connector.soldierHandler.sendPlayerSoldier",
            ev => soldiersWhenHeard = ManagerHelper.GetGameDataManager().GetPlayerSoldierList().Count);
        EventDispatcher.GetInstance().RegisterCustomEventListener("connector.itemHandler.sendPlayerItem", ev => itemsHeard = true);
        int before = TestGame.Server.Requests.Count;

        // Holding the frame lock keeps the first reply from being handed over.
        lock (Engine.SyncRoot)
        {
            CommonDataReq.SendRequestPlayerSoldiers();
            CommonDataReq.SendRequestGetTreasureData();
            ItemDataReq.SendRequestGetItemData();
            SpinWait.SpinUntil(() => TestGame.Server.Requests.Count > before, 5000);
            Assert.Single(TestGame.RoutesSince(before));
        }
        TestGame.RunUntil(() => itemsHeard);

        Assert.Equal(new[] { "connector.soldierHandler.sendPlayerSoldier", "connector.itemHandler.sendPlayerTreasure", "connector.itemHandler.sendPlayerItem" }, TestGame.RoutesSince(before));
        Assert.Equal(4, soldiersWhenHeard);
    }

    [Fact] // JOBS.md #85: after the connection is lost, the next request reconnects behind the wait spinner, then goes out
    public void LostConnectionReconnectsOnTheNextRequest()
    {
        TestGame.Login();
        LoadingDataTip tip = LoadingDataTip.Instance;
        bool lost = false;
        EventDispatcher.GetInstance().RegisterCustomEventListener(CGNetConst.NETWORK_STATE_CHANGE, ev => lost |= ev.GetInt("StateCode") == (int)CGNETWORK_EVENT.NETWORK_DISCONNECT);
        TestGame.Server.Drop();
        TestGame.RunUntil(() => lost);
        int before = TestGame.Server.Requests.Count;

        TestGame.Click("LobbyPanel/mailBoxAnim");
        Engine.RunFrame();
        Assert.True(tip.m_LoadingPanel.activeSelf);
        TestGame.RunUntil(() => TestGame.Find("Camera/MailPanel") != null);

        Assert.Equal(new[] { "connector.entryHandler.entryAgain", "connector.mailHandler.getMailData" }, TestGame.RoutesSince(before));
        Assert.Equal("10001", TestGame.Server.Requests[before].Body["GUID"].ToString());
        Engine.RunFrame();
        Assert.False(tip.m_LoadingPanel.activeSelf);
        Assert.False(tip.mMessageBox.activeSelf);
    }

    [Fact] // JOBS.md #85: a request on a line gone silent leaves the wait spinner up; after 8 s the box offers reconnect, which sends the request again, or relogin, which starts over at Login
    public void LineLostMidRequestOffersReconnectAndRelogin()
    {
        TestGame.Login();
        LoadingDataTip tip = LoadingDataTip.Instance;
        System.Action requestOnASilentLine = () =>
        {
            TestGame.Server.Silence();
            TestGame.Click("LobbyPanel/mailBoxAnim");
            Engine.Wait(7.9f);
            Assert.True(tip.m_LoadingPanel.activeSelf);
            Assert.False(tip.mMessageBox.activeSelf);
            Engine.Wait(0.2f);
            Assert.True(tip.mConnectState.activeSelf);
            Assert.True(tip.mMessageBox.activeSelf);
        };
        requestOnASilentLine();
        int before = TestGame.Server.Requests.Count;
        TestGame.Click("LoadingDataTip/mMessageBox/ConnectButton");
        Assert.False(tip.mMessageBox.activeSelf);
        TestGame.RunUntil(() => TestGame.Find("Camera/MailPanel") != null);
        Assert.Equal(new[] { "connector.entryHandler.entryAgain", "connector.mailHandler.getMailData" }, TestGame.RoutesSince(before));

        requestOnASilentLine();
        TestGame.Click("LoadingDataTip/mMessageBox/LoginButton");
        TestGame.RunUntil(() => TestGame.Find("Camera/LoginPanel") != null);
        Assert.Null(PlayerDataManager.GetInstance().VersionData.Value);

        // The player signs in again and gets back to the Lobby.
        Engine.RunFrame();
        TestGame.SignIn();
        // The Login screen read its server list again rather than adding to it.
        Assert.Equal(3, ServerDataManager.GetInstance().ServerDataList.Count);
    }

    [Fact] // JOBS.md #85: Escape leaves the game through the SDK; the Option panel's logout quits once the server answers
    public void EscapeAndLogoutQuitTheGame()
    {
        TestGame.Login();
        int quits = 0;
        System.Action quit = () => quits++;
        Application.quitting += quit;
        try
        {
            Input.PressKey(KeyCode.Escape);
            Engine.RunFrame();
            Assert.Equal(1, quits);

            TestGame.Click("LobbyPanel/OptionButton");
            TestGame.Click("OptionPanel/LogoutButton");
            TestGame.RunUntil(() => quits == 2);
            Assert.Equal("10001", TestGame.LastSent("connector.entryHandler.logout")["GUID"].ToString());
        }
        finally
        {
            Application.quitting -= quit;
        }
    }

    [Fact] // JOBS.md #107: an event reaches the fixed listeners, then the screen's, and the Lua panels; a scene change keeps only the fixed
    public void EventsReachFixedThenSceneListenersAndLua()
    {
        TestGame.Login();
        LobbyController lobby = TestGame.Find("LobbyPanel").GetComponent<LobbyController>();
        PlayerDataManager.GetInstance().VersionData.Value.mailVersion = 0;
        int fixedCalls = 0;
        bool tipWhenFixedRan = false;
        EventDispatcher.GetInstance().RegisterFixedEventListener("refresh_news", ev =>
        {
            fixedCalls++;
            tipWhenFixedRan = lobby.mailTip.activeSelf;
        });
        TestGame.Lua(@"News = { got = 0 }
            LobbyPanel.gameObject:GetComponent(LuaBehaviour):AddMessage('refresh_news', function() News.got = News.got + 1 end)");
        EventHelper.SendRefreshNews();
        Assert.True(tipWhenFixedRan);
        Assert.False(lobby.mailTip.activeSelf);
        Assert.Equal(1.0, TestGame.Lua("return News.got")[0]);

        TestGame.Click("LobbyPanel/mBtnLottery");
        TestGame.WaitFor("Camera/LotteryPanel");
        EventHelper.SendRefreshNews();
        Assert.Equal(2, fixedCalls);
        Assert.Equal(1.0, TestGame.Lua("return News.got")[0]);
    }

    [Fact] // JOBS.md #107: unregistering takes only that listener, also from within a dispatch
    public void UnregisteringTakesOnlyThatListener()
    {
        TestGame.Boot();
        int heard = 0;
        EventListener once = null;
        once = EventDispatcher.GetInstance().RegisterCustomEventListener("refresh_news", ev => EventDispatcher.GetInstance().UnRegisterCustomEventListener(once));
        EventListener.CallBack gone = ev => heard += 1;
        EventDispatcher.GetInstance().RegisterNetEventListener("refresh_news", gone);
        EventDispatcher.GetInstance().RegisterNetEventListener("refresh_news", ev => heard += 10);
        EventDispatcher.GetInstance().UnRegisterNetEventListener("refresh_news", gone);
        EventHelper.SendRefreshNews();
        Assert.Equal(10, heard);
    }
}
