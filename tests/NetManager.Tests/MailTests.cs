using Xunit;

public class MailTests : GameTest
{
    [Fact] // JOBS.md #82: the mail box lists every mail (four); receiving one, then all, adds the items, a refused receive keeps them; closing redraws the mailbox
    public void MailBoxListsMailsAndReceivingTakesThem()
    {
        TestGame.Login();
        Assert.Equal("stand2", TestGame.Find("LobbyPanel/mailBoxAnim").GetComponent<SkeletonAnimation>().AnimationName);

        TestGame.Click("LobbyPanel/mailBoxAnim");
        TestGame.WaitFor("MailPanel");
        Assert.Equal("50", TestGame.Text("Mails/Mail_Item(Clone)#1/Num"));
        Assert.Equal("MailReward_7", TestGame.Find("Mails/Mail_Item(Clone)#2/Icon").GetComponent<UISprite>().spriteName);
        Assert.Equal("20", TestGame.Text("Mails/Mail_Item(Clone)#4/Num"));

        // A receive the server refuses, with no data, shows why and keeps the mails.
        using (TestGame.Answer("connector.mailHandler.receiveMail", "null", 1))
        {
            TestGame.Click("Mails/Mail_Item(Clone)#1/ReceiveButton");
            TestGame.WaitFor("MessageBoxPanel");
        }
        Assert.Equal("该功能暂未开放", TestGame.MessageBox());
        TestGame.Click("MessageBoxPanel");
        Assert.NotNull(TestGame.Find("Mails/Mail_Item(Clone)#4"));

        int diamond = TestGame.Player.Diamond;
        TestGame.Click("Mails/Mail_Item(Clone)#1/ReceiveButton");
        TestGame.RunUntil(() => TestGame.Find("Mails/Mail_Item(Clone)#4") == null);
        Assert.Equal("1", TestGame.LastSent("connector.mailHandler.receiveMail")["MAILID"].ToString());
        Assert.Equal("2", TestGame.Text("Mails/Mail_Item(Clone)#1/Num"));
        Assert.Equal(0f, TestGame.Find("Mails/Mail_Item(Clone)#1").transform.localPosition.x); // laid out without the old rows
        Assert.Equal(diamond + 50, TestGame.Player.Diamond);

        TestGame.Click("MailPanel/ReceiveAllButton");
        TestGame.RunUntil(() => TestGame.Find("Mails/Mail_Item(Clone)") == null);
        Assert.Equal("1", TestGame.LastSent("connector.mailHandler.receiveMail")["ISALL"].ToString());
        Assert.Equal(0, PlayerDataManager.GetInstance().VersionData.Value.mailVersion);

        TestGame.Click("MailPanel/CloseButton");
        Assert.Null(TestGame.Find("MailPanel"));
        Assert.Null(TestGame.Find("LobbyPanel/mailTip"));
        Assert.Equal("stand1", TestGame.Find("LobbyPanel/mailBoxAnim").GetComponent<SkeletonAnimation>().AnimationName);
    }
}
