using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LotteryTests : GameTest
{
    /// <summary>From the Lobby to the Lottery screen, its prefab holding the soldier and equipment pools.</summary>
    static void OpenLottery()
    {
        TestGame.Login();
        LotteryController prefab = Resources.Load<GameObject>("Lottery/LotteryPanel").GetComponent<LotteryController>();
        foreach (int id in new[] { 3, 1, 2, 7, 8, 9 })
        {
            LotteryNode node = (id < 7 ? prefab.transform : prefab.objEquip.transform).Find("Pool" + id).gameObject.AddComponent<LotteryNode>();
            node.m_LotteryId = id;
            // The ten-draw pools have no tries label.
            if (id == 3 || id == 9) node.m_RemainTimes = null;
            (id < 7 ? prefab.m_LotterySoldierList : prefab.m_LotteryEquipList).Add(node);
        }
        TestGame.Click("LobbyPanel/mBtnLottery");
        TestGame.WaitFor("LotteryPanel");
    }

    [Fact] // JOBS.md #72: the lottery screen shows the pools in order with their tries; a confirmed pool is drawn
    public void LotteryScreenShowsPoolsAndAConfirmedPoolIsDrawn()
    {
        OpenLottery();

        Assert.Equal("Lottery", ManagerHelper.GetSceneManager().CurScene);
        Assert.Equal(new[] { 1, 2, 3 }, LotteryController.Instance.m_LotterySoldierList.ConvertAll(n => n.BaseData.Id));
        Assert.Equal(400f, TestGame.Find("LotteryPanel/Pool3").transform.localPosition.x);
        Assert.Equal(" 1/1", TestGame.Text("LotteryPanel/Pool1/m_RemainTimes"));
        Assert.Equal("280", TestGame.Text("LotteryPanel/Pool2/m_CostNumber"));
        // The closed equipment pool is dropped.
        Assert.Equal(2, LotteryController.Instance.m_LotteryEquipList.Count);

        // The friendship pool costs 200 and the player has 100.
        TestGame.Click("LotteryPanel/Pool1/m_Button");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("您的友情点不足,无法购买", TestGame.MessageBox());

        TestGame.Click("LotteryPanel/Pool2/m_Button");
        BuyLotteryConfirmTip tip = TestGame.Find("PublicPanel/BuyLotteryTipView(Clone)").GetComponent<BuyLotteryConfirmTip>();
        Assert.Equal("确定要购买钻石招募吗?", tip.contentLabel.text);
        Assert.Equal("MailReward_2", tip.sprite.spriteName);
        tip.OnConfirmButtonClick();
        TestGame.RunUntil(() => TestGame.Find("LotteryResultPanel") != null);

        Assert.Equal("2", TestGame.LastSent("connector.lotteryHandler.lottery")["LOTTERYID"].ToString());
        Assert.Null(TestGame.Find("PublicPanel/BuyLotteryTipView(Clone)"));
    }

    [Fact] // JOBS.md #73: the draw reply adds the soldier and currencies; the egg breaks, then the card and its buttons
    public void DrawResultBreaksTheEggThenShowsTheCard()
    {
        OpenLottery();
        Resources.Load<GameObject>("LotteryResult/LotteryResultPanel").GetComponent<LotteryResultController>()
            .m_SoldierInfoPanel.AddComponent<LotterySoldierInfo>();
        int soldiers = PlayerDataManager.GetInstance().GetPlayerSoldiers().Count;
        TestGame.Click("LotteryPanel/Pool2/m_Button");
        TestGame.Find("PublicPanel/BuyLotteryTipView(Clone)").GetComponent<BuyLotteryConfirmTip>().OnConfirmButtonClick();
        TestGame.RunUntil(() => TestGame.Find("LotteryResultPanel") != null);

        Assert.Equal(soldiers + 1, PlayerDataManager.GetInstance().GetPlayerSoldiers().Count);
        Assert.Equal(90, TestGame.Player.Friend);
        Assert.Equal(1, ManagerHelper.GetGameDataManager().GetLotteryTimeData().SoldierNormalTime);
        Engine.RunFrame();
        LotteryResultController result = TestGame.Find("LotteryResultPanel").GetComponent<LotteryResultController>();
        Assert.Equal("stand", result.m_OpenEggAnim.m_EggAnim.AnimationName);
        Assert.False(result.m_SoldierInfoPanel.activeSelf);

        Engine.RunFrame();
        Assert.False(result.m_OpenEggAnim.gameObject.activeSelf);
        Assert.Equal("弓箭手", result.m_SoldierInfoPanel.GetComponent<LotterySoldierInfo>().m_SoldierName.text);
        Assert.True(result.m_SoldierInfoPanel.activeSelf);
        Assert.False(result.m_ContinueButton.activeSelf);
        Assert.True(result.m_AgainButton.activeSelf);
        Assert.Equal("x 280", result.m_AgainCurencyValue.text);

        // Today's one diamond draw is used up.
        result.OnAgainButtonClick();
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("今日次数已经用完", TestGame.MessageBox());
    }
}
