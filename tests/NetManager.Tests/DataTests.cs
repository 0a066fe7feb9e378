using LuaFramework;
using LuaFramework.Manager;
using Xunit;

/// <summary>The config tables as the game's start loads them, and the lookups on them.</summary>
public class DataTests : GameTest
{
    [Fact] // JOBS.md #97: the JSON tables, the SQL data and the localization text load; guide steps are sorted by Id and grouped by guide
    public void ConfigTablesLoadAtTheStart()
    {
        TestGame.Boot();
        DBDataManager db = ManagerHelper.GetDBDataManager();
        Assert.Equal("刀盾兵", db.GetSoldierBase(500101).Name);
        Assert.Equal("Soldier_5001", db.GetSoldierBase(500101).GetModelData().Skl);
        Assert.Equal("该功能暂未开放", db.GetErrorCodeData(1).Message);
        Assert.Equal("青龙刀", db.GetEquipmentData(1001).Name);
        Assert.Equal("进阶石", db.GetItemBase(2001).Name);
        Assert.Equal(3, db.GetNoticeList().Count);
        Assert.Equal("坚守", db.GetSoldierBase(500101).GetSkillList()[0].Name);
        Assert.Equal(2, db.GetSoldierBase(500101).GetFamilyList()[0].GetSoldierAddtion().Count);
        Assert.Equal(2, SQLiteDataManager.GetInstance().GetMiscellData(23).Value);
        Assert.Equal("金币不足", Localization.Get("warn_money_gold"));
        Assert.Equal("领取成功，获得50钻石", Localization.Format("Activity_GetLvReward", 50));
        Assert.DoesNotContain(Logged, l => l.StartsWith("Log: LoadData:"));

        Assert.Equal(new[] { 101, 102 }, db.GetGuideChildListByGuide(1).ConvertAll(s => s.Id));
        Assert.Equal(2, db.GetGuideChildById(201).Guide);
        Assert.Empty(db.GetGuideChildListByGuide(9));
    }

    [Fact] // JOBS.md #98: soldier by id or base id + star, evolve list, price by level and star; rank by score and grade; prop skill of the highest level reached
    public void Lookups()
    {
        TestGame.Boot();
        DBDataManager db = ManagerHelper.GetDBDataManager();
        Assert.Equal(500102, db.GetSoldierBase(5001, 2).Id);
        Assert.Null(db.GetSoldierBase(5001, 4));
        Assert.Equal(new[] { 1, 2, 3 }, db.GetEvolveSoldierList(5001).ConvertAll(s => s.Star));
        Assert.Single(db.GetEvolveSoldierList(5011));
        Assert.Equal(160, db.CaculateSoldierPrice(3, 2));
        Assert.Equal(0, db.CaculateSoldierPrice(3, 9));
        Assert.Equal(300, db.GetEquipmentUpgradeData(2, 1).Exp);

        Assert.Equal("白银", db.GetRankInfoByScore(1000).Name);
        Assert.Equal("青铜", db.GetRankInfoByScore(999).Name);
        Assert.Equal("王者", db.GetRankInfoByScore(2500).Name);
        Assert.Null(db.GetRankInfoByScore(-1));
        Assert.Equal(6, db.GetRankInfoList().Count);
        Assert.Equal("钻石", db.GetRankInfoByGrade(2).Name);
        Assert.Equal(1, db.GetMaxLevelPropSkill(4, 1).Id);
        Assert.Equal(5, db.GetMaxLevelPropSkill(5, 1).Id);
        Assert.Null(db.GetMaxLevelPropSkill(5, 9));
    }
}
