using UnityEngine;
using Xunit;

/// <summary>The stage map: chapters, stages, friends on them and chapter rewards (its fights: FightTests).</summary>
public class InstanceTests : GameTest
{
    // Seed: DupNow 3 (chapter 1 of 2); copy 1 has 3 stars, copy 2 two; copy 4 is the gold copy;
    // friend 张飞 (can be helped) is on stage 3, 关羽 on stage 4.
    static LevelNode Node(int level)
    {
        return TestGame.Find("Level" + level).GetComponent<LevelNode>();
    }

    static int Stars(int level)
    {
        int shown = 0;
        foreach (Transform star in Node(level).starGrid.transform)
        {
            if (star.gameObject.activeSelf) shown++;
        }
        return shown;
    }

    [Fact] // JOBS.md #26: the current chapter and the next, their stars and locks, the tag on the current stage; Return goes back to the Lobby
    public void TheMapShowsTheChaptersAroundTheCurrentStage()
    {
        FightTests.OpenMap();

        Assert.NotNull(TestGame.Find("mapView/Map_1(Clone)"));
        Assert.NotNull(TestGame.Find("mapView/Map_2(Clone)"));
        Assert.Equal(new[] { 3, 2, 0 }, new[] { Stars(1), Stars(2), Stars(3) });
        Assert.Equal("Level3", TestGame.Find("DupNowTag(Clone)").transform.parent.name);
        Assert.NotNull(TestGame.Find("DupNowTag(Clone)/normalLevelTag"));
        Assert.True(Node(3).levelButton.GetComponent<BoxCollider>().enabled);
        Assert.False(Node(4).levelButton.GetComponent<BoxCollider>().enabled);
        Assert.Null(TestGame.Find("Map_1(Clone)/cloudMask"));
        Assert.NotNull(TestGame.Find("Map_2(Clone)/cloudMask"));

        TestGame.Click("InstancePanel/ReturnButton");
        TestGame.WaitFor("LobbyPanel");
    }

    [Fact] // JOBS.md #28: the friend head on a stage lists its friends; helping one greys the help button; close empties the list
    public void AFriendOnAStageCanBeHelpedOnce()
    {
        FightTests.OpenMap();

        Assert.Null(TestGame.Find("InstancePanel/FriendStagePanel"));
        TestGame.Click("Level3/FriendStageHead(Clone)/m_statgeHead");
        Assert.NotNull(TestGame.Find("InstancePanel/FriendStagePanel"));
        GameObject row = TestGame.Find("FriendInfoGrid/FriendStageHeadInfo(Clone)");
        Assert.Equal("张飞", row.GetComponent<FriendHeadStageInfo>().m_NameValue.text);
        GameObject help = row.GetComponent<FriendHeadStageInfo>().HelpButton;
        Assert.True(help.GetComponent<BoxCollider>().enabled);

        TestGame.Click("FriendStageHeadInfo(Clone)/HelpButton");
        Assert.Equal("0/50", TestGame.Find("FriendHelpPanel(Clone)").GetComponent<FriendHelpOpenAction>().helpNum.text);
        TestGame.Click("FriendHelpPanel(Clone)/ConfirmButton");
        TestGame.RunUntil(() => !help.GetComponent<BoxCollider>().enabled);

        Assert.Equal("10002", TestGame.LastSent("connector.friendHandler.helpFriend")["FRIENDID"].ToString());
        Assert.True(help.transform.FindChild("NoShow").gameObject.activeSelf);
        Assert.Equal(1, TestGame.Player.FHTime);

        TestGame.Click("InstancePanel/m_closeBut");
        Engine.RunFrame();
        Assert.Null(TestGame.Find("InstancePanel/FriendStagePanel"));
        Assert.Equal(0, InstanceScene.instince.FriendInfoGrid.transform.childCount);
    }

    [Fact] // JOBS.md #28: a friend's info enters the friend's room
    public void AFriendsInfoOpensTheFriendRoom()
    {
        FightTests.OpenMap();

        TestGame.Click("Level4/FriendStageHead(Clone)/m_statgeHead");
        TestGame.Click("FriendInfoGrid/FriendStageHeadInfo(Clone)/m_head");
        TestGame.RunUntil(() => TestGame.Find("FriendFightPanel") != null);

        Assert.Equal("10003", TestGame.LastSent("connector.friendHandler.entryFriendRoom")["FRIENDID"].ToString());
    }

    [Fact] // JOBS.md #29: a chapter of 45 stars (its 15 stages) whose reward is not taken glows; the panel shows its rewards and Get claims them; the claimed chapter offers no Get and, a second on, no glow
    public void AChaptersRewardIsClaimedOnceItsStarsAreWon()
    {
        // Chapter 1's fifteen normal stages (4 is the gold copy, 8 the track) won at three stars each: the player is on chapter 2's first stage.
        int[] stages = { 1, 2, 3, 5, 6, 7, 9, 10, 11, 12, 13, 14, 15, 16, 17 };
        string stars = string.Join(",", System.Array.ConvertAll(stages, id => "{\"copiesId\": " + id + ", \"star\": 3}"));
        using (TestGame.Answer("connector.battleHandler.getCopiesData", "{\"chapter\": [], \"specialInfo\": [], \"star\": [" + stars + "]}"))
        {
            FightTests.OpenMap(18);
        }
        Assert.NotNull(TestGame.Find("InstancePanel/m_chapterAnima"));
        Assert.Equal(3, Stars(17));
        TestGame.Click("InstancePanel/m_chapteRewardBut");
        Assert.Equal("1000", TestGame.Text("Reward0/m_numValue"));
        Assert.Equal("MailReward_2", TestGame.Find("Reward1/m_sprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("Prop_skill_01", TestGame.Find("Reward2/m_spriteSkill").GetComponent<UISprite>().spriteName);
        Assert.NotNull(TestGame.Find("Reward3/m_HeadTexture"));
        int gold = TestGame.Player.Gold;

        TestGame.Click("m_uiChapterRewardPanel/GetButton");
        TestGame.RunUntil(() => TestGame.Find("m_uiChapterRewardPanel/GetButton") == null);
        Assert.Equal(gold + 1000, TestGame.Player.Gold);
        Assert.Equal("1", TestGame.LastSent("connector.activityHandler.getChapterReward")["CHAPTER"].ToString());
        Engine.Wait(1.1f);
        Assert.Null(TestGame.Find("InstancePanel/m_chapterAnima"));
        TestGame.Click("m_uiChapterRewardPanel/CloseButton");
        Assert.Null(TestGame.Find("m_uiChapterRewardPanel"));
    }
}
