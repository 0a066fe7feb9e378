using UnityEngine;
using Xunit;

public class EventTests : GameTest
{
    [Fact] // JOBS.md #107: an event reaches the fixed listeners, then the screen's, and the Lua panels; a scene change keeps only the fixed
    public void EventsReachFixedThenSceneListenersAndLua()
    {
        TestGame.Login();
        LobbyController lobby = TestGame.Find("LobbyPanel").GetComponent<LobbyController>();
        PlayerDataManager.GetInstance().VersionData.Value.mailVersion = 0;
        int fixedCalls = 0;
        bool tipWhenFixedRan = false;
        EventListener fixedListener = EventDispatcher.GetInstance().RegisterFixedEventListener("refresh_news", ev =>
        {
            fixedCalls++;
            tipWhenFixedRan = lobby.mailTip.activeSelf;
        });
        TestGame.Lua(@"News = { got = 0 }
            LobbyPanel.gameObject:GetComponent(LuaBehaviour):AddMessage('refresh_news', function() News.got = News.got + 1 end)");
        try
        {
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
        finally
        {
            EventDispatcher.GetInstance().UnRegisterFixedEventListener(fixedListener);
        }
    }
}
