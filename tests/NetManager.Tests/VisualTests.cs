using Fight;
using UnityEngine;
using Xunit;

public class VisualTests : GameTest
{
    [Fact] // JOBS.md #110: the walls and towers of a fight wear the spine skins their data names, each a clone of the loaded art
    public void WallsAndTowersWearTheirSkins()
    {
        TestGame.Login();
        FightDataManager.Instance().SetBattle(NormalFight.Name);
        FightDataManager.Instance().CurrentBattle.Reset(1);
        TestGame.Await("connector.battleHandler.entryCopies", () => FightDataManager.Instance().CurrentBattle.SendRequest());
        GameObject field = new GameObject("Field");
        field.SetActive(false);
        TowerManager towers = field.AddComponent<TowerManager>();
        towers.m_CityWall = new GameObject("CityWall");
        towers.m_CityWall.AddComponent<CityWall>();
        towers.m_CityWall.AddComponent<MeshRenderer>();
        towers.m_CityWall.AddComponent<SkeletonAnimation>();
        towers.m_Tower = new GameObject("Tower");
        towers.m_Tower.AddComponent<Tower>();
        towers.m_Tower.AddComponent<SkeletonAnimation>();
        towers.m_FoodTower = new GameObject("FoodTower");
        towers.m_FoodTower.AddComponent<FoodTower>();
        towers.m_FoodTower.AddComponent<SkeletonAnimation>();
        towers.m_EndLessTower = new GameObject("EndLessTower");
        field.SetActive(true);
        Engine.RunFrame();

        SkeletonAnimation left = RoleManager.Instance.CityWallL.GetComponent<SkeletonAnimation>();
        Assert.Equal("WallLeft1_SkeletonData(Clone)", left.skeletonDataAsset.name);
        Assert.Equal("WallLeft1_Material(Clone)", left.skeletonDataAsset.atlasAsset.materials[0].name);
        string skin = FightData.GetInstance().FightInfo.CityWallSkin;
        Assert.Equal(skin + "_SkeletonData(Clone)", RoleManager.Instance.CityWallR.GetComponent<SkeletonAnimation>().skeletonDataAsset.name);
        foreach (Tower tower in field.GetComponentsInChildren<Tower>())
        {
            Assert.Equal(tower.Model.Skl + "_SkeletonData(Clone)", tower.GetComponent<SkeletonAnimation>().skeletonDataAsset.name);
        }
        // The loaded art itself is left as it was.
        AtlasAsset atlas = (AtlasAsset)Resources.Load("Fight/Animation/WallLeft1/WallLeft1_Atlas");
        Assert.NotSame(left.skeletonDataAsset.atlasAsset.materials[0], atlas.materials[0]);
    }
}
