using UnityEngine;
using Xunit;

public class SdkTests : GameTest
{
    [Fact] // JOBS.md #77
    public void AMonthCardPurchaseStaysUnpaidUnlessTheTestPays()
    {
        TestManagers.Start(new NetLoginData { Level = 5 });
        SDKHelp.Init();
        // Screens of earlier tests went without OnDestroy; their purchase listeners go.
        EventDispatcher.GetInstance().UnRegisterNetEventListener("sdk_buy_success");
        Resources.RegisterPrefab("Activity/MonthCard", typeof(MonthCard));
        MonthCard card = Object.Instantiate(Resources.Load<GameObject>("Activity/MonthCard")).GetComponent<MonthCard>();
        // A paid answer makes the screen raise its buyMonthCard success.
        int bought = 0;
        EventListener listener = EventDispatcher.GetInstance().RegisterCustomEventListener("connector.shopHandler.buyMonthCard", ev => bought++);
        try
        {
            card.OnBuyButtonClick();
            Assert.Equal(0, bought);

            UCGameSdk.SetPaidForTest(true);
            card.OnBuyButtonClick();
            Assert.Equal(1, bought);
        }
        finally
        {
            UCGameSdk.SetPaidForTest(false);
            EventDispatcher.GetInstance().UnRegisterCustomEventListener(listener);
            Object.Destroy(card.gameObject);
            Engine.RunFrame();
        }
    }

    [Fact] // JOBS.md #113: the Login screen starts the UC SDK; its sign-in gives the session the login sends
    public void SdkSignInGivesTheSessionTheLoginSends()
    {
        TestGame.Boot();
        // The sign-in button shows once the SDK answers its init.
        Assert.NotNull(TestGame.Find("LoginPanel/btnSDKLogin"));

        UCGameSdk.account = "zhao";
        try
        {
            TestGame.Click("LoginPanel/btnSDKLogin");
            TestGame.RunUntil(() => TestGame.Find("LobbyPanel") != null);
        }
        finally
        {
            UCGameSdk.account = "guest";
        }
        Assert.True(UCGameSdkHelper.isLoginOK);
        Assert.Equal("sid_zhao", TestGame.Server.Requests.FindLast(r => r.Route == "connector.entryHandler.entry").Body["ACCOUNTNAME"].ToString());
    }
}
