using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CollectionTests : GameTest
{
    static T Part<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>A horizontal strip: scroll view, panel and a wrap of count cells.</summary>
    static UIWrapContent Strip(GameObject root, int count, System.Action<GameObject> cell)
    {
        UIScrollView view = Part<UIScrollView>(root, "ScrollView");
        view.movement = UIScrollView.Movement.Horizontal;
        view.gameObject.AddComponent<UIPanel>();
        UIWrapContent wrap = Part<UIWrapContent>(view.gameObject, "Wrap");
        for (int i = 0; i < count; i++)
        {
            GameObject go = new GameObject("Cell" + i);
            go.transform.parent = wrap.transform;
            cell(go);
        }
        return wrap;
    }

    [Fact] // JOBS.md #24, #25: a group head selects its soldiers in the strip, which show what was collected
    public void HeadSelectsItsGroupAndCellsShowWhatWasCollected()
    {
        TestManagers.Start(new NetLoginData { Level = 5 });
        PlayerDataManager.GetInstance().CollectionDataList.SetValue(new List<CollectionSoldierData>
        {
            new CollectionSoldierData { SId = 500101, Reward = 1 },
            new CollectionSoldierData { SId = 500102, Reward = 2 },
        });
        PlayerDataManager.GetInstance().CollectionGroupDataList.SetValue(new List<CollectionGroupData>());
        CollectionDataManager.ResetInstance();
        CollectionDataManager.GetInstance().Init(false);

        GameObject page = new GameObject("Collection");
        page.SetActive(false);
        SoldiersController soldiers = page.AddComponent<SoldiersController>();
        soldiers.m_ProgressBar = Part<UIProgressBar>(page, "Progress");
        soldiers.m_WrapContent = Strip(page, 4, go =>
        {
            CollectionSoldier cell = go.AddComponent<CollectionSoldier>();
            cell.m_HeadSprite = Part<UISprite>(go, "Head");
            cell.m_NameLabel = Part<UILabel>(go, "Name");
            cell.m_Star = Part<StarLevelController>(go, "Star");
            cell.m_Star.m_spriteList = new List<UISprite>();
            for (int i = 0; i < 8; i++)
            {
                cell.m_Star.m_spriteList.Add(Part<UISprite>(cell.m_Star.gameObject, "star" + i));
            }
            cell.m_NotGetMask = new GameObject("Mask");
            for (int i = 0; i < 4; i++)
            {
                cell.m_SelectFrames.Add(Part<UISprite>(go, "Frame" + i));
            }
            cell.m_RewardButton = new GameObject("Reward");
            cell.m_RewardGot = new GameObject("Got");
            soldiers.m_SoldierObj.Add(cell);
        });
        soldiers.m_ScrollView = soldiers.m_WrapContent.transform.parent.GetComponent<UIScrollView>();
        GameObject heads = new GameObject("Heads");
        heads.transform.parent = page.transform;
        SoldierHeadsController headStrip = heads.AddComponent<SoldierHeadsController>();
        headStrip.m_ProgressBar = Part<UIProgressBar>(heads, "Progress");
        headStrip.m_WrapContent = Strip(heads, 2, go =>
        {
            CollectionSoldierHead head = go.AddComponent<CollectionSoldierHead>();
            head.m_HeadSprite = Part<UISprite>(go, "Head");
            head.m_SelectLight = new GameObject("Light");
            headStrip.m_SoldierHeadList.Add(head);
        });
        headStrip.m_ScrollView = headStrip.m_WrapContent.transform.parent.GetComponent<UIScrollView>();
        page.SetActive(true);
        Engine.RunFrame();

        CollectionSoldier first = soldiers.m_SoldierObj[0];
        Assert.Equal("刀盾兵", first.m_NameLabel.text);
        Assert.True(first.m_RewardButton.activeSelf);
        Assert.False(first.m_NotGetMask.activeSelf);
        Assert.True(soldiers.m_SoldierObj[1].m_RewardGot.activeSelf);
        Assert.True(soldiers.m_SoldierObj[2].m_NotGetMask.activeSelf);
        Assert.False(soldiers.m_SoldierObj[2].m_RewardButton.activeSelf);

        // The first head is 刀盾兵, whose three stars are cells 0 to 2.
        Assert.True(UICamera.Click(headStrip.m_SoldierHeadList[0].gameObject));
        Assert.True(headStrip.m_SoldierHeadList[0].m_SelectLight.activeSelf);
        Assert.False(headStrip.m_SoldierHeadList[1].m_SelectLight.activeSelf);
        for (int i = 0; i < 3; i++)
        {
            Assert.True(soldiers.m_SoldierObj[i].m_SelectFrames[i].gameObject.activeSelf);
            Assert.Equal(80, soldiers.m_SoldierObj[i].m_SelectFrames[i].depth);
        }
        Assert.DoesNotContain(soldiers.m_SoldierObj[3].m_SelectFrames, f => f.gameObject.activeSelf);
    }
}
