using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SettleTests : GameTest
{
    [Fact] // JOBS.md #41: after a won stage, the settle wheel counts down and stops on the drawn item; Confirm goes back
    public void SettleWheelStopsOnTheDrawnItemAndConfirmGoesBack()
    {
        TestGame.Login();
        // Stage 1 picked on the map, as InstanceScene does; then the fight's Win sends the settlement
        // and opens the settle screen on its reply.
        PlayerDataManager.GetInstance().SetBattleStageID(1);
        FightDataManager.Instance().SetBattle(NormalFight.Name);
        Battle battle = FightDataManager.Instance().CurrentBattle;
        battle.Reset(1);
        TestGame.Await("connector.battleHandler.settlement", () => battle.SendSettleRequest(1, -1, true, new List<int>(), new List<int>()));
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.BattleSettle, true);
        BattleSettleController settle = TestGame.WaitFor("BattleSettlePanel").GetComponent<BattleSettleController>();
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
}
