using LuaFramework;
using UnityEngine;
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

    [Fact] // JOBS.md #86: loading keeps the guides left and sends those the player meets as done; the guide runs the first left, step by step
    public void LoadingKeepsTheGuidesLeftAndTheGuideRunsTheFirst()
    {
        OpenGuide();

        // Guide 1 is met past stage 1 (the player is at 3), guide 2 by owning soldier 500201.
        Assert.Equal("[1,2]", TestGame.LastSent("connector.playerHandler.addGuide")["KEYID"].ToJsonString());
        Assert.Equal(3, ManagerHelper.GetGameDataManager().GetGuideDupNow());
        Assert.Equal(3, GuideHelpManager.GetInstance().currentId);
        Assert.Equal("301", TestGame.Text("GuidePanel/Step"));

        TestGame.Click("GuidePanel");
        Assert.Equal("302", TestGame.Text("GuidePanel/Step"));
        TestGame.Click("GuidePanel");
        Assert.Null(TestGame.Find("GuidePanel"));
        Assert.Equal(0, GuideHelpManager.GetInstance().currentId);
        Assert.Empty(ManagerHelper.GetGameDataManager().GetCurrentGuide());
        TestGame.Click("LobbyPanel/mBtnTask");
    }

    [Fact] // JOBS.md #87: while a guide runs only the Guide layer takes taps; a box's confirm moves there; Lua hooks one tap
    public void GuideTakesTapsOnTheGuideLayerOnly()
    {
        OpenGuide();
        Assert.StartsWith("cannot click", Host.Screen.Tap("LobbyPanel/mBtnLottery"));

        UIMessageBox.ShowMessageBox("点击确定");
        Assert.True(UICamera.Click(TestGame.Find("MessageBox/ConfirmButton")));

        TestGame.Lua(@"Guide = { taps = 0 }
            LuaHelper.AddButtonLisenter(GameObject.Find('UIRoot/Camera/GuidePanel/Step'), function() Guide.taps = Guide.taps + 1 end)");
        Assert.True(UICamera.Click(TestGame.Find("GuidePanel/Step")));
        Assert.True(UICamera.Click(TestGame.Find("GuidePanel/Step")));
        Assert.Equal(1.0, TestGame.Lua("return Guide.taps")[0]);
    }
}
