/*
 * Drives the game through TestGame to check the activity panel and the seven-day login panel. Each
 * test clicks paths in the UI tree, waits for panels, and then reads sprite names, label text, the
 * player's diamonds and the last message sent to the server. In the first test, a reply set up
 * with TestGame.Answer makes the first claim fail, and a second claim then succeeds.
 */
using UnityEngine;
using Xunit;

public class ActivityTests : GameTest
{
    /// <summary>
    /// Paths down to the wrap contents of the right and left lists; a test appends RowN or GroupN
    /// to reach one entry.
    /// </summary>
    const string Rows = "ActivityPanel/m_activityWrapRight/m_WrapContent/";
    const string Groups = "ActivityPanel/m_activityWrapLeft/m_WrapContent/";

    [Fact] // JOBS.md #70: the activity panel shows the open groups and the rows of the first; a claim adds the reward, a refused one marks nothing
    public void ActivityPanelShowsGroupsAndAClaimAddsTheReward()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/m_Activity");
        TestGame.WaitFor("ActivityPanel");

        // Group0 starts selected and shows this back sprite; the same sprite is checked on Group1
        // once it is clicked.
        Assert.Equal("Activity_Key2", TestGame.Find(Groups + "Group0/m_BackIcon").GetComponent<UISprite>().spriteName);
        Assert.NotNull(TestGame.Find(Groups + "Group0/m_NewIcon"));
        Assert.Equal("Activity_zi2", TestGame.Find(Groups + "Group1/m_rightIcon").GetComponent<UISprite>().spriteName);
        Assert.Null(TestGame.Find(Groups + "Group1/m_NewIcon"));
        Assert.Equal("开服冲级", TestGame.Text(Rows + "Row0/m_topObj/m_oneTop"));
        // Row0 is a heading row, so its m_otherObj part is not shown.
        Assert.Null(TestGame.Find(Rows + "Row0/m_otherObj"));
        Assert.Equal("5/5", TestGame.Text(Rows + "Row1/m_otherObj/m_ShowPostion/m_SmallRight"));
        Assert.Equal(" 100", TestGame.Text(Rows + "Row1/m_otherObj/m_rewardContent/Reward_Diamond"));
        Assert.NotNull(TestGame.Find(Rows + "Row2/m_otherObj/m_rightShowButton"));

        TestGame.Click(Groups + "Group1");
        Assert.Equal("充值返利", TestGame.Text(Rows + "Row0/m_topObj/m_oneTop"));
        Assert.Equal("Activity_Key2", TestGame.Find(Groups + "Group1/m_BackIcon").GetComponent<UISprite>().spriteName);
        // The second group has fewer rows, so there is no third row.
        Assert.Null(TestGame.Find(Rows + "Row2"));
        // Going back to Group0 makes Row1 the reward row checked above again.
        TestGame.Click(Groups + "Group0");

        // Only inside this block does the claim get the scripted reply, which leads to the refusal
        // message and leaves task 30501 out of FinishedData.
        using (TestGame.Answer("connector.taskHandler.getActTaskReward", "null", 1))
        {
            TestGame.Click(Rows + "Row1/m_otherObj/m_rightEndButton");
            TestGame.RunUntil(() => TestGame.MessageBox() != null);
        }
        Assert.Equal("该功能暂未开放", TestGame.MessageBox());
        Assert.DoesNotContain(30501, PlayerDataManager.GetInstance().FinishedData.Value);
        TestGame.WaitFor("MessageBoxPanel");
        // The box is closed so that the next claim's message can be waited for.
        TestGame.Click("MessageBoxPanel");

        // Diamonds are read first so the reward is checked as a gain of 100 over whatever the seed
        // gave.
        int diamond = TestGame.Player.Diamond;
        TestGame.Click(Rows + "Row1/m_otherObj/m_rightEndButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);

        Assert.Equal("30501", TestGame.LastSent("connector.taskHandler.getActTaskReward")["KEYID"].ToString());
        Assert.Equal("领取成功", TestGame.MessageBox());
        Assert.Equal(diamond + 100, TestGame.Player.Diamond);
        // After a claim, the row shows its get button in place of the end button.
        Assert.NotNull(TestGame.Find(Rows + "Row1/m_otherObj/m_rightGetButton"));
        Assert.Null(TestGame.Find(Rows + "Row1/m_otherObj/m_rightEndButton"));

        TestGame.Click("ActivityPanel/CloseButton");
        Assert.Null(TestGame.Find("ActivityPanel"));
    }

    [Fact] // JOBS.md #71: a new login reward opens the 7-day panel on the Lobby; today's stamp lands, then the mail notice
    public void NewLoginRewardOpensTheSevenDayPanelAndStampsToday()
    {
        // Booting without Login goes through the SDK login and the story; for this player, that
        // route ends on the register panel.
        TestGame.Boot();
        TestGame.Click("LoginPanel/btnSDKLogin");
        TestGame.WaitFor("StoryPanel/SkipButton");
        TestGame.Click("StoryPanel/SkipButton");
        TestGame.WaitFor("ActivityRegisterPanel");

        Assert.Equal("1000", TestGame.Text("ActivityRegisterPanel/Day0/mNumLabel"));
        Assert.Equal("5", TestGame.Text("ActivityRegisterPanel/Day6/mNumLabel"));
        Assert.Equal("CL_2001", TestGame.Find("ActivityRegisterPanel/Day2/mSprite").GetComponent<UISprite>().spriteName);
        Assert.NotNull(TestGame.Find("ActivityRegisterPanel/Day0/mReciviedAnim"));
        Assert.Null(TestGame.Find("ActivityRegisterPanel/Day2/mReciviedAnim"));
        // Nothing has been received yet while today's stamp is still pending.
        Assert.Equal(0, PlayerDataManager.GetInstance().GetPlayerReward().getR);
        Assert.Null(TestGame.MessageBox());

        // Runs the game on for over a second so that today's stamp finishes and the mail notice
        // appears.
        Engine.Wait(1.1f, 0.25f);
        // Day0 was stamped before, so today is Day1, and its stamp has grown to full scale.
        Assert.Equal(Vector3.one, TestGame.Find("ActivityRegisterPanel/Day1/mReciviedAnim").transform.localScale);
        Assert.Equal("奖励已发送到邮箱，请注意查收", TestGame.MessageBox());

        TestGame.Click("MessageBoxPanel");
        // Clicking the panel itself closes it and leaves the lobby showing.
        TestGame.Click("ActivityRegisterPanel");
        Assert.Null(TestGame.Find("ActivityRegisterPanel"));
        Assert.NotNull(TestGame.Find("LobbyPanel"));
    }
}
