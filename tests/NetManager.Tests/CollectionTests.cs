using UnityEngine;
using Xunit;

/// <summary>The collection (图鉴): its soldier, group and monster pages and their rewards.</summary>
public class CollectionTests : GameTest
{
    // Seed: 刀盾兵 (500101) collected, 弓箭手 (500201) collected with its reward ready; group 1 (同袍)
    // rewarded, group 2 (攻城) not. The soldier rows by base and star: 刀盾兵 1 to 3, 弓箭手 1 and 2, ...

    static void OpenCollection()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnCollection");
        TestGame.WaitFor("CollectionPanel");
    }

    static bool Active(string path)
    {
        return TestGame.Find(path) != null;
    }

    [Fact] // JOBS.md #24: the soldiers, marked until collected; a group head frames its soldiers; the group and monster pages
    public void CollectionShowsWhatWasCollectedByPage()
    {
        OpenCollection();

        Assert.Equal("刀盾兵", TestGame.Text("Cell0/m_NameLabel"));
        Assert.False(Active("Cell0/m_NotGetMask"));
        Assert.True(Active("Cell1/m_NotGetMask"));
        Assert.Equal("弓箭手", TestGame.Text("Cell3/m_NameLabel"));
        Assert.Equal("谋士", TestGame.Text("Cell8/m_NameLabel"));
        Assert.False(Active("Cell9"));

        // 弓箭手's head frames its two stars, cells 3 and 4, first and last.
        TestGame.Click("Heads/m_ScrollView/m_WrapContent/Head1");
        Assert.True(Active("Head1/m_SelectLight"));
        Assert.True(Active("Cell3/Frame1"));
        Assert.True(Active("Cell4/Frame3"));
        Assert.False(Active("Cell2/Frame3"));

        TestGame.Click("CollectionPanel/GroupTab");
        Assert.False(Active("CollectionPanel/Soldiers"));
        Assert.Equal("同袍", TestGame.Text("Group0/m_NameLabel"));
        Assert.True(Active("Group0/m_GotTag"));
        Assert.Equal("Soldier_5018_body_1", TestGame.Find("Group1/Member1").GetComponent<UISprite>().spriteName);

        TestGame.Click("CollectionPanel/MonsterTab");
        Assert.Equal("1/2", TestGame.Text("Monsters/m_ItemPageNumber"));
        TestGame.Click("Monsters/m_RightButton");
        Assert.Equal("2/2", TestGame.Text("Monsters/m_ItemPageNumber"));
        Assert.Equal("骑兵", TestGame.Text("Monster0/m_NameLabel"));
        Assert.True(Active("Monster0/m_BossTag"));
        Assert.False(Active("Monster1"));
    }

    [Fact] // JOBS.md #25: a soldier's ready reward and a group's reward are claimed by their buttons for their diamonds
    public void CollectionRewardsAreClaimed()
    {
        OpenCollection();
        int diamond = TestGame.Player.Diamond;

        TestGame.Await("connector.soldierHandler.getMaxLevelReward", () => TestGame.Click("Cell3/m_RewardButton"));
        Assert.Equal("500201", TestGame.LastSent("connector.soldierHandler.getMaxLevelReward")["SOLDIERID"].ToString());
        Assert.True(Active("Cell3/m_RewardGot"));
        Assert.False(Active("Cell3/m_RewardButton"));
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("恭喜你获得10个钻石", TestGame.MessageBox());

        TestGame.Click("CollectionPanel/GroupTab");
        TestGame.Await("connector.soldierHandler.getGroupReward", () => TestGame.Click("Group1/m_GetButton"));
        Assert.Equal("2", TestGame.LastSent("connector.soldierHandler.getGroupReward")["GROUPID"].ToString());
        Assert.True(Active("Group1/m_GotTag"));
        Assert.False(Active("Group1/m_GetButton"));
        Assert.Equal(diamond + 11, TestGame.Player.Diamond);
    }
}
