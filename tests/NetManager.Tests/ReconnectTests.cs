using LuaFramework.Manager;
using NetManager;
using UnityEngine;
using Xunit;

public class ReconnectTests : GameTest
{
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

    [Fact] // JOBS.md #85: a connect with no answer for 8 s shows the reconnect box; reconnect asks again, relogin starts over at Login
    public void UnansweredConnectOffersReconnectAndRelogin()
    {
        TestGame.Login();
        LoadingDataTip tip = LoadingDataTip.Instance;
        // The socket starts a connect, and no answer comes.
        NetworkManager.AddCustomEvent(CGNetConst.NETWORK_STATE_CHANGE, (int)CGNETWORK_EVENT.BEGIN_CONNECT_GATE_SERVER);
        Engine.Wait(7.9f);
        Assert.True(tip.m_LoadingPanel.activeSelf);
        Assert.False(tip.mMessageBox.activeSelf);
        Engine.Wait(0.2f);
        Assert.True(tip.mConnectState.activeSelf);
        Assert.True(tip.mMessageBox.activeSelf);

        int before = TestGame.Server.Requests.Count;
        TestGame.Click("LoadingDataTip/mMessageBox/ConnectButton");
        Assert.False(tip.mMessageBox.activeSelf);
        TestGame.RunUntil(() => TestGame.RoutesSince(before).Contains("connector.entryHandler.entryAgain"));

        tip.ShowConnectBox();
        TestGame.Click("LoadingDataTip/mMessageBox/LoginButton");
        TestGame.RunUntil(() => TestGame.Find("Camera/LoginPanel") != null);
        Assert.Null(PlayerDataManager.GetInstance().VersionData.Value);

        // The player signs in again and gets back to the Lobby.
        Engine.RunFrame();
        TestGame.SignIn();
        // The Login screen read its server list again rather than adding to it.
        Assert.Equal(3, ServerDataManager.GetInstance().ServerDataList.Count);
    }

    [Fact] // JOBS.md #85: Escape leaves the game through the SDK; a logout reply quits too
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

            GameExitReq.SendRequestGameExit();
            TestGame.RunUntil(() => quits == 2);
        }
        finally
        {
            Application.quitting -= quit;
        }
    }
}
