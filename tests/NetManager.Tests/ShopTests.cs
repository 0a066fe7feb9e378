using System.Collections.Generic;
using LuaFramework;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact] // JOBS.md #74: the card shop opens with its goods; a paid refresh and a soldier buy, whose card is shown
    public void CardShopRefreshesAndABoughtSoldierIsShown()
    {
        TestGame.Login();
        Resources.Load<GameObject>("CardShop/CardShopResultPanel").GetComponent<CardShopResultController>()
            .m_SoldierInfoPanel.AddComponent<LotterySoldierInfo>();
        TestGame.Click("LobbyPanel/m_CardShop");
        TestGame.WaitFor("CardShopPanel");

        Assert.Equal("0", TestGame.LastSent("connector.shopHandler.getLimitTimeShop")["REFRESH"].ToString());
        List<CardShopData> goods = ManagerHelper.GetGameDataManager().GetCardShopList();
        Assert.Equal(new[] { "进阶石", "弓箭手" }, goods.ConvertAll(g => g.Name));
        Assert.Equal(5, goods[1].ItemType);
        Assert.Equal(500201, goods[1].ItemId);

        // The Lua panel's refresh and buy buttons.
        using (TestGame.Answer("connector.shopHandler.getLimitTimeShop", "{\"Goods\": [], \"NextCostType\": 2, \"CostType\": 2, \"Cost\": 10,"
            + " \"NextCost\": 20, \"Countdown\": 1893456000, \"Gold\": 5000, \"Diamond\": 290}"))
        {
            TestGame.Await("connector.shopHandler.getLimitTimeShop", () => LuaNetworkHelper.SendRequestCardShop(1));
        }
        Assert.Equal(290, ManagerHelper.GetGameDataManager().GetPlayerInfo().Diamond);

        int soldiers = PlayerDataManager.GetInstance().GetPlayerSoldiers().Count;
        using (TestGame.Answer("connector.shopHandler.buyLimitTimeShop", "{\"Goods\": [{\"Type\": 5, \"KeyId\": 500201, \"Num\": 1, \"BackId\": 9}],"
            + " \"Id\": 2, \"Gold\": 5000, \"Diamond\": 190}"))
        {
            LuaNetworkHelper.SendRequestCardBuy(2);
            TestGame.WaitFor("CardShopResultPanel");
        }
        Assert.Equal("2", TestGame.LastSent("connector.shopHandler.buyLimitTimeShop")["GOODSID"].ToString());
        Assert.Equal(190, ManagerHelper.GetGameDataManager().GetPlayerInfo().Diamond);
        Assert.Equal(soldiers + 1, PlayerDataManager.GetInstance().GetPlayerSoldiers().Count);
        CardShopResultController result = TestGame.Find("CardShopResultPanel").GetComponent<CardShopResultController>();
        Assert.Equal("弓箭手", result.m_SoldierInfoPanel.GetComponent<LotterySoldierInfo>().m_SoldierName.text);
        Assert.True(result.m_ConfirmButton.activeSelf);
        Assert.False(result.m_ContinueButton.activeSelf);
    }

    [Fact] // JOBS.md #75: the roulette button opens the wheel; a turn keeps the won item and sets the diamonds
    public void RouletteOpensTheWheelAndATurnKeepsTheWonItem()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnRoulette");
        TestGame.WaitFor("RoulettePanel");

        Assert.Equal("Roulette", ManagerHelper.GetSceneManager().CurScene);
        RouletteData wheel = ManagerHelper.GetGameDataManager().GetRouletteData();
        Assert.Equal(8, wheel.Items.Count);
        Assert.Empty(wheel.GetItems);

        // The Lua wheel's turn button.
        TestGame.Await("connector.rouletteHandler.turnOne", () => LuaNetworkHelper.SendRequestTurnOneRoulette());
        Assert.Equal(new[] { 3 }, wheel.GetItems);
        Assert.Equal(280, ManagerHelper.GetGameDataManager().GetPlayerInfo().Diamond);
    }

    [Fact] // JOBS.md #76: the discount offer shows its prices and countdown; unpaid changes nothing, paid closes the offer
    public void DiscountRechargeBuysOnlyWhenTheSdkAnswersPaid()
    {
        TestGame.Boot();
        RechargeSelfController prefab = Resources.Load<GameObject>("Activity/ActivityChargePanel").GetComponent<RechargeSelfController>();
        prefab.m_tranNode.Find("Digit0");
        long end = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3 * 3600 + 5 * 60 + 30;
        using (TestGame.Answer("connector.shopHandler.getRechargeData", "{\"State\": 1, \"RecId\": 2, \"EndTime\": " + end + "}"))
        {
            TestGame.SignIn();
        }
        // The countdown is redrawn as the server clock ticks.
        Engine.Wait(1f, 0.5f);
        Assert.Equal("3时5分", TestGame.Text("LobbyPanel/m_ReCharge/m_text"));

        // The Lobby's recharge icon opens the offer.
        ManagerHelper.GetControlManager().CreateCtrl("Activity", "ActivityCharge");
        TestGame.WaitFor("ActivityChargePanel");
        Assert.Equal("300", TestGame.Text("ActivityChargePanel/m_LeftLabel"));
        Assert.Equal("98", TestGame.Text("ActivityChargePanel/m_RightLabel"));
        Assert.Equal("Fund_shuzi_3", TestGame.Find("ActivityChargePanel/m_tranNode/Digit0").GetComponent<UISprite>().spriteName);
        Assert.Equal("3时5分", TestGame.Text("ActivityChargePanel/m_TimeLabel"));

        int charged = 0;
        EventListener listener = EventDispatcher.GetInstance().RegisterCustomEventListener("connector.shopHandler.recharge", ev => charged++);
        RechargeSelfController offer = TestGame.Find("ActivityChargePanel").GetComponent<RechargeSelfController>();
        try
        {
            offer.OnClickChargeButton();
            Engine.RunFrame();
            Assert.Equal(0, charged);
            Assert.NotNull(TestGame.Find("ActivityChargePanel"));
            Assert.NotNull(TestGame.Find("LobbyPanel/m_ReCharge"));

            UCGameSdk.SetPaidForTest(true);
            offer.OnClickChargeButton();
            Engine.RunFrame();
            Assert.Equal(1, charged);
            Assert.Null(TestGame.Find("ActivityChargePanel"));
            Assert.Null(TestGame.Find("LobbyPanel/m_ReCharge"));
        }
        finally
        {
            UCGameSdk.SetPaidForTest(false);
            EventDispatcher.GetInstance().UnRegisterCustomEventListener(listener);
        }
    }
}
