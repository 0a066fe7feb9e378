using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ActivityTests : GameTest
{
    const string Rows = "ActivityPanel/m_activityWrapRight/m_WrapContent/";
    const string Groups = "ActivityPanel/m_activityWrapLeft/m_WrapContent/";

    [Fact] // JOBS.md #70: the activity panel shows the open groups and the rows of the first; a claim adds the reward
    public void ActivityPanelShowsGroupsAndAClaimAddsTheReward()
    {
        TestGame.Login();
        // The prefab: a left row per open group (two here) and right rows for the tasks.
        TaskActivityController prefab = Resources.Load<GameObject>("Activity/ActivityPanel").GetComponent<TaskActivityController>();
        for (int i = 0; i < 3; i++)
        {
            if (i < 2) prefab.m_listLeftObj.Add(prefab.m_activityWrapLeft.m_WrapContent.transform.Find("Group" + i).gameObject.AddComponent<TaskLeftEveryInfo>());
            ActivityDetailedController row = prefab.m_activityWrapRight.m_WrapContent.transform.Find("Row" + i).gameObject.AddComponent<ActivityDetailedController>();
            row.m_rewardContent.AddComponent<ActivityDetailedInfoDeal>();
            prefab.m_listRightObj.Add(row);
        }
        TestGame.Click("LobbyPanel/m_Activity");
        TestGame.WaitFor("ActivityPanel");

        Assert.Equal("Activity_Key2", TestGame.Find(Groups + "Group0/m_BackIcon").GetComponent<UISprite>().spriteName);
        Assert.NotNull(TestGame.Find(Groups + "Group0/m_NewIcon"));
        Assert.Equal("Activity_zi2", TestGame.Find(Groups + "Group1/m_rightIcon").GetComponent<UISprite>().spriteName);
        Assert.Null(TestGame.Find(Groups + "Group1/m_NewIcon"));
        Assert.Equal("开服冲级", TestGame.Text(Rows + "Row0/m_oneTop"));
        Assert.Equal("战队等级达到5级", TestGame.Text(Rows + "Row1/m_SmallLeft"));
        Assert.Equal("5/5", TestGame.Text(Rows + "Row1/m_SmallRight"));
        Assert.Equal(" 100", TestGame.Text(Rows + "Row1/m_rewardContent/Reward_Diamond"));
        Assert.Equal("5/10", TestGame.Text(Rows + "Row2/m_SmallRight"));
        Assert.NotNull(TestGame.Find(Rows + "Row2/m_rightShowButton"));

        int diamond = TestGame.Player.Diamond;
        ActivityDetailedController finished = TestGame.Find(Rows + "Row1").GetComponent<ActivityDetailedController>();
        // The row's end button calls OnEndButClick.
        finished.OnEndButClick(TestGame.Find(Rows + "Row1/m_rightEndButton"));
        TestGame.RunUntil(() => TestGame.MessageBox() != null);

        Assert.Equal("30501", TestGame.LastSent("connector.taskHandler.getActTaskReward")["KEYID"].ToString());
        Assert.Equal("领取成功", TestGame.MessageBox());
        Assert.Equal(diamond + 100, TestGame.Player.Diamond);
        Assert.NotNull(TestGame.Find(Rows + "Row1/m_rightGetButton"));
        Assert.Null(TestGame.Find(Rows + "Row1/m_rightEndButton"));
        Assert.Contains(30501, PlayerDataManager.GetInstance().FinishedData.Value);
    }

    [Fact] // JOBS.md #71: a new login reward opens the 7-day panel; today's stamp lands, then the mail notice
    public void NewLoginRewardOpensTheSevenDayPanelAndStampsToday()
    {
        TestGame.Boot();
        Login7Reword prefab = Resources.Load<GameObject>("Activity/ActivityRegisterPanel").GetComponent<Login7Reword>();
        for (int i = 0; i < 7; i++)
        {
            GameObject day = prefab.transform.Find("Day" + i).gameObject;
            day.AddComponent<Reword>().mStar.AddComponent<StarExController>();
            prefab.mRewordList.Add(day);
        }
        using (TestGame.Answer("connector.activityHandler.sendPlayerLoginReward", "{\"rewardInfo\": [{\"ItemType\": 3, \"ItemId\": 0, \"ItemNum\": 1000},"
            + " {\"ItemType\": 2, \"ItemId\": 0, \"ItemNum\": 50}, {\"ItemType\": 7, \"ItemId\": 2001, \"ItemNum\": 2}], \"playerReward\": {\"getR\": 1, \"day\": 1}}"))
        {
            TestGame.SignIn();
        }
        Engine.RunFrame();

        const string days = "ActivityRegisterPanel/";
        Assert.Equal("1000", TestGame.Text(days + "Day0/mNumLabel"));
        Assert.Equal("MailReward_2", TestGame.Find(days + "Day1/mSprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("CL_2001", TestGame.Find(days + "Day2/mSprite").GetComponent<UISprite>().spriteName);
        Assert.NotNull(TestGame.Find(days + "Day0/mReciviedAnim"));
        Assert.Null(TestGame.Find(days + "Day2/mReciviedAnim"));
        Assert.Equal(0, PlayerDataManager.GetInstance().GetPlayerReward().getR);
        Assert.Null(TestGame.MessageBox());

        Engine.Wait(1.1f, 0.25f);
        Assert.Equal(Vector3.one, TestGame.Find(days + "Day1/mReciviedAnim").transform.localScale);
        Assert.Equal("奖励已发送到邮箱，请注意查收", TestGame.MessageBox());
    }
}
