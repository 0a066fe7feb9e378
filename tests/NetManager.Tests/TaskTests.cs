using LuaFramework;
using Xunit;

public class TaskTests : GameTest
{
    const string Rows = "TaskPanel/m_taskPanel/m_WrapContent/";

    static void OpenTaskPanel()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnTask");
        TestGame.WaitFor("TaskPanel");
    }

    [Fact] // JOBS.md #65: the task button opens the panel on the main quests; the daily tab; the close button
    public void TaskButtonOpensThePanelWithMainAndDailyRows()
    {
        OpenTaskPanel();

        Assert.Equal("10001", TestGame.LastSent("connector.taskHandler.getTaskData")["GUID"].ToString());
        Assert.Equal("初露锋芒", TestGame.Text(Rows + "Row0/Node/m_middleTaskName"));
        Assert.Equal("任务", TestGame.Text(Rows + "Row0/Node/m_middleTaskType"));
        Assert.Equal("Task_icon1", TestGame.Find(Rows + "Row0/Node/m_leftIcon").GetComponent<UISprite>().spriteName);
        Assert.NotNull(TestGame.Find(Rows + "Row0/Node/m_rightEndButton"));
        Assert.Equal(" 1000", TestGame.Text(Rows + "Row0/Node/m_rewardContent/NodeGold(Clone)/Label"));
        Assert.Equal("初入战场", TestGame.Text(Rows + "Row1/Node/m_middleTaskName"));
        Assert.Equal("2/3 >", TestGame.Text(Rows + "Row1/Node/m_rightTaskProgress"));
        Assert.NotNull(TestGame.Find(Rows + "Row1/Node/m_rightShowButton"));
        Assert.Null(TestGame.Find(Rows + "Row2"));

        TestGame.Click("TaskPanel/DailyTab");
        Assert.Equal("切磋武艺", TestGame.Text(Rows + "Row0/Node/m_middleTaskName"));
        Assert.Equal("日常", TestGame.Text(Rows + "Row0/Node/m_middleTaskType"));
        // 无尽征途's first reward, an equipment, has no node in a task row; its gold shows.
        Assert.Equal(" 500", TestGame.Text(Rows + "Row2/Node/m_rewardContent/NodeGold(Clone)/Label"));
        Assert.Equal("讨伐魔王", TestGame.Text(Rows + "Row3/Node/m_middleTaskName"));
        Assert.NotNull(TestGame.Find("TaskPanel/m_TaskTwoBtn"));

        TestGame.Click("TaskPanel/CloseButton");
        Assert.Null(TestGame.Find("TaskPanel"));
    }

    [Fact] // JOBS.md #66: claiming a finished quest adds its reward, ends it, queues the next and redraws the list; a refused claim ends nothing
    public void ClaimAddsTheRewardEndsTheQuestAndRefreshesTheList()
    {
        OpenTaskPanel();
        int diamond = TestGame.Player.Diamond, gold = TestGame.Player.Gold;
        TaskDataManager tasks = TaskDataManager.GetInstance();

        using (TestGame.Answer("connector.taskHandler.getTaskReward", "null", 1))
        {
            TestGame.Click(Rows + "Row0/Node/m_rightEndButton");
            TestGame.RunUntil(() => TestGame.MessageBox() != null);
        }
        Assert.Equal("该功能暂未开放", TestGame.MessageBox());
        Assert.Equal(1, tasks.m_currentTaskList.Find(q => q.QuestId == 100101).State);
        Assert.Empty(tasks.m_endTaskList);
        TestGame.WaitFor("MessageBoxPanel");
        TestGame.Click("MessageBoxPanel");

        TestGame.Click(Rows + "Row0/Node/m_rightEndButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);

        Assert.Equal("100101", TestGame.LastSent("connector.taskHandler.getTaskReward")["KEYID"].ToString());
        Assert.Equal("领取成功", TestGame.MessageBox());
        Assert.Equal(diamond + 50, TestGame.Player.Diamond);
        Assert.Equal(gold + 1000, TestGame.Player.Gold);
        Assert.Equal(2, tasks.m_endTaskList.Find(q => q.QuestId == 100101).State);
        Assert.Contains(tasks.m_waitTaskList, q => q.QuestId == 100102);
        Assert.Equal("初入战场", TestGame.Text(Rows + "Row0/Node/m_middleTaskName"));
        Assert.Null(TestGame.Find(Rows + "Row1/Node"));
    }

    [Theory] // JOBS.md #67: a quest's "go" takes the player to the screen its LinkUI names (111, 106, 109, 110)
    [InlineData("MainTab", "Row1", "InstancePanel")]
    [InlineData("DailyTab", "Row1", "ArenaPanel")]
    [InlineData("DailyTab", "Row2", "EndLessPanel")]
    [InlineData("DailyTab", "Row3", "BossFightPanel")]
    public void GoJumpsToTheQuestsScreen(string tab, string row, string screen)
    {
        OpenTaskPanel();
        TestGame.Click("TaskPanel/" + tab);

        TestGame.Click(Rows + row + "/Node/m_rightTaskProgress");
        TestGame.WaitFor(screen);

        Assert.Null(TestGame.Find("LobbyPanel"));
        Assert.Null(TestGame.Find("TaskPanel"));
    }

    [Fact] // JOBS.md #68, #69: a reward's experience levels the player up, which opens the waiting quests (the one listed after an opened one too) and the Lobby's task mark
    public void LevelUpOpensTheWaitingQuestsAndTheTaskMark()
    {
        OpenTaskPanel();
        Assert.Null(TestGame.Find("LobbyPanel/mBtnTask/Prompt"));

        using (TestGame.Answer("connector.taskHandler.getTaskReward", "{\"item\": [{\"Type\": 9, \"KeyId\": 0, \"Num\": 480, \"BackId\": 0}], \"missionId\": 100101}"))
        {
            TestGame.Click(Rows + "Row0/Node/m_rightEndButton");
            TestGame.RunUntil(() => TestGame.MessageBox() != null);
        }

        Assert.Equal(6, TestGame.Player.Level);
        Assert.Equal("声名鹊起", TestGame.Text(Rows + "Row0/Node/m_middleTaskName"));
        Assert.NotNull(TestGame.Find(Rows + "Row0/Node/m_rightEndButton"));
        // 限时征战 waited behind 声名鹊起 since the login.
        TestGame.Click("TaskPanel/DailyTab");
        Assert.Equal("限时征战", TestGame.Text(Rows + "Row4/Node/m_middleTaskName"));
        TestGame.Click("TaskPanel/CloseButton");
        Assert.NotNull(TestGame.Find("LobbyPanel/mBtnTask/Prompt"));
    }
}
