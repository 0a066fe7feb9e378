using LuaFramework;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact] // JOBS.md #74: the card shop shows its time left, its goods and the refresh's price; a soldier buy whose card is shown and whose good is then sold; a paid refresh, and the close
    public void CardShopBuysASoldierMarksItSoldAndRefreshes()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/m_CardShop");
        TestGame.WaitFor("CardShopPanel");

        Assert.Equal("0", TestGame.LastSent("connector.shopHandler.getLimitTimeShop")["REFRESH"].ToString());
        // The shop's own time to its end, not the arena shop's.
        Assert.NotEqual("00天00时00分", TestGame.Text("CardShopPanel/FreshTime"));
        Assert.Equal("弓箭手", TestGame.Text("Goods/Good0/Name"));
        Assert.Equal("100", TestGame.Text("Goods/Good0/Cost"));
        Assert.Equal("20", TestGame.Text("CardShopPanel/CostLabel"));
        Assert.Null(TestGame.Find("Goods/Good1"));
        Assert.Null(TestGame.Find("Goods/Good0/Sold"));

        int soldiers = PlayerDataManager.GetInstance().GetPlayerSoldiers().Count;
        TestGame.Click("Goods/Good0/BuyButton");
        TestGame.WaitFor("CardShopResultPanel");
        Assert.Equal("2", TestGame.LastSent("connector.shopHandler.buyLimitTimeShop")["GOODSID"].ToString());
        Assert.Equal(200, TestGame.Player.Diamond);
        Assert.Equal(soldiers + 1, PlayerDataManager.GetInstance().GetPlayerSoldiers().Count);
        Assert.Equal("弓箭手", TestGame.Text("CardShopResultPanel/m_SoldierInfoPanel/m_SoldierName"));
        TestGame.Click("CardShopResultPanel/m_ConfirmButton");
        Assert.NotNull(TestGame.Find("Goods/Good0/Sold"));
        Assert.Null(TestGame.Find("Goods/Good0/BuyButton"));

        TestGame.Click("CardShopPanel/RefreshButton");
        TestGame.RunUntil(() => TestGame.Find("Goods/Good0/BuyButton") != null);
        Assert.Equal("1", TestGame.LastSent("connector.shopHandler.getLimitTimeShop")["REFRESH"].ToString());
        Assert.Equal(180, TestGame.Player.Diamond);

        TestGame.Click("CardShopPanel/CloseButton");
        Assert.Null(TestGame.Find("CardShopResultPanel"));
        Assert.Null(TestGame.Find("CardShopPanel"));
    }

    [Fact] // JOBS.md #75: the roulette shows the wheel; a turn shows the won item and the diamonds left; return leads to the Lobby
    public void RouletteShowsTheWheelATurnShowsTheWonItemAndReturnLeadsHome()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnRoulette");
        TestGame.WaitFor("RoulettePanel");

        Assert.Null(TestGame.Find("LobbyPanel"));
        Assert.Equal("1000", TestGame.Text("RoulettePanel/Items/Item0/Num"));
        Assert.Equal("MailReward_13", TestGame.Find("Items/Item7/Icon").GetComponent<UISprite>().spriteName);

        TestGame.Click("RoulettePanel/TurnButton");
        TestGame.RunUntil(() => TestGame.Text("RoulettePanel/Won/Num") != "");
        Assert.Equal("2", TestGame.Text("RoulettePanel/Won/Num"));
        Assert.Equal("MailReward_7", TestGame.Find("Won/Icon").GetComponent<UISprite>().spriteName);
        Assert.Equal("280", TestGame.Text("RoulettePanel/Diamond"));
        Assert.Equal(new[] { 3 }, ManagerHelper.GetGameDataManager().GetRouletteData().GetItems);

        // A turn refused with no data shows why and keeps the diamonds.
        using (TestGame.Answer("connector.rouletteHandler.turnOne", "null", 3))
        {
            TestGame.Click("RoulettePanel/TurnButton");
            TestGame.WaitFor("MessageBoxPanel");
        }
        Assert.Equal("钻石不足", TestGame.MessageBox());
        Assert.Equal("280", TestGame.Text("RoulettePanel/Diamond"));
        TestGame.Click("MessageBoxPanel");

        TestGame.Click("RoulettePanel/ReturnButton");
        TestGame.WaitFor("LobbyPanel");
    }

    [Fact] // JOBS.md #76: the Lobby's offer icon opens its prices and countdown; the SDK refuses, or (set paid) the offer closes
    public void DiscountRechargeBuysOnlyWhenTheSdkAnswersPaid()
    {
        TestGame.Boot();
        long end = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3 * 3600 + 5 * 60 + 30;
        using (TestGame.Answer("connector.shopHandler.getRechargeData", "{\"State\": 1, \"RecId\": 2, \"EndTime\": " + end + "}"))
        {
            TestGame.SignIn();
        }
        Engine.Wait(1f, 0.5f);
        Assert.Equal("3时5分", TestGame.Text("LobbyPanel/m_ReCharge/m_text"));

        TestGame.Click("LobbyPanel/m_ReCharge");
        TestGame.WaitFor("ActivityChargePanel");
        Assert.Equal("300", TestGame.Text("ActivityChargePanel/m_LeftLabel"));
        Assert.Equal("98", TestGame.Text("ActivityChargePanel/m_RightLabel"));
        Assert.Equal("Fund_shuzi_3", TestGame.Find("m_tranNode/Digit0").GetComponent<UISprite>().spriteName);
        Assert.Null(TestGame.Find("m_tranNode/Digit1"));
        Assert.Equal("3时5分", TestGame.Text("ActivityChargePanel/m_TimeLabel"));

        TestGame.Click("ActivityChargePanel/ChargeButton");
        Assert.NotNull(TestGame.Find("ActivityChargePanel"));
        Assert.NotNull(TestGame.Find("LobbyPanel/m_ReCharge"));
        TestGame.Click("ActivityChargePanel/CloseButton");
        Assert.Null(TestGame.Find("ActivityChargePanel"));

        TestGame.Click("LobbyPanel/m_ReCharge");
        TestGame.WaitFor("ActivityChargePanel");
        WhilePaid(() => TestGame.Click("ActivityChargePanel/ChargeButton"));
        Assert.Null(TestGame.Find("ActivityChargePanel"));
        Assert.Null(TestGame.Find("LobbyPanel/m_ReCharge"));
    }

    /// <summary>Does the tap with the SDK's billing set paid by the test, then unpaid again.</summary>
    static void WhilePaid(System.Action tap)
    {
        UCGameSdk.SetPaidForTest(true);
        try
        {
            tap();
        }
        finally
        {
            UCGameSdk.SetPaidForTest(false);
        }
    }

    static void OpenActivitySet()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/ActivitySetButton");
        TestGame.WaitFor("ActivitySetPanel");
    }

    static string Tab(string name)
    {
        return TestGame.Find("ActivitySetPanel/" + name + "Tab").GetComponent<UISprite>().spriteName;
    }

    [Fact] // JOBS.md #80: the activity set opens on the month card; the tabs switch panels; it closes and opens again from the Fund button
    public void ActivitySetOpensOnTheMonthCardAndTabsSwitchPanels()
    {
        OpenActivitySet();

        Assert.Equal("10001", TestGame.LastSent("connector.shopHandler.entryFund")["GUID"].ToString());
        Assert.Equal("Activity_Key2", Tab("MonthCard"));
        Assert.NotNull(TestGame.Find("ActivitySetPanel/MonthCard"));
        Assert.Null(TestGame.Find("ActivitySetPanel/Fund"));

        TestGame.Click("ActivitySetPanel/FundTab");
        Assert.Equal("Activity_Key2", Tab("Fund"));
        Assert.Equal("Activity_Key1", Tab("MonthCard"));
        Assert.Null(TestGame.Find("ActivitySetPanel/MonthCard"));
        Assert.Equal(5, TestGame.Find("ActivitySetPanel/Fund/m_Grid").transform.childCount);
        TestGame.Click("ActivitySetPanel/VIPTab");
        Assert.Null(TestGame.Find("ActivitySetPanel/Fund"));
        Assert.NotNull(TestGame.Find("ActivitySetPanel/VIP/NotVIP"));

        TestGame.Click("ActivitySetPanel/CloseButton");
        Assert.Null(TestGame.Find("ActivitySetPanel"));
        TestGame.Click("LobbyPanel/FundButton");
        TestGame.WaitFor("ActivitySetPanel/MonthCard");
        Assert.Equal("Activity_Key2", Tab("MonthCard"));
    }

    [Fact] // JOBS.md #77: the month card is refused by the SDK; set paid, it is bought and shows its days
    public void MonthCardBuysOnlyWhenTheSdkAnswersPaid()
    {
        OpenActivitySet();
        TestGame.Click("MonthCard/Board/Main/BuyButton");
        Assert.NotNull(TestGame.Find("MonthCard/Board/Main/BuyButton"));

        WhilePaid(() => TestGame.Click("MonthCard/Board/Main/BuyButton"));
        Assert.Null(TestGame.Find("MonthCard/Board/Main/BuyButton"));
        Assert.Equal("月卡剩余30天", TestGame.Text("MonthCardState/Desc"));
    }

    [Fact] // JOBS.md #78: the growth fund is refused by the SDK; set paid, it is bought; then a level reward is claimed
    public void GrowthFundBuysOnlyWhenTheSdkAnswersPaid()
    {
        OpenActivitySet();
        TestGame.Click("ActivitySetPanel/FundTab");
        const string level5 = "Fund/m_Grid/LevelReward#1/";
        Assert.Equal("100x", TestGame.Text(level5 + "Count"));
        Assert.Equal("战队等级达到5级可领取", TestGame.Text(level5 + "Desc"));

        TestGame.Click("Fund/m_buyButton");
        Assert.NotNull(TestGame.Find("Fund/m_buyButton"));
        TestGame.Click(level5 + "m_GetButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("请先购买成长基金", TestGame.MessageBox());
        TestGame.Click("MessageBoxPanel");

        // The server has the SDK's payment when the bought fund is fetched again.
        WhilePaid(() => TestGame.Await("connector.shopHandler.entryFund", () => TestGame.Click("Fund/m_buyButton"), "{\"flag\": 1, \"playerFund\": []}"));
        Assert.Null(TestGame.Find("Fund/m_buyButton"));
        Assert.NotNull(TestGame.Find("Fund/m_fundState"));
        Assert.Equal("购买成长基金成功", TestGame.MessageBox());
        TestGame.Click("MessageBoxPanel");

        TestGame.Click(level5 + "m_GetButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("5", TestGame.LastSent("connector.shopHandler.getFundReward")["LEVEL"].ToString());
        Assert.Equal("领取成功，获得100钻石", TestGame.MessageBox());
        Assert.NotNull(TestGame.Find(level5 + "m_GettedStamp"));
        Assert.Null(TestGame.Find(level5 + "m_GetButton"));
    }

    [Fact] // JOBS.md #78: a second-class player's level reward stamps its own row, not the first class's row of that level
    public void FundRewardOfTheSecondClassStampsItsOwnRow()
    {
        System.Text.Json.Nodes.JsonNode entry = System.Text.Json.Nodes.JsonNode.Parse(TestGame.Server.Replies["connector.entryHandler.entry"])["data"];
        entry["Type"] = 2;
        using (TestGame.Answer("connector.entryHandler.entry", entry.ToJsonString()))
        using (TestGame.Answer("connector.shopHandler.entryFund", "{\"flag\": 1, \"playerFund\": []}"))
        {
            OpenActivitySet();
        }
        TestGame.Click("ActivitySetPanel/FundTab");

        TestGame.Click("Fund/m_Grid/LevelReward#5/m_GetButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("2", TestGame.LastSent("connector.shopHandler.getFundReward")["PTYPE"].ToString());
        Assert.NotNull(TestGame.Find("Fund/m_Grid/LevelReward#5/m_GettedStamp"));
        Assert.NotNull(TestGame.Find("Fund/m_Grid/LevelReward#1/m_GetButton"));
    }

    [Fact] // JOBS.md #79: VIP costs 200 diamonds: the purchase shows the time left; short of diamonds nothing is sent
    public void VipPurchaseTakes200DiamondsAndShowsTheTimeLeft()
    {
        OpenActivitySet();
        TestGame.Click("ActivitySetPanel/VIPTab");

        long end = PlayerDataManager.GetInstance().GetServerCurrentTime() + 3 * 86400 + 600;
        TestGame.Await("connector.shopHandler.buyVIP", () => TestGame.Click("VIP/NotVIP/BuyButton"), end.ToString());
        Assert.Equal(100, TestGame.Player.Diamond);
        Assert.Equal("VIP剩余时间：3天", TestGame.Text("VIP/IsVIP/ActivityDesc"));
        Assert.Null(TestGame.Find("VIP/NotVIP"));
        Assert.NotNull(TestGame.Find("LobbyPanel/m_Vip"));
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("购买VIP成功", TestGame.MessageBox());
        TestGame.Click("MessageBoxPanel");

        int sent = TestGame.Server.Requests.Count;
        TestGame.Click("VIP/IsVIP/RechargeButton");
        Assert.Equal(sent, TestGame.Server.Requests.Count);
        Assert.Equal(100, TestGame.Player.Diamond);
    }
}
