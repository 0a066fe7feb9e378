using System.Collections.Generic;
using LuaFramework;
using LuaFramework.Manager;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    readonly DBDataManager m_DB;

    /// <summary>The managers the tables need, registered as StartUpCommand does, then OnInit.</summary>
    public DataTests()
    {
        new GameObject("GameManager");
        AppFacade.Instance.AddManager<ResourcesManager>(ManagerName.Resource);
        m_DB = AppFacade.Instance.AddManager<DBDataManager>(ManagerName.DBData);
        m_DB.OnInit();
    }

    [Fact] // JOBS.md #97: the JSON tables, the SQL data and the localization text load
    public void ConfigTablesLoadThroughOnInit()
    {
        Assert.Equal("刀盾兵", m_DB.GetSoldierBase(500101).Name);
        Assert.Equal("Soldier_5001", m_DB.GetSoldierBase(500101).GetModelData().Skl);
        Assert.Equal("该功能暂未开放", m_DB.GetErrorCodeData(1).Message);
        Assert.Equal("青龙刀", m_DB.GetEquipmentData(1001).Name);
        Assert.Equal("进阶石", m_DB.GetItemBase(2001).Name);
        Assert.Equal(3, m_DB.GetNoticeList().Count);
        Assert.Equal("坚守", m_DB.GetSoldierBase(500101).GetSkillList()[0].Name);
        Assert.Equal(2, m_DB.GetSoldierBase(500101).GetFamilyList()[0].GetSoldierAddtion().Count);
        Assert.Equal(2, SQLiteDataManager.GetInstance().GetMiscellData(23).Value);
        Assert.Equal("金币不足", Localization.Get("warn_money_gold"));
        Assert.Equal("领取成功，获得50钻石", Localization.Format("Activity_GetLvReward", 50));
        Assert.DoesNotContain(Logged, l => l.StartsWith("Log: LoadData:"));
    }

    [Fact] // JOBS.md #97: guide steps are sorted by Id and grouped by guide
    public void GuideStepsAreSortedAndGrouped()
    {
        List<GuideChildData> steps = m_DB.GetGuideChildListByGuide(1);
        Assert.Equal(new[] { 101, 102 }, steps.ConvertAll(s => s.Id));
        Assert.Equal(2, m_DB.GetGuideChildById(201).Guide);
        Assert.Empty(m_DB.GetGuideChildListByGuide(9));
    }

    [Fact] // JOBS.md #98: soldier by id and by base id + star, evolve list by star, price by level and star
    public void SoldierLookups()
    {
        Assert.Equal(500102, m_DB.GetSoldierBase(5001, 2).Id);
        Assert.Null(m_DB.GetSoldierBase(5001, 4));
        Assert.Equal(new[] { 1, 2, 3 }, m_DB.GetEvolveSoldierList(5001).ConvertAll(s => s.Star));
        Assert.Single(m_DB.GetEvolveSoldierList(5011));
        Assert.Equal(160, m_DB.CaculateSoldierPrice(3, 2));
        Assert.Equal(0, m_DB.CaculateSoldierPrice(3, 9));
        Assert.Equal(300, m_DB.GetEquipmentUpgradeData(2, 1).Exp);
    }

    [Fact] // JOBS.md #98: rank by score and grade, prop skill of the highest level reached
    public void RankAndPropSkillLookups()
    {
        Assert.Equal("白银", m_DB.GetRankInfoByScore(1000).Name);
        Assert.Equal("青铜", m_DB.GetRankInfoByScore(999).Name);
        Assert.Equal("王者", m_DB.GetRankInfoByScore(2500).Name);
        Assert.Null(m_DB.GetRankInfoByScore(-1));
        Assert.Equal(6, m_DB.GetRankInfoList().Count);
        Assert.Equal("钻石", m_DB.GetRankInfoByGrade(2).Name);
        Assert.Equal(1, m_DB.GetMaxLevelPropSkill(4, 1).Id);
        Assert.Equal(5, m_DB.GetMaxLevelPropSkill(5, 1).Id);
        Assert.Null(m_DB.GetMaxLevelPropSkill(5, 9));
    }

    [Fact]
    public void SQLiteGettersReturnTheRowsOfTheSqlFile()
    {
        SQLiteDataManager sql = SQLiteDataManager.GetInstance();
        Assert.Equal(m_DB.GetSoldierBase(500201).Food, sql.GetSoldierData(500201).Food);
        Assert.Equal(500103, sql.GetSoldierData(5001, 3).Id);
        Assert.Null(sql.GetSoldierData(999999));
        Assert.Equal(0.05, sql.GetSoldierData(500101).Crit);
        Assert.Equal(300, sql.GetSoldierModelData(5002).AtkD);
        Assert.Equal(300, sql.GetSoldierUpgradeData(3).Exp);
        Assert.Equal(new[] { 500201, 501101 }, sql.GetCopiesItem(2, 5).ConvertAll(i => i.GoodsId));
        Assert.Equal(3, sql.GetCopiesItem(2).Count);
        Assert.Equal(new[] { 101, 102 }, sql.GetSpecialCopiesIdList(2001));
        Assert.Equal(CopiesType.GOLD, sql.GetCopiesDBData(4).CopiesType);
        Assert.Equal(8, sql.GetTrackDBData(8).Id);
        List<TowerBase> towers = sql.GetTowerBaseList(1);
        Assert.Equal(new[] { 0, 7 }, towers.ConvertAll(t => t.GetModelData().Type));
        Assert.Equal(2, towers[0].Food);
        Assert.Equal(1, sql.GetAttackData(2).GetEffectData().FlyType);
        Assert.Equal(1, sql.GetBossDBData(1).BottomPicture);
        Assert.Equal("张角", sql.GetBossData(1).Name);
        Assert.Equal(1, sql.GetMonsterData(10003).IsBoss);
        Assert.Equal(300, sql.GetPlayerUpgradeData(1, 3).MaxExp);
        Assert.Equal(500, sql.GetPlayerMaxExp(1, 5));
        Assert.Equal("传国玉玺碎片二", sql.GetTreasureFragmentData(102).Name);
        Assert.Equal(6, sql.GetReChargeData(1).CurrPrice);
        Assert.Equal(new[] { 2, 5 }, sql.GetReChargeRewardData(1).ConvertAll(r => r.ItemType));
        Assert.Equal(new[] { 5, 10, 15, 20 }, sql.GetFundRewardInfo().ConvertAll(f => f.Level));
        Assert.Equal(2, sql.GetFriendApplyInfoList().Count);
        Assert.Equal(3, sql.GetGuideById(2).Finish);
        Assert.Equal(3, sql.m_GuideData.Count);
        Assert.Contains(sql.GetRandomMessageInfo(1).Message, new[] { "士兵升星后攻击与生命都会大幅提升。",
            "同一阵容中的同袍士兵会获得额外加成。", "竞技场积分越高，段位奖励越丰厚。" });
    }

    [Fact] // JOBS.md #31, #32: the activity getters give the open events and each group's rows
    public void ActivityGetters()
    {
        SQLiteDataManager sql = SQLiteDataManager.GetInstance();
        Assert.Equal(new[] { 306 }, sql.GetETypeList(new List<int> { 306, 400 }).ConvertAll(e => e.MGroup));
        Assert.Equal(new[] { 0, 1, 2 }, sql.GetActivityInfo(305).ConvertAll(t => t.ShowId));
        Assert.Equal("开服冲级", sql.GetActivityInfo(305)[0].ParentName);
        Assert.Equal("60", sql.GetActivityTaskDB(30601).Desc);
        Assert.Null(sql.GetActivityTaskDB(100101));
    }

    [Fact] // the task reply builds the current and the waiting quests from the task rows
    public void TaskReplyFilesQuestsFromTheTaskRows()
    {
        PlayerDataManager.ResetInstance();
        TaskDataReq("{\"code\":200,\"errcode\":-1,\"data\":{\"curMission\":[{\"id\":100101,\"status\":0,\"progress\":1}],"
            + "\"finished\":[],\"playerDatum\":{\"comCopies\":2},\"copiesInfo\":[],\"sCopiesInfo\":[]}}");
        TaskDataManager tasks = TaskDataManager.GetInstance();
        Assert.Equal(new[] { 100101 }, tasks.m_currentTaskList.ConvertAll(q => q.QuestId));
        Assert.Equal(new[] { 100201, 200101, 300101 }, tasks.m_waitTaskList.ConvertAll(q => q.QuestId));
        Assert.Equal(3, tasks.m_currentTaskList[0].Progress);

        // Finishing a quest opens the next one of its group; the last one of a group opens none.
        tasks.AddComPleTask(100101);
        Assert.Equal(100102, tasks.m_waitTaskList[3].QuestId);
        Assert.Null(SQLiteDataManager.GetInstance().GetNextTaskData(100102));
        Assert.Equal(new[] { 300101 }, SQLiteDataManager.GetInstance().GetTimeTaskData().ConvertAll(t => t.Id));
        Assert.Equal(5, SQLiteDataManager.GetInstance().GetNormalTaskData().Count);
    }

    [Fact]
    public void AFinishedTaskLetsTheNextOfItsGroupWait()
    {
        List<TaskDB> wait = SQLiteDataManager.GetInstance().GetWaitTaskData(
            new List<TaskData> { new TaskData { id = 100102 } }, new List<int> { 100101, 100201 });
        Assert.Equal(new[] { 100202, 200101, 300101 }, wait.ConvertAll(t => t.Id));
    }

    [Fact] // JOBS.md #4: a name holding a shielded word is refused; ShieldWords masks it
    public void ShieldedNamesAreRefusedAndMasked()
    {
        SQLiteDataManager sql = SQLiteDataManager.GetInstance();
        Assert.True(sql.GetCheckNameResult("赵子龙"));
        Assert.False(sql.GetCheckNameResult("GM小王"));
        Assert.False(LuaHelper.isNotError("我是管理员"));
        Assert.Equal("我是***，找**", LuaHelper.ShieldWords("我是管理员，找客服"));
        Assert.Equal("天下太平", sql.ShieldWords("天下太平"));
    }

    [Fact] // JOBS.md #4: the manual login stops at a shielded name and saves nothing
    public void ManualLoginRefusesAShieldedName()
    {
        TestManagers.Start(new NetLoginData());
        new GameObject("LoadingDataTip").AddComponent<LoadingDataTip>();
        LoginController login = new GameObject("LoginPanel").AddComponent<LoginController>();
        login.m_AccountName = new GameObject("AccountName").AddComponent<UILabel>();
        login.m_AccountName.text = "GM小王";
        Util.SetString("AccountName", "test");

        login.OnLogin(null);

        Assert.Equal("test", Util.GetString("AccountName"));
    }

    [Fact] // JOBS.md #84: the random-name button makes a name from a family and a given name part
    public void RandomNamesAreMadeFromTheParts()
    {
        string[] families = { "赵", "钱", "孙", "李", "诸葛", "司马" };
        string[] givens = { "子龙", "孟德", "云长", "翼德", "仲谋", "伯约" };
        for (int i = 0; i < 10; i++)
        {
            string name = SQLiteDataManager.GetInstance().GetGiveNameResult();
            string family = System.Array.Find(families, f => name.StartsWith(f));
            Assert.NotNull(family);
            Assert.Contains(name.Substring(family.Length), givens);
        }
    }

    static void TaskDataReq(string reply)
    {
        NetManager.TaskDataReq.OnResponseAllTaskData(new NetEventBase("connector.taskHandler.getTaskData",
            SimpleJson.SimpleJson.DeserializeObject(reply), reply));
    }
}
