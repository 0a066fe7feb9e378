using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CollectionTests : GameTest
{
    static GameObject Node(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static T Part<T>(GameObject parent, string name) where T : Component
    {
        return Node(parent, name).AddComponent<T>();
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
            cell(Node(wrap.gameObject, "Cell" + i));
        }
        return wrap;
    }

    /// <summary>The soldier page of the Collection prefab: a strip of four soldier cells and a strip of two group heads.</summary>
    static void SoldierPage()
    {
        GameObject page = Resources.Load<GameObject>("Collection/CollectionPanel").transform.Find("Soldiers").gameObject;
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
            cell.m_NotGetMask = Node(go, "Mask");
            for (int i = 0; i < 4; i++)
            {
                cell.m_SelectFrames.Add(Part<UISprite>(go, "Frame" + i));
            }
            cell.m_RewardButton = Node(go, "Reward");
            cell.m_RewardGot = Node(go, "Got");
            soldiers.m_SoldierObj.Add(cell);
        });
        soldiers.m_ScrollView = soldiers.m_WrapContent.transform.parent.GetComponent<UIScrollView>();
        SoldierHeadsController headStrip = Part<SoldierHeadsController>(page, "Heads");
        headStrip.m_ProgressBar = Part<UIProgressBar>(headStrip.gameObject, "Progress");
        headStrip.m_WrapContent = Strip(headStrip.gameObject, 2, go =>
        {
            CollectionSoldierHead head = go.AddComponent<CollectionSoldierHead>();
            head.m_HeadSprite = Part<UISprite>(go, "Head");
            head.m_SelectLight = Node(go, "Light");
            headStrip.m_SoldierHeadList.Add(head);
        });
        headStrip.m_ScrollView = headStrip.m_WrapContent.transform.parent.GetComponent<UIScrollView>();
    }

    [Fact] // JOBS.md #24, #25: the collection shows what was collected; a group head selects its soldiers; a ready reward is claimed
    public void CollectionShowsWhatWasCollectedAndItsRewardIsClaimed()
    {
        TestGame.Login();
        SoldierPage();
        TestGame.Click("LobbyPanel/mBtnCollection");
        TestGame.WaitFor("CollectionPanel");
        SoldiersController soldiers = SoldiersController.Instance;
        SoldierHeadsController headStrip = SoldierHeadsController.Instance;

        // Seed: 刀盾兵 (500101) collected, 弓箭手 (500201) collected with its reward ready.
        CollectionSoldier first = soldiers.m_SoldierObj[0];
        Assert.Equal("刀盾兵", first.m_NameLabel.text);
        Assert.False(first.m_NotGetMask.activeSelf);
        Assert.False(first.m_RewardButton.activeSelf);
        Assert.True(soldiers.m_SoldierObj[1].m_NotGetMask.activeSelf);
        CollectionSoldier archer = soldiers.m_SoldierObj[3];
        Assert.True(archer.m_RewardButton.activeSelf);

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

        int diamond = TestGame.Player.Diamond;
        TestGame.Await("connector.soldierHandler.getMaxLevelReward", () => Assert.True(UICamera.Click(archer.m_RewardButton)), "{\"Id\": 500201, \"Reward\": 10}");
        Assert.Equal("500201", TestGame.LastSent("connector.soldierHandler.getMaxLevelReward")["SOLDIERID"].ToString());
        Assert.True(archer.m_RewardGot.activeSelf);
        Assert.False(archer.m_RewardButton.activeSelf);
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("恭喜你获得10个钻石", TestGame.MessageBox());
        Assert.Equal(diamond + 10, TestGame.Player.Diamond);
    }
}
