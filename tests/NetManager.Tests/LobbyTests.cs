using LuaFramework;
using NetManager;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest
{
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
        Assert.Equal(new[] { "connector.mailHandler.getMailData" }, TestGame.RoutesSince(before));

        FeatureManager.GetInstance().SetMeetCondition(Feature.Task, true);
        before = TestGame.Server.Requests.Count;
        TestGame.Click("LobbyPanel/mBtnTask");
        TestGame.RunUntil(() => TestGame.Find("Camera/TaskPanel") != null);
        Assert.Equal(new[] { "connector.taskHandler.getTaskData" }, TestGame.RoutesSince(before));
        Assert.False(FeatureManager.GetInstance().IsMeetCondition(Feature.Task));

        // The battle button plays its click animation, taking no other tap till it ends.
        Assert.True(UICamera.Click(lobby.mBtnPVPBattle));
        Assert.Equal("click1", lobby.mBtnBattleAnim.AnimationName);
        Assert.False(UICamera.Click(TestGame.Find("LobbyPanel/mBtnLottery")));
        TestGame.RunUntil(() => TestGame.Find("Camera/InstancePVPPanel") != null);
        Assert.Null(TestGame.Find("Camera/LobbyPanel"));
    }

    [Fact] // JOBS.md #11: the lobby redraws its badges when fresh data versions or a VIP purchase come in
    public void LobbyRedrawsItsBadges()
    {
        TestGame.Login();
        LobbyController lobby = TestGame.Find("LobbyPanel").GetComponent<LobbyController>();
        Assert.True(lobby.mailTip.activeSelf);
        Assert.False(lobby.m_Vip.gameObject.activeSelf);
        TestGame.Await("connector.playerHandler.getDataVersion", VersionReq.SendRequestVersion, "{\"rouletteVersion\":0,\"mailVersion\":0}");
        Assert.False(lobby.mailTip.activeSelf);
        Assert.Equal("stand1", lobby.mailBoxAnim.AnimationName);
        Assert.False(lobby.m_BtnRouletteIconNew.activeSelf);

        TestGame.Await("connector.shopHandler.buyVIP", ActivityDataReq.SendRequestBuyVIP);
        Assert.True(lobby.m_Vip.gameObject.activeSelf);
    }

    [Fact] // JOBS.md #13: a new name from Lua is kept once the server takes it, and the lobby shows it; a CDK is redeemed
    public void RenameAndCdkShowInTheLobby()
    {
        TestGame.Login();
        LobbyController lobby = TestGame.Find("LobbyPanel").GetComponent<LobbyController>();
        LuaNetworkHelper.SendRequestPlayerNameData("关云长");
        TestGame.RunUntil(() => lobby.playerName.text == "关云长");
        Assert.Equal("关云长", TestGame.LastSent("connector.playerHandler.resetNick")["NICK"].ToString());
        Assert.Equal("关云长", TestGame.Player.Nick);

        PlayerDataReq.SendRequestCDKData("ABCD1234");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("兑换成功", TestGame.MessageBox());
        Assert.Equal("ABCD1234", TestGame.LastSent("connector.activityHandler.getCDKReward")["CDK"].ToString());
    }

    [Fact] // JOBS.md #13: a name the server refuses is not kept; its error shows
    public void RefusedRenameKeepsTheOldName()
    {
        TestGame.Login();
        LobbyController lobby = TestGame.Find("LobbyPanel").GetComponent<LobbyController>();
        string name = lobby.playerName.text;
        TestGame.Await("connector.playerHandler.resetNick", () => LuaNetworkHelper.SendRequestPlayerNameData("诸葛云长"), "null", 1);
        Assert.Equal(ManagerHelper.GetDBDataManager().GetErrorCodeData(1).Message, TestGame.MessageBox());
        Assert.Equal(name, lobby.playerName.text);
        Assert.Equal(name, TestGame.Player.Nick);
    }

    [Fact] // JOBS.md #12: below its cap the arena stamina gains a point each fifteen minutes of server time; at the cap a spent point takes a full interval
    public void ArenaStaminaGainsAPointEachFifteenMinutes()
    {
        TestGame.Login();
        PlayerInfo player = TestGame.Player;
        // Half a second past a tick of the server clock, frames of a second each cross one tick.
        int next = LuaHelper.GetSpPowerNextTime();
        TestGame.RunUntil(() => LuaHelper.GetSpPowerNextTime() != next);
        Engine.Wait(0.5f);
        next = LuaHelper.GetSpPowerNextTime();

        Engine.Wait(next - 1.5f, 1f);
        Assert.Equal(5, player.SpPower);
        Engine.Wait(0.5f, 1f);
        Assert.Equal(6, player.SpPower);
        Assert.Equal(900, LuaHelper.GetSpPowerNextTime());

        player.SpPower = player.MaxSp;
        Engine.Wait(299.5f, 1f);
        player.SpPower = player.MaxSp - 1;
        Engine.Wait(898.5f, 1f);
        Assert.Equal(player.MaxSp - 1, player.SpPower);
        Engine.Wait(0.5f, 1f);
        Assert.Equal(player.MaxSp, player.SpPower);
    }
}
