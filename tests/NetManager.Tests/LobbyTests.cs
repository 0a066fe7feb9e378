using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest
{
    static string Sent(int from)
    {
        List<string> routes = new List<string>();
        foreach (GameServer.Server.Seen seen in TestGame.Server.Requests.GetRange(from, TestGame.Server.Requests.Count - from)) routes.Add(seen.Route);
        return string.Join(" ", routes);
    }

    [Fact] // JOBS.md #10: the lobby buttons open their panels and scenes, after the server's reply
    public void LobbyButtonsOpenTheirPanelsAndScenes()
    {
        TestGame.Login();
        LobbyController lobby = TestGame.Find("LobbyPanel").GetComponent<LobbyController>();

        TestGame.Click("LobbyPanel/OptionButton");
        Assert.True(lobby.OptionPanel.activeSelf);

        int before = TestGame.Server.Requests.Count;
        TestGame.Click("LobbyPanel/mailBoxAnim");
        TestGame.RunUntil(() => TestGame.Find("Camera/MailPanel") != null);
        Assert.Equal("connector.mailHandler.getMailData", Sent(before));

        // The battle button plays its click animation, taking no other tap till it ends.
        Assert.True(UICamera.Click(lobby.mBtnPVPBattle));
        Assert.Equal("click1", lobby.mBtnBattleAnim.AnimationName);
        Assert.False(UICamera.Click(TestGame.Find("LobbyPanel/mBtnLottery")));
        TestGame.RunUntil(() => TestGame.Find("Camera/InstancePVPPanel") != null);
        Assert.Null(TestGame.Find("Camera/LobbyPanel"));
    }
}
