using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BossEndlessTests : GameTest
{
    /// <summary>Lobby → PVP hub → a mode button, which asks for the mode's data and opens its screen.</summary>
    static GameObject OpenMode(string button, string panel)
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnPVPBattle");
        TestGame.WaitFor("InstancePVPPanel");
        TestGame.Click("InstancePVPPanel/" + button);
        return TestGame.WaitFor(panel);
    }

    static string Label(GameObject go)
    {
        return go.GetComponent<UILabel>().text;
    }

    [Fact] // JOBS.md #52: the endless screen ranks the player among friends; Fight goes to the prepare screen while tries are left
    public void EndlessRanksThePlayerAmongFriendsAndFightsWhileTriesAreLeft()
    {
        EndLessController endless = OpenMode("mBtnEndless", "EndLessPanel").GetComponent<EndLessController>();

        Assert.Equal("2", Label(endless.myRankShow));
        Assert.Equal("1200", Label(endless.myScoreShow));
        Assert.Equal(ManagerHelper.GetGameDataManager().GetPlayerInfo().Nick, Label(endless.myNameShow));
        Assert.Equal("1", endless.m_countLabel.text);
        Assert.Matches(new Regex("^[0-7]天[0-2][0-9]时[0-5][0-9]分$"), endless.countDown.text);
        Transform rows = endless.EarthScrollView.transform.FindChild("Grid");
        Assert.Equal(2, rows.childCount);
        Assert.Equal("张飞", Label(rows.GetChild(0).FindChild("m_rankName").gameObject));
        Assert.Equal("3000", Label(rows.GetChild(0).FindChild("m_RankScore").gameObject));
        Assert.False(endless.boxEmpty.activeSelf);
        Assert.Equal(GameScene.EndLess, FightDataManager.Instance().CurrentBattle.LastScene);

        TestGame.Click("EndLessPanel/FightButton");
        TestGame.WaitFor("BattlePreparePanel");
        Assert.Equal(EndLessFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
    }

    [Fact] // JOBS.md #52: with no tries left Fight only warns; Return leaves the mode for the PVP hub
    public void EndlessWithoutTriesOnlyWarnsAndReturnLeavesTheMode()
    {
        using (TestGame.Answer("connector.battleHandler.getEndlessData", "{\"curTime\": 0, \"friend\": [], \"myEndless\": {\"Score\": 0, \"Count\": 0}}"))
        {
            OpenMode("mBtnEndless", "EndLessPanel");
        }
        int sent = TestGame.Server.Requests.Count;
        TestGame.Click("EndLessPanel/FightButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("今日挑战次数已用完", TestGame.MessageBox());
        Assert.Equal(sent, TestGame.Server.Requests.Count);

        TestGame.Click("EndLessPanel/ReturnButton");
        TestGame.WaitFor("InstancePVPPanel");
        Assert.Equal(NoneFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
    }

    [Fact] // JOBS.md #54: the boss screen shows the standing, countdown, ranking and skill; Fight goes to the prepare screen
    public void BossScreenShowsTheStandingAndFightsWhileOpen()
    {
        TestGame.Login();
        long end = PlayerDataManager.GetInstance().GetServerCurrentTime() + 90090;
        BossFightController boss;
        using (TestGame.Answer("connector.battleHandler.getBossData", "{\"bossInfo\": {\"Id\": 1, \"BossId\": 1, \"Flag\": 1, \"Duration\": " + end + "}, \"myBoss\": {\"Rank\": 3, \"Harm\": 5000, \"Count\": 1}, "
            + "\"rankList\": [{\"PlayerId\": 10002, \"Nick\": \"张飞\", \"HeadId\": 2, \"Lv\": 5, \"Rank\": 0, \"Score\": 9000}, {\"PlayerId\": 10003, \"Nick\": \"关羽\", \"HeadId\": 3, \"Lv\": 6, \"Rank\": 1, \"Score\": 7000}]}"))
        {
            TestGame.Click("LobbyPanel/mBtnPVPBattle");
            TestGame.WaitFor("InstancePVPPanel");
            TestGame.Click("InstancePVPPanel/mBtnBoss");
            boss = TestGame.WaitFor("BossFightPanel").GetComponent<BossFightController>();
        }

        Assert.Equal("4", Label(boss.myRankShow));
        Assert.Equal("5000", Label(boss.myScoreShow));
        Assert.Equal("1", boss.m_countValue.text);
        Assert.Equal("挑战剩余时间", boss.m_timeLable.text);
        Assert.Equal("1天1时1分", boss.countDown.text);
        Assert.Equal("BossBackground1", boss.m_backGround.mainTexture.name);
        Assert.Equal(GameScene.BossFight, FightDataManager.Instance().CurrentBattle.LastScene);

        TestGame.Click("BossFightPanel/RankButton");
        Assert.True(boss.m_rankBossPanel.activeSelf);
        Transform rows = boss.m_bossrank.m_WrapContent.transform;
        Assert.Equal("张飞", Label(rows.GetChild(0).FindChild("m_rankName").gameObject));
        Assert.Equal("2", Label(rows.GetChild(1).FindChild("m_Rank").gameObject));

        // A reward row of the prefab's list: four reward slots.
        BossRewardEveryInfo reward = boss.m_reward.m_WrapContent.transform.Find("Reward0").gameObject.AddComponent<BossRewardEveryInfo>();
        for (int i = 0; i < 4; i++) reward.NodeInfo.Add(reward.transform.Find("Node" + i).gameObject);
        TestGame.Click("BossFightPanel/RewardButton");
        Assert.True(boss.m_rankRewardPanel.activeSelf);
        Assert.Equal("1~10", reward.ValueText.text);
        Assert.Equal("100", reward.NodeInfo[0].transform.FindChild("Diamond/Num").GetComponent<UILabel>().text);
        Assert.False(reward.NodeInfo[2].activeSelf);

        TestGame.Click("BossFightPanel/SkillButton");
        UIMessageBox skill = TestGame.Find("BossSkillInfo(Clone)").GetComponent<UIMessageBox>();
        Assert.Equal(ManagerHelper.GetDBDataManager().GetPropSkillData(1).Name, skill.lableTop.text);

        TestGame.Click("BossFightPanel/FightButton");
        TestGame.WaitFor("BattlePreparePanel");
        Assert.Equal(BossFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
    }

    static int BossRequests()
    {
        return TestGame.Server.Requests.FindAll(r => r.Route == "connector.battleHandler.getBossData").Count;
    }

    [Fact] // JOBS.md #54: a boss past its time asks for the boss data once more, and Fight out of time only warns
    public void BossPastItsTimeAsksOnceMoreAndFightOnlyWarns()
    {
        using (TestGame.Answer("connector.battleHandler.getBossData", "{\"bossInfo\": {\"Id\": 1, \"BossId\": 1, \"Flag\": 2, \"Duration\": 0}, \"myBoss\": {\"Rank\": -1, \"Harm\": 0, \"Count\": 1}, \"rankList\": []}"))
        {
            int before = BossRequests();
            BossFightController boss = OpenMode("mBtnBoss", "BossFightPanel").GetComponent<BossFightController>();
            TestGame.RunUntil(() => BossRequests() == before + 2);
            Engine.Wait(1.5f);
            Assert.Equal(before + 2, BossRequests());
            Assert.Equal("--", Label(boss.myRankShow));
            Assert.Equal("结果公示时间", boss.m_timeLable.text);
        }
        int sent = TestGame.Server.Requests.Count;
        TestGame.Click("BossFightPanel/FightButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("当前不在挑战时间内", TestGame.MessageBox());
        Assert.Equal(sent, TestGame.Server.Requests.Count);
    }
}
