using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SoldierTests : GameTest
{
    // Table rows: 500101 刀盾兵, 500201 弓箭手, 501101 骑兵: star 1, level cap 10, ProExp 50; level 1 needs
    // 100 exp; a level 1, star 1 soldier sells for 60 gold.
    static PlayerSoldier Soldier(int id, int keyId)
    {
        PlayerSoldier soldier = PlayerSoldier.Create(id, keyId);
        ManagerHelper.GetGameDataManager().AddPlayerSoldier(soldier);
        return soldier;
    }

    static T Make<T>(string name) where T : Component
    {
        Resources.RegisterPrefab("Test/" + name, typeof(T));
        return ((GameObject)Object.Instantiate(Resources.Load<GameObject>("Test/" + name))).GetComponent<T>();
    }

    /// <summary>The shared card prefab: SoldierCard with its star widget.</summary>
    static void CardPrefab()
    {
        Resources.RegisterPrefab("Shared/SoldierCard", typeof(SoldierCard));
        GameObject prefab = Resources.Load<GameObject>("Shared/SoldierCard");
        StarLevelController stars = prefab.transform.Find("Stars").gameObject.AddComponent<StarLevelController>();
        stars.m_spriteList = new List<UISprite>();
        for (int i = 0; i < 5; i++)
        {
            stars.m_spriteList.Add(prefab.transform.Find("Stars/s" + i).GetComponent<UISprite>());
        }
        prefab.GetComponent<SoldierCard>().m_starSprite = stars;
    }

    [Fact] // JOBS.md #17
    public void FeedingSlotsPreviewsLevelExpAndGoldWithoutTouchingTheTarget()
    {
        TestManagers.Start(new NetLoginData { Level = 5, Gold = 1000 });
        CardPrefab();
        new GameObject("Guide").AddComponent<GuideHelpManager>();
        PlayerSoldier target = Soldier(1, 500101);
        PlayerSoldier[] food = { Soldier(2, 500201), Soldier(3, 500201), Soldier(4, 501101) };
        SceneShardData.GetInstance().SetInt("SoldierId", 1);
        SceneShardData.GetInstance().SetInt("UpgradeIsNot", 0);
        Resources.RegisterPrefab("SoldierCompound/SoldierCompoundPanel", typeof(SoldierCompoundController));
        SoldierCompoundController prefab = Resources.Load<GameObject>("SoldierCompound/SoldierCompoundPanel").GetComponent<SoldierCompoundController>();
        prefab.sourceSoldier = Make<SourceSoldier>("SourceSoldier");
        prefab.resouceSoldiers = new List<ResourceSoldier>();
        for (int i = 0; i < 3; i++)
        {
            prefab.resouceSoldiers.Add(Make<ResourceSoldier>("Slot" + i));
            prefab.resouceSoldiers[i].m_Index = i;
        }
        SoldierCompoundController screen = ((GameObject)Object.Instantiate(prefab.gameObject)).GetComponent<SoldierCompoundController>();
        Engine.RunFrame();

        for (int i = 0; i < 3; i++)
        {
            screen.StartDragSoldierCard(food[i]);
            screen.resouceSoldiers[i].OnDrop(null);
        }

        Assert.Equal("Lv1", screen.originalLevel.text);
        Assert.Equal("Lv2", screen.newLevel.text);
        Assert.Equal("25%", screen.newExp.text);
        Assert.Equal("180", screen.costLabel.text);
        Assert.Equal(1, target.lv);
    }

    [Fact] // JOBS.md #18
    public void ADuplicateBreaksThroughUntilEvolveFourAndTheCapKeepsNoExp()
    {
        TestManagers.Start(new NetLoginData { Level = 5 });
        PlayerSoldier target = Soldier(1, 500101);
        List<PlayerSoldier> duplicate = new List<PlayerSoldier> { Soldier(2, 500101) };

        SoldierCaculate.CompoundResult preview = SoldierCaculate.CompoundSoldier(target, duplicate);
        Assert.Equal(1, preview.result.evolve);
        Assert.Equal(15, preview.result.maxLv);
        Assert.Equal(PublicTools.CalculateAtt(30, 1, 1), preview.result.Atk);
        Assert.Equal(0, target.evolve);

        target.lv = 10;
        target.evolve = 4;
        preview = SoldierCaculate.CompoundSoldier(target, duplicate);
        Assert.Equal(10, preview.result.maxLv);
        Assert.Equal(10, preview.result.lv);
        Assert.Equal(0, preview.result.curExp);
    }

    [Fact] // JOBS.md #17
    public void CardGridSortsByTheChosenKeyAndDescendingTurnsItRound()
    {
        TestManagers.Start(new NetLoginData { Level = 5 });
        CardPrefab();

        GameObject gridObj = new GameObject("Grid");
        UIGrid grid = gridObj.AddComponent<UIGrid>();
        PlayerSoldier low = Soldier(1, 500201);
        PlayerSoldier high = Soldier(2, 500101);
        PlayerSoldier mid = Soldier(3, 500101);
        low.lv = 2;
        high.lv = 8;
        mid.lv = 5;
        SoldierCard.Create(gridObj, low);
        SoldierCard.Create(gridObj, high);
        SoldierCard.Create(gridObj, mid);
        grid.sorting = UIGrid.Sorting.Custom;

        grid.onCustomSort = SoldierCardSort.GetSortComparison(SoldierSortBase.Level, SortMode.Ascending);
        Assert.Equal(new[] { 2, 3, 1 }, grid.GetChildList().ConvertAll(t => t.GetComponent<SoldierCard>().GetSoldier().id));
        grid.onCustomSort = SoldierCardSort.GetSortComparison(SoldierSortBase.Level, SortMode.Descending);
        Assert.Equal(new[] { 1, 3, 2 }, grid.GetChildList().ConvertAll(t => t.GetComponent<SoldierCard>().GetSoldier().id));
        // Equal stars fall back to the base Id, highest first: 500201 before 500101.
        grid.onCustomSort = SoldierCardSort.GetSortComparison(SoldierSortBase.Star, SortMode.Ascending);
        Assert.Equal(1, grid.GetChildList()[0].GetComponent<SoldierCard>().GetSoldier().id);
    }

    [Fact] // JOBS.md #42
    public void LoseSettleTakesTheSettledLevelAndExpForTeamSoldiers()
    {
        TestManagers.Start(new NetLoginData { Level = 5 });
        PlayerSoldier inTeam = Soldier(1, 500101);
        inTeam.mark = TeamMark.ATeam;
        PlayerSoldier outside = Soldier(2, 500201);
        BattleResult result = new BattleResult();
        result.BattleId = 1;
        result.Soldiers.Add(new BattleSettleSoldier { Id = 1, Level = 3, Exp = 40 });
        result.Soldiers.Add(new BattleSettleSoldier { Id = 2, Level = 4, Exp = 10 });
        PlayerDataManager.GetInstance().BattleResult.SetValue(result);

        new GameObject("LoseSettle").AddComponent<LoseSettleController>().m_SoldierGrid = new GameObject("Grid").AddComponent<UIGrid>();
        Engine.RunFrame();

        Assert.Equal(3, inTeam.lv);
        Assert.Equal(40, inTeam.curExp);
        Assert.Equal(PublicTools.CalculateAtt(30, 0, 3), inTeam.Atk);
        Assert.Equal(1, outside.lv);
    }
}
