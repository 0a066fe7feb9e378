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
        TestGame.Await("connector.shopHandler.getLimitTimeShop", () => LuaNetworkHelper.SendRequestCardShop(1), "{\"Goods\": [], \"NextCostType\": 2, \"CostType\": 2, \"Cost\": 10,"
            + " \"NextCost\": 20, \"Countdown\": 1893456000, \"Gold\": 5000, \"Diamond\": 290}");
        Assert.Equal(290, TestGame.Player.Diamond);

        int soldiers = PlayerDataManager.GetInstance().GetPlayerSoldiers().Count;
        using (TestGame.Answer("connector.shopHandler.buyLimitTimeShop", "{\"Goods\": [{\"Type\": 5, \"KeyId\": 500201, \"Num\": 1, \"BackId\": 9}],"
            + " \"Id\": 2, \"Gold\": 5000, \"Diamond\": 190}"))
        {
            LuaNetworkHelper.SendRequestCardBuy(2);
            TestGame.WaitFor("CardShopResultPanel");
        }
        Assert.Equal("2", TestGame.LastSent("connector.shopHandler.buyLimitTimeShop")["GOODSID"].ToString());
        Assert.Equal(190, TestGame.Player.Diamond);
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
        Assert.Equal(280, TestGame.Player.Diamond);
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
        EventDispatcher.GetInstance().RegisterCustomEventListener("connector.shopHandler.recharge", ev => charged++);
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
        }
    }

    /// <summary>From the Lobby to the activity set, its prefab holding the month card, fund and VIP tabs.</summary>
    static ActivitySetController OpenActivitySet()
    {
        TestGame.Login();
        ActivitySetController prefab = Resources.Load<GameObject>("Activity/ActivitySetPanel").GetComponent<ActivitySetController>();
        string[] tabs = { "MonthCard", "Fund", "VIP" };
        System.Type[] panels = { typeof(MonthCard), typeof(Fund), typeof(VIP) };
        for (int i = 0; i < 3; i++)
        {
            prefab.m_UIspriteList.Add(prefab.transform.Find(tabs[i] + "Tab").gameObject.GetComponent<UISprite>());
            GameObject panel = prefab.transform.Find(tabs[i]).gameObject;
            panel.AddComponent(panels[i]);
            panel.SetActive(false);
            prefab.m_activitySetPanel.Add(panel);
        }
        VIP vip = prefab.m_activitySetPanel[2].GetComponent<VIP>();
        vip.m_transforms.Add(vip.transform.Find("NotVIP"));
        vip.m_transforms.Add(vip.transform.Find("IsVIP"));
        TestGame.Click("LobbyPanel/ActivitySetButton");
        return TestGame.WaitFor("ActivitySetPanel").GetComponent<ActivitySetController>();
    }

    [Fact] // JOBS.md #80: the activity set opens on the month card; the tabs switch panels; closing hides it
    public void ActivitySetOpensOnTheMonthCardAndTabsSwitchPanels()
    {
        ActivitySetController set = OpenActivitySet();

        Assert.Equal("10001", TestGame.LastSent("connector.shopHandler.entryFund")["GUID"].ToString());
        Assert.Equal(new[] { "Activity_Key2", "Activity_Key1", "Activity_Key1" }, set.m_UIspriteList.ConvertAll(s => s.spriteName));
        Assert.NotNull(TestGame.Find("ActivitySetPanel/MonthCard"));
        Assert.Null(TestGame.Find("ActivitySetPanel/Fund"));

        // The tab buttons.
        set.OnFundButtonClick();
        Assert.Equal(new[] { "Activity_Key1", "Activity_Key2", "Activity_Key1" }, set.m_UIspriteList.ConvertAll(s => s.spriteName));
        Assert.Null(TestGame.Find("ActivitySetPanel/MonthCard"));
        Assert.Equal(4, TestGame.Find("ActivitySetPanel/Fund/m_Grid").transform.childCount);
        set.OnVIPButtonClick();
        Assert.Null(TestGame.Find("ActivitySetPanel/Fund"));
        Assert.NotNull(TestGame.Find("ActivitySetPanel/VIP/NotVIP"));

        set.CloseSelf();
        Assert.Null(TestGame.Find("ActivitySetPanel"));
    }

    [Fact] // JOBS.md #78: the growth fund is bought only when the SDK answers paid; then a level reward is claimed
    public void GrowthFundBuysOnlyWhenTheSdkAnswersPaid()
    {
        ActivitySetController set = OpenActivitySet();
        set.OnFundButtonClick();
        Engine.RunFrame();
        Fund fund = TestGame.Find("ActivitySetPanel/Fund").GetComponent<Fund>();
        LevelReward level5 = fund.m_Grid.transform.GetChild(0).GetComponent<LevelReward>();
        Assert.Equal("100x", level5.transform.FindChild("Count").GetComponent<UILabel>().text);
        Assert.Equal("战队等级达到5级可领取", level5.transform.FindChild("Desc").GetComponent<UILabel>().text);
        Assert.False(level5.m_GettedStamp.activeSelf);

        int bought = 0;
        EventDispatcher.GetInstance().RegisterCustomEventListener("connector.shopHandler.buyFund", ev => bought++);
        try
        {
            fund.OnBuyButtonClick();
            Engine.RunFrame();
            Assert.Equal(0, bought);
            Assert.True(fund.m_buyButton.activeSelf);
            level5.OnGetButtonClick();
            TestGame.RunUntil(() => TestGame.MessageBox() != null);
            Assert.Equal("请先购买成长基金", TestGame.MessageBox());
            Engine.RunFrame();
            TestGame.Click("MessageBoxPanel");

            // The server has the SDK's payment when the bought fund is fetched again.
            UCGameSdk.SetPaidForTest(true);
            TestGame.Await("connector.shopHandler.entryFund", () => fund.OnBuyButtonClick(), "{\"flag\": 1, \"playerFund\": []}");
            Assert.Equal(1, bought);
            Assert.False(fund.m_buyButton.activeSelf);
            Assert.True(fund.m_fundState.activeSelf);
            Assert.Equal("购买成长基金成功", TestGame.MessageBox());
            Engine.RunFrame();
            TestGame.Click("MessageBoxPanel");

            level5.OnGetButtonClick();
            TestGame.RunUntil(() => TestGame.MessageBox() != null);
            Assert.Equal("5", TestGame.LastSent("connector.shopHandler.getFundReward")["LEVEL"].ToString());
            Assert.Equal("领取成功，获得100钻石", TestGame.MessageBox());
            Assert.True(level5.m_GettedStamp.activeSelf);
            Assert.False(level5.m_GetButton.activeSelf);
        }
        finally
        {
            UCGameSdk.SetPaidForTest(false);
        }
    }

    [Fact] // JOBS.md #79: VIP costs 200 diamonds: the purchase shows the time left; short of diamonds nothing is sent
    public void VipPurchaseTakes200DiamondsAndShowsTheTimeLeft()
    {
        ActivitySetController set = OpenActivitySet();
        set.OnVIPButtonClick();
        VIP vip = TestGame.Find("ActivitySetPanel/VIP").GetComponent<VIP>();

        long end = PlayerDataManager.GetInstance().GetServerCurrentTime() + 3 * 86400 + 600;
        TestGame.Await("connector.shopHandler.buyVIP", () => vip.OnBuyButtonClick(), end.ToString());
        Assert.Equal(100, TestGame.Player.Diamond);
        Assert.Equal("VIP剩余时间：3天", TestGame.Text("ActivitySetPanel/VIP/IsVIP/ActivityDesc"));
        Assert.Null(TestGame.Find("ActivitySetPanel/VIP/NotVIP"));
        Assert.NotNull(TestGame.Find("LobbyPanel/m_Vip"));
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("购买VIP成功", TestGame.MessageBox());

        int sent = TestGame.Server.Requests.Count;
        vip.OnRechargeButtonClick();
        Engine.RunFrame();
        Assert.Equal(sent, TestGame.Server.Requests.Count);
        Assert.Equal(100, TestGame.Player.Diamond);
    }

    [Fact] // JOBS.md #77: the month card is bought only when the SDK answers paid
    public void MonthCardBuysOnlyWhenTheSdkAnswersPaid()
    {
        OpenActivitySet();
        MonthCard card = TestGame.Find("ActivitySetPanel/MonthCard").GetComponent<MonthCard>();
        int bought = 0;
        EventDispatcher.GetInstance().RegisterCustomEventListener("connector.shopHandler.buyMonthCard", ev => bought++);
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
        }
    }
}
