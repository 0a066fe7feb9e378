using System.Collections.Generic;
using LuaFramework;
using LuaFramework.Manager;
using UnityEngine;
using Xunit;

public class GuideTests : GameTest
{
    [Fact] // JOBS.md #86: loading keeps the guides not yet done, sends those the player already meets as done; Lua runs one
    public void LoadingKeepsTheGuidesLeftAndSendsTheMetOnes()
    {
        using (TestGame.Answer("connector.playerHandler.sendGuide", "[]"))
        {
            TestGame.Login();
        }

        // Guide 1 is met past stage 1 (the player is at 3), guide 2 by owning soldier 500201.
        Assert.Equal("[1,2]", TestGame.LastSent("connector.playerHandler.addGuide")["KEYID"].ToJsonString());
        GameDataManager data = ManagerHelper.GetGameDataManager();
        Assert.Equal(new List<int> { 3 }, data.GetCurrentGuide());
        Assert.Equal(3, data.GetGuideDupNow());

        TestGame.Lua("LuaHelper.GetGameDataManager():StartGuide(3)");
        Assert.Equal(3, GuideHelpManager.GetInstance().currentId);
        TestGame.Lua("LuaHelper.GetGameDataManager():FinishGuide()");
        Assert.Empty(data.GetCurrentGuide());
        Assert.Equal(0, GuideHelpManager.GetInstance().currentId);
    }

    [Fact] // JOBS.md #87: in a guide step Lua hooks one tap on a button and lets only the Guide layer take taps
    public void GuideStepHooksATapAndTakesTapsOnTheGuideLayerOnly()
    {
        TestGame.Login();
        ManagerHelper.GetGameDataManager().StartGuide(3);
        TestGame.Lua(@"Guide = { taps = 0 }
            LuaHelper.AddButtonLisenter(GameObject.Find('UIRoot/Camera/LobbyPanel/mBtnLottery'), function() Guide.taps = Guide.taps + 1 end)");
        GameObject lottery = TestGame.Find("LobbyPanel/mBtnLottery");

        Assert.True(UICamera.Click(lottery));
        Assert.True(UICamera.Click(lottery));
        Assert.Equal(1.0, TestGame.Lua("return Guide.taps")[0]);

        // A box shown in the step keeps its confirm button tappable when only the Guide layer is.
        UIMessageBox.ShowMessageBox("点击确定");
        TestGame.Lua("LuaHelper.SetCameraEventReceiverMask({'Guide'})");
        Assert.False(UICamera.Click(lottery));
        Assert.True(UICamera.Click(TestGame.Find("MessageBox/ConfirmButton")));
    }
}
