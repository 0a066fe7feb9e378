/*
 * Drives the lottery screen through the TestGame helpers the way a player would, then checks the
 * screen objects, message boxes and requests that result. Each test starts with OpenLottery. The
 * second test scopes a scripted server reply to each draw with a using block around
 * TestGame.Answer. It then follows the result panel from the egg animation through the cards, the
 * Again and Confirm buttons, and back to the Lobby.
 */
using Xunit;

public class LotteryTests : GameTest
{
    /// <summary>
    /// Logs in and opens the lottery panel from the lobby, so any path under objSoldier can only be
    /// found after this has run.
    /// </summary>
    static void OpenLottery()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnLottery");
        TestGame.WaitFor("LotteryPanel");
    }

    [Fact] // JOBS.md #72: the lottery screen shows the pools in order with their tries; a confirmed pool is drawn
    public void LotteryScreenShowsPoolsAndAConfirmedPoolIsDrawn()
    {
        OpenLottery();

        Assert.Equal("Lottery", ManagerHelper.GetSceneManager().CurScene);
        // The pools are laid out in order, so the third pool sits at x 400.
        Assert.Equal(400f, TestGame.Find("objSoldier/Pool3").transform.localPosition.x);
        Assert.Equal(" 1/1", TestGame.Text("objSoldier/Pool1/m_RemainTimes"));
        Assert.Equal("280", TestGame.Text("objSoldier/Pool2/m_CostNumber"));
        Assert.Null(TestGame.Find("LotteryPanel/objEquip"));

        // The equipment tab: today's diamond hunt is used up, the closed ten-hunt is hidden.
        TestGame.Click("LotteryPanel/toggleEquip");
        // Switching tabs removes the soldier pools, which is why the test toggles back before
        // clicking objSoldier buttons again.
        Assert.Null(TestGame.Find("LotteryPanel/objSoldier"));
        Assert.Null(TestGame.Find("objEquip/Pool8/m_Button"));
        Assert.NotNull(TestGame.Find("objEquip/Pool8/m_DisableButton"));
        Assert.Null(TestGame.Find("objEquip/Pool9"));
        TestGame.Click("LotteryPanel/toggleSoldier");

        // The friendship pool costs 200 and the player has 100.
        TestGame.Click("objSoldier/Pool1/m_Button");
        // The message box appears only after some frames, so the test polls for it instead of
        // asserting at once.
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("您的友情点不足,无法购买", TestGame.MessageBox());
        // Clicking the box dismisses it, which frees the next pool button to be clicked.
        TestGame.Click("MessageBoxPanel");

        TestGame.Click("objSoldier/Pool2/m_Button");
        Assert.Equal("确定要购买钻石招募吗?", TestGame.Text("BuyLotteryTipView(Clone)/contentLabel"));
        TestGame.Click("BuyLotteryTipView(Clone)/ConfirmButton");
        TestGame.WaitFor("LotteryResultPanel");

        // LastSent reads the body of the latest lottery request; "2" is the id of the diamond pool
        // just confirmed.
        Assert.Equal("2", TestGame.LastSent("connector.lotteryHandler.lottery")["LOTTERYID"].ToString());
        Assert.Null(TestGame.Find("BuyLotteryTipView(Clone)"));
    }

    [Fact] // JOBS.md #73: the draw adds the items; the egg breaks, the cards show one by one; again, back to the pools; a ten-draw's grid with its equipment, again on it redraws; back to the Lobby
    public void DrawResultShowsTheCardsOneByOneOrInAGridThenLeads()
    {
        OpenLottery();
        int soldiers = PlayerDataManager.GetInstance().GetPlayerSoldiers().Count;
        TestGame.Click("objSoldier/Pool2/m_Button");
        // The scripted reply applies only inside this block. It holds one soldier (Type 5) and one
        // equipment (Type 13), plus the new currency totals.
        using (TestGame.Answer("connector.lotteryHandler.lottery", "{\"LotteryId\": 2, \"Items\": [{\"Type\": 5, \"KeyId\": 500201, \"Num\": 1, \"BackId\": 4},"
            + " {\"Type\": 13, \"KeyId\": 1001, \"Num\": 1, \"BackId\": 5}], \"Gold\": 5000, \"Friend\": 90, \"Diamond\": 5100}"))
        {
            TestGame.Click("BuyLotteryTipView(Clone)/ConfirmButton");
            TestGame.WaitFor("LotteryResultPanel");
        }

        // The Type 5 item adds one soldier, and the reply's Diamond value of 5100 becomes the
        // player's total.
        Assert.Equal(soldiers + 1, PlayerDataManager.GetInstance().GetPlayerSoldiers().Count);
        Assert.Equal(5100, TestGame.Player.Diamond);
        Assert.Equal(1, ManagerHelper.GetGameDataManager().GetLotteryTimeData().SoldierNormalTime);
        // The card panels exist only after the egg animation is skipped.
        Assert.Null(TestGame.Find("LotteryResultPanel/m_SoldierInfoPanel"));
        TestGame.Click("LotteryResultPanel/SkipButton");
        Assert.Null(TestGame.Find("LotteryResultPanel/m_OpenEggAnim"));
        Assert.Equal("弓箭手", TestGame.Text("LotteryResultPanel/m_SoldierInfoPanel/m_SoldierName"));
        // Again stays hidden while cards remain; Continue moves from the soldier card to the
        // equipment card.
        Assert.Null(TestGame.Find("LotteryResultPanel/m_AgainButton"));

        TestGame.Click("LotteryResultPanel/m_ContinueButton");
        Assert.Equal("青龙刀", TestGame.Text("LotteryResultPanel/m_EquipInfoPanel/m_EquipName"));
        Assert.Null(TestGame.Find("LotteryResultPanel/m_ContinueButton"));
        // The Again price matches the 280 cost shown for Pool2.
        Assert.Equal("x 280", TestGame.Text("LotteryResultPanel/m_AgainCurencyValue"));

        // Today's one diamond draw is used up.
        TestGame.Click("LotteryResultPanel/m_AgainButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("今日次数已经用完", TestGame.MessageBox());
        TestGame.Click("MessageBoxPanel");

        TestGame.Click("LotteryResultPanel/m_ConfirmButton");
        TestGame.WaitFor("LotteryPanel");

        // The ten-draw: nine soldiers and an equipment with its stars, in the grid.
        string ten = "{\"LotteryId\": 3, \"Items\": [" + string.Concat(System.Linq.Enumerable.Repeat("{\"Type\": 5, \"KeyId\": 500201, \"Num\": 1, \"BackId\": 4}, ", 9))
            + "{\"Type\": 13, \"KeyId\": 1001, \"Num\": 1, \"BackId\": 5}], \"Gold\": 5000, \"Friend\": 90, \"Diamond\": 2580}";
        TestGame.Click("objSoldier/Pool3/m_Button");
        using (TestGame.Answer("connector.lotteryHandler.lottery", ten))
        {
            TestGame.Click("BuyLotteryTipView(Clone)/ConfirmButton");
            TestGame.WaitFor("LotteryResultPanel");
            TestGame.Click("LotteryResultPanel/SkipButton");
            TestGame.WaitFor("LotteryResultPanel/m_AgainButton");
            Assert.Equal("青龙刀", TestGame.Text("m_TenResultGrid/ResultItem_Equip(Clone)/Label"));
            Assert.NotNull(TestGame.Find("ResultItem_Equip(Clone)/StarLevel/Star1"));
            Assert.Equal("x 2520", TestGame.Text("LotteryResultPanel/m_AgainCurencyValue"));

            // Again on the ten-draw asks first, then draws it anew on this screen.
            TestGame.Click("LotteryResultPanel/m_AgainButton");
            Assert.Equal("确定要购买钻石十连招募吗?", TestGame.Text("BuyLotteryTipView(Clone)/contentLabel"));
            // Await performs the click and waits for the lottery request to be answered.
            TestGame.Await("connector.lotteryHandler.lottery", () => TestGame.Click("BuyLotteryTipView(Clone)/ConfirmButton"));
            Assert.Equal("3", TestGame.LastSent("connector.lotteryHandler.lottery")["LOTTERYID"].ToString());
            // The redraw restarts the result sequence, so Again is gone until the new draw is
            // skipped.
            Assert.Null(TestGame.Find("LotteryResultPanel/m_AgainButton"));
        }
        // Skipping the new draw brings back Confirm, which returns to the pools and then, through
        // Return, to the Lobby.
        TestGame.Click("LotteryResultPanel/SkipButton");
        TestGame.WaitFor("LotteryResultPanel/m_ConfirmButton");
        TestGame.Click("LotteryResultPanel/m_ConfirmButton");
        TestGame.WaitFor("LotteryPanel");
        TestGame.Click("LotteryPanel/ReturnButton");
        TestGame.WaitFor("LobbyPanel");
    }
}
