using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TaskTests : GameTest
{
    const string Rows = "TaskPanel/m_taskPanel/m_WrapContent/";

    /// <summary>Opens the task panel from the Lobby, its prefab holding three rows under the wrap.</summary>
    static TaskPanelController OpenTaskPanel()
    {
        TestGame.Login();
        TaskPanelController prefab = Resources.Load<GameObject>("Task/TaskPanel").GetComponent<TaskPanelController>();
        for (int i = 0; i < 3; i++)
        {
            TaskModelController row = prefab.m_taskPanel.m_WrapContent.transform.Find("Row" + i).gameObject.AddComponent<TaskModelController>();
            row.m_rewardContent.AddComponent<TaskRewardTypeDeal>();
            prefab.m_TaskModelList.Add(row);
        }
        TestGame.Click("LobbyPanel/mBtnTask");
        TestGame.WaitFor("TaskPanel");
        return TestGame.Find("TaskPanel").GetComponent<TaskPanelController>();
    }

    [Fact] // JOBS.md #65: the task button opens the panel; main quests, then the daily tab
    public void TaskButtonOpensThePanelWithMainAndDailyRows()
    {
        TaskPanelController panel = OpenTaskPanel();

        Assert.Equal("10001", TestGame.LastSent("connector.taskHandler.getTaskData")["GUID"].ToString());
        Assert.Equal("初露锋芒", TestGame.Text(Rows + "Row0/m_middleTaskName"));
        Assert.Equal("任务", TestGame.Text(Rows + "Row0/m_middleTaskType"));
        Assert.Equal("Task_icon1", TestGame.Find(Rows + "Row0/m_leftIcon").GetComponent<UISprite>().spriteName);
        Assert.NotNull(TestGame.Find(Rows + "Row0/m_rightEndButton"));
        Assert.Equal(" 1000", TestGame.Text(Rows + "Row0/m_rewardContent/NodeGold(Clone)/Label"));
        Assert.Equal("初入战场", TestGame.Text(Rows + "Row1/m_middleTaskName"));
        Assert.Equal("2/3 >", TestGame.Text(Rows + "Row1/m_rightTaskProgress"));
        Assert.NotNull(TestGame.Find(Rows + "Row1/m_rightShowButton"));
        Assert.Null(TestGame.Find(Rows + "Row2"));

        panel.ClickTwoBtn();
        Assert.Equal("切磋武艺", TestGame.Text(Rows + "Row0/m_middleTaskName"));
        Assert.Equal("日常", TestGame.Text(Rows + "Row0/m_middleTaskType"));
        Assert.Null(TestGame.Find(Rows + "Row1/Node"));
    }

    [Fact] // JOBS.md #66: claiming a finished quest adds its reward, ends it, queues the next and redraws the list
    public void ClaimAddsTheRewardEndsTheQuestAndRefreshesTheList()
    {
        OpenTaskPanel();
        int diamond = TestGame.Player.Diamond;

        TestGame.Click(Rows + "Row0/m_rightEndButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);

        Assert.Equal("100101", TestGame.LastSent("connector.taskHandler.getTaskReward")["KEYID"].ToString());
        Assert.Equal("领取成功", TestGame.MessageBox());
        Assert.Equal(diamond + 50, TestGame.Player.Diamond);
        TaskDataManager tasks = TaskDataManager.GetInstance();
        Assert.Equal(2, tasks.m_endTaskList.Find(q => q.QuestId == 100101).State);
        Assert.DoesNotContain(tasks.m_currentTaskList, q => q.QuestId == 100101);
        Assert.Contains(tasks.m_waitTaskList, q => q.QuestId == 100102);
        Assert.Equal("初入战场", TestGame.Text(Rows + "Row0/m_middleTaskName"));
    }

    [Fact] // JOBS.md #67: a quest's "go" takes the player to the screen its LinkUI names
    public void GoJumpsToTheQuestsScreen()
    {
        OpenTaskPanel();
        TaskModelController row = TestGame.Find(Rows + "Row1").GetComponent<TaskModelController>();
        Assert.Equal(111, row.getQuest.TaskData.LinkUI);

        // The progress label's tap calls OnJumpButClick.
        row.OnJumpButClick(row.m_rightTaskProgress.gameObject);
        TestGame.RunUntil(() => TestGame.Find("InstancePanel") != null);

        Assert.Null(TestGame.Find("LobbyPanel"));
        Assert.Equal("Instance", ManagerHelper.GetSceneManager().CurScene);
    }

    [Fact] // JOBS.md #68, #69: a sign-in feeds the counter the task reply set, which finishes the sign-in quest and tells the listeners
    public void SignInFeedsTheCounterFinishesTheQuestAndTellsTheListeners()
    {
        OpenTaskPanel();
        QuestRegisterDay quest = new QuestRegisterDay();
        TaskDB row = new TaskDB();
        row.Id = 900;
        row.Count = 2;
        row.Level = 1;
        quest.Init(row, 0, 0);
        TaskDataManager.GetInstance().m_currentTaskList.Add(quest);
        List<string> heard = new List<string>();
        EventDispatcher.GetInstance().RegisterCustomEventListener("OtherInfo", ev => heard.Add(ev.GetString("EventName")));

        DataChangeSystem.RegisterDay("RegisterDay");

        Assert.Equal(2, PlayerDataManager.GetInstance().taskOther.Value.signC);
        Assert.Equal(1, quest.State);
        Assert.Equal(2, quest.CurProgress);
        Assert.Equal(new[] { "RegisterDay" }, heard);
    }
}
