using LuaFramework;
using UnityEngine;
using Xunit;

public class MailTests : GameTest
{
    [Fact] // JOBS.md #82: the mail box lists the mails; receiving one, then all, adds the items and counts the mails left
    public void MailBoxListsMailsAndReceivingTakesThem()
    {
        TestGame.Login();
        Assert.True(TestGame.Find("LobbyPanel/mailTip") != null);
        Assert.Equal("stand2", TestGame.Find("LobbyPanel/mailBoxAnim").GetComponent<SkeletonAnimation>().AnimationName);

        TestGame.Click("LobbyPanel/mailBoxAnim");
        TestGame.WaitFor("MailPanel");
        Assert.Equal(new[] { 1, 2 }, ManagerHelper.GetGameDataManager().GetMailDataList().ConvertAll(m => m.Id));

        // The Lua mail panel's receive buttons.
        int diamond = TestGame.Player.Diamond;
        TestGame.Await("connector.mailHandler.receiveMail", () => LuaNetworkHelper.SendRequestReceiveMail(1));
        Assert.Equal("0", TestGame.LastSent("connector.mailHandler.receiveMail")["ISALL"].ToString());
        Assert.Equal(new[] { 2 }, ManagerHelper.GetGameDataManager().GetMailDataList().ConvertAll(m => m.Id));
        Assert.Equal(diamond + 50, TestGame.Player.Diamond);
        Assert.Equal(1, PlayerDataManager.GetInstance().VersionData.Value.mailVersion);

        TestGame.Await("connector.mailHandler.receiveMail", () => LuaNetworkHelper.SendRequestReceiveAllMail());
        Assert.Equal("-1", TestGame.LastSent("connector.mailHandler.receiveMail")["MAILID"].ToString());
        Assert.Empty(ManagerHelper.GetGameDataManager().GetMailDataList());
        Assert.Equal(0, PlayerDataManager.GetInstance().VersionData.Value.mailVersion);
    }
}
