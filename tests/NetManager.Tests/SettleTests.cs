using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SettleTests : GameTest
{
    /// <summary>
    /// Logged in, stage 1 picked on the map as InstanceScene does; the fight's end sends the
    /// settlement, answered with reply (or the seeded one), and opens the settle screen.
    /// </summary>
    static BattleSettleController Settle(bool win, string reply = null)
    {
        TestGame.Login();
        PlayerDataManager.GetInstance().SetBattleStageID(1);
        FightDataManager.Instance().SetBattle(NormalFight.Name);
        Battle battle = FightDataManager.Instance().CurrentBattle;
        battle.Reset(1);
        TestGame.Await("connector.battleHandler.settlement", () => battle.SendSettleRequest(1, -1, win, new List<int>(), new List<int>()), reply);
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.BattleSettle, true);
        return TestGame.WaitFor("BattleSettlePanel").GetComponent<BattleSettleController>();
    }

    [Fact] // JOBS.md #41: after a won stage, the settle wheel counts down and stops on the drawn item; Confirm goes back
    public void SettleWheelStopsOnTheDrawnItemAndConfirmGoesBack()
    {
        BattleSettleController settle = Settle(true);
        bool guided = false;
        EventDispatcher.GetInstance().RegisterCustomEventListener("event_create_panel", ev => guided |= ev.GetString("PanelName") == "BattleSettle_Lottery");

        // The settle screen's clicks step through its popups: the item draw comes last.
        BattleSettleLotteryView wheel = settle.m_LotteryView;
        TestGame.RunUntil(() =>
        {
            UICamera.Click(TestGame.Find("WinSettle"));
            return wheel.gameObject.activeSelf;
        });
        Assert.True(guided);
        Transform items = wheel.m_WrapContent.transform;
        Assert.Equal(3, items.childCount);
        Assert.Equal("+100", items.GetChild(1).GetComponent<LotteryItem>().name.text);
        Assert.Equal("3", wheel.txtTime.text);

        Engine.Wait(4f);
        Assert.False(wheel.m_StopButton.gameObject.activeSelf);
        Assert.True(wheel.m_ConfirmButton.gameObject.activeSelf);
        Assert.False(wheel.m_TeamButton.gameObject.activeSelf);
        Assert.Equal(2, wheel.m_WrapContent.GetComponent<AutoScrollLottery>().stopChildIndex);
        Assert.Equal("Fight_diban_04", items.GetChild(2).GetChild(0).GetComponent<UISprite>().spriteName);

        wheel.OnConfirmButtonClick();
        TestGame.WaitFor("InstancePanel");
    }

    [Fact] // JOBS.md #42: after a lost stage the lose settle gives the team's soldiers the settled level and exp, and no other
    public void LoseSettleTakesTheSettledLevelAndExpForTeamSoldiers()
    {
        Settle(false, "{\"BattleType\": 1, \"IsWin\": 0, \"Star\": 0, \"SettleData\": {\"Player\": {\"Type\": 1, \"Level\": 5, \"Exp\": 20}, \"Reward\": [], "
            + "\"Soldiers\": [{\"Id\": 1, \"Level\": 6, \"Exp\": 40}, {\"Id\": 3, \"Level\": 4, \"Exp\": 10}]}}");
        TestGame.WaitFor("LoseSettle");

        PlayerSoldier inTeam = PlayerDataManager.GetInstance().FindSoldier(1);
        Assert.Equal(6, inTeam.lv);
        Assert.Equal(40, inTeam.curExp);
        Assert.Equal(45, inTeam.Atk);
        Assert.Equal(1, PlayerDataManager.GetInstance().FindSoldier(3).lv);
    }
}
