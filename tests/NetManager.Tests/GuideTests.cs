using LuaFramework;
using Xunit;

public class GuideTests : GameTest
{
    /// <summary>Signs in with no guide done: the Lobby opens the guide after loading.</summary>
    static void OpenGuide()
    {
        using (TestGame.Answer("connector.playerHandler.sendGuide", "[]"))
        {
            TestGame.Login();
        }
        TestGame.WaitFor("GuidePanel");
    }

    [Fact] // JOBS.md #86: loading keeps the guides left and sends those the player meets as done; the guide runs the first left, step by step over the scenes, and tells the server when done
    public void LoadingKeepsTheGuidesLeftAndTheGuideRunsTheFirst()
    {
        OpenGuide();

        // Guide 1 is met past stage 1 (the player is at 3), guide 2 by owning soldier 500201.
        Assert.Equal("[1,2]", TestGame.LastSent("connector.playerHandler.addGuide")["KEYID"].ToJsonString());
        Assert.Equal(3, ManagerHelper.GetGameDataManager().GetGuideDupNow());
        Assert.Equal(3, GuideHelpManager.GetInstance().currentId);
        Assert.Equal("301", TestGame.Text("GuidePanel/Step"));

        TestGame.Click("GuidePanel/Step");
        Assert.Equal("302", TestGame.Text("GuidePanel/Step"));
        // The guide stays over the scenes at its step, and the Lobby's return starts no other.
        TestGame.Click("LobbyPanel/mBtnTeam");
        TestGame.WaitFor("TeamPanel");
        Assert.Equal("302", TestGame.Text("GuidePanel/Step"));
        TestGame.Click("TeamPanel/ReturnButton");
        TestGame.WaitFor("LobbyPanel");
        Assert.Equal("302", TestGame.Text("GuidePanel/Step"));
        TestGame.Click("GuidePanel/Step");
        TestGame.RunUntil(() => TestGame.LastSent("connector.playerHandler.addGuide")["KEYID"].ToJsonString() == "[3]");
        Assert.Null(TestGame.Find("GuidePanel"));
        Assert.Equal(0, GuideHelpManager.GetInstance().currentId);
        Assert.Empty(ManagerHelper.GetGameDataManager().GetCurrentGuide());
    }

    [Fact] // JOBS.md #87: while a guide runs the player plays on, and the lottery draws a pool at once, with no cost check or confirm
    public void WhileAGuideRunsTheLotteryDrawsAtOnce()
    {
        OpenGuide();
        TestGame.Click("LobbyPanel/mBtnLottery");
        TestGame.WaitFor("LotteryPanel");

        // The friendship pool costs 200 and the player has 100, which with no guide a box refuses.
        TestGame.Click("objSoldier/Pool1/m_Button");
        TestGame.WaitFor("LotteryResultPanel");
        Assert.Equal("1", TestGame.LastSent("connector.lotteryHandler.lottery")["LOTTERYID"].ToString());
        Assert.Null(TestGame.MessageBox());
    }
}
