using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class QuestTests : GameTest
{
    [Fact] // JOBS.md #68, #69
    public void SignInFeedsTheCounterFinishesTheQuestAndTellsTheListeners()
    {
        TestManagers.Start(new NetLoginData { Level = 5 });
        TaskOtherData counters = new TaskOtherData();
        counters.signC = 1;
        PlayerDataManager.GetInstance().taskOther.SetValue(counters);
        PlayerDataManager.GetInstance().normalData.SetValue(new List<stageData>());
        PlayerDataManager.GetInstance().specialData.SetValue(new List<stageData>());
        DataCollectionSystem.GetInstance().Init();
        QuestRegisterDay quest = new QuestRegisterDay();
        TaskDB row = new TaskDB();
        row.Id = 900;
        row.Count = 2;
        row.Level = 1;
        quest.Init(row, 0, 0);
        TaskDataManager.GetInstance().m_waitTaskList = new List<Quest>();
        TaskDataManager.GetInstance().m_currentTaskList = new List<Quest> { quest };
        List<string> heard = new List<string>();
        EventDispatcher.GetInstance().RegisterCustomEventListener("OtherInfo", ev => heard.Add(ev.GetString("EventName")));

        DataChangeSystem.RegisterDay("RegisterDay");

        Assert.Equal(2, counters.signC);
        Assert.Equal(1, quest.State);
        Assert.Equal(2, quest.CurProgress);
        Assert.Equal(new[] { "RegisterDay" }, heard);
    }
}
