using UnityEngine;
using Xunit;

/// <summary>The stage map: chapters, stages, friends on them, chapter rewards and the special levels.</summary>
public class InstanceTests : GameTest
{
    // Seed: DupNow 3 (chapter 1 of 2); copy 1 has 3 stars, copy 2 two; copy 4 is the gold copy;
    // friend 张飞 (can be helped) is on stage 3, 关羽 on stage 4.
    /// <summary>
    /// Logged in at stage dupNow (just won, when told so, as the settlement of a won current stage
    /// leaves it), the map as the Lobby's copies button opens it through the BattleLoading scene.
    /// </summary>
    static void OpenMap(int dupNow = 3, bool won = false)
    {
        TestGame.Login();
        TestGame.Player.DupNow = dupNow;
        if (won) SceneShardData.GetInstance().SetInt("IsNextDupNow", 1);
        ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Instance);
        TestGame.WaitFor("InstancePanel");
    }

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

    static int Sent(string route)
    {
        return TestGame.Server.Requests.FindAll(seen => seen.Route == route).Count;
    }

    [Fact] // JOBS.md #26: the current chapter and the next, their stars and locks, the tag on the current stage
    public void TheMapShowsTheChaptersAroundTheCurrentStage()
    {
        OpenMap();

        Assert.NotNull(TestGame.Find("mapView/Map_1(Clone)"));
        Assert.NotNull(TestGame.Find("mapView/Map_2(Clone)"));
        Assert.Equal(new[] { 3, 2, 0 }, new[] { Stars(1), Stars(2), Stars(3) });
        Assert.Equal("Level3", TestGame.Find("DupNowTag(Clone)").transform.parent.name);
        Assert.NotNull(TestGame.Find("DupNowTag(Clone)/normalLevelTag"));
        Assert.True(Node(3).levelButton.GetComponent<BoxCollider>().enabled);
        Assert.False(Node(4).levelButton.GetComponent<BoxCollider>().enabled);
        Assert.Null(TestGame.Find("Map_1(Clone)/cloudMask"));
        Assert.NotNull(TestGame.Find("Map_2(Clone)/cloudMask"));
    }

    [Fact] // JOBS.md #26: back on the map after winning the current stage, the next one cracks open
    public void AWonStageUnlocksTheNextWithItsAnimation()
    {
        OpenMap(5, true);

        Assert.Equal("Crack1", TestGame.Find("Level5/LevelUnlockAnim(Clone)/breakAnim").GetComponent<SkeletonAnimation>().AnimationName);
        Assert.Equal("Level5", TestGame.Find("DupNowTag(Clone)").transform.parent.name);
        Assert.Equal(0, SceneShardData.GetInstance().GetInt("IsNextDupNow"));
        Assert.False(Node(5).levelButton.gameObject.activeSelf);
        Engine.Wait(1.1f);
        Assert.True(Node(5).levelButton.gameObject.activeSelf);
        Assert.True(Node(5).levelButton.GetComponent<BoxCollider>().enabled);
    }

    [Fact] // JOBS.md #27: a normal stage asks for the friends who can help, then opens the battle prepare
    public void PickingANormalStageOpensBattlePrepare()
    {
        OpenMap();
        int asked = Sent("connector.friendHandler.getFriendData");

        TestGame.Click("Level2/levelButton");
        TestGame.RunUntil(() => TestGame.Find("BattlePreparePanel") != null);

        Assert.Equal(asked + 1, Sent("connector.friendHandler.getFriendData"));
        Assert.Equal(2, PlayerDataManager.GetInstance().GetBattleStageID());
        Assert.Equal(NormalFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
    }

    [Fact] // JOBS.md #27: the gold copy asks for its records, then opens its own prepare screen
    public void PickingTheGoldCopyOpensTheGoldPrepare()
    {
        OpenMap(4);

        TestGame.Click("Level4/levelButton");
        TestGame.RunUntil(() => TestGame.Find("GoldFightPreparePanel") != null);

        Assert.Equal("4", TestGame.LastSent("connector.battleHandler.getGoldCopiesData")["KEYID"].ToString());
        Assert.Equal(GoldFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
    }

    [Fact] // JOBS.md #28: the friend head on a stage lists its friends; helping one greys the help button; close empties the list
    public void AFriendOnAStageCanBeHelpedOnce()
    {
        OpenMap();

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
        OpenMap();

        TestGame.Click("Level4/FriendStageHead(Clone)/m_statgeHead");
        TestGame.Click("FriendInfoGrid/FriendStageHeadInfo(Clone)/m_head");
        TestGame.RunUntil(() => TestGame.Find("FriendFightPanel") != null);

        Assert.Equal("10003", TestGame.LastSent("connector.friendHandler.entryFriendRoom")["FRIENDID"].ToString());
    }

    [Fact] // JOBS.md #29: a claimed chapter reward adds its items
    public void AChapterRewardAddsItsItems()
    {
        OpenMap();
        TestGame.Click("InstancePanel/m_chapteRewardBut");
        Assert.NotNull(TestGame.Find("InstancePanel/m_uiChapterRewardPanel"));
        int gold = TestGame.Player.Gold;

        NetManager.ChapterRewardDataReq.SendRequestChapterReward(1);
        TestGame.RunUntil(() => TestGame.Player.Gold == gold + 1000);

        Assert.Equal("1", TestGame.LastSent("connector.activityHandler.getChapterReward")["CHAPTER"].ToString());
    }

    [Fact] // JOBS.md #30: the special-level button flies off, then the change scene leads to the special levels
    public void TheSpecialLevelButtonLeadsToTheSpecialLevels()
    {
        OpenMap();

        TestGame.Click("InstancePanel/m_SpecialBut");
        Assert.Equal("fly11", InstanceScene.instince.fightButtonAnim.AnimationName);
        TestGame.RunUntil(() => TestGame.Find("InstanceChangePanel") != null);
        Engine.RunFrame();
        Assert.Equal("animation", TestGame.Find("InstanceChangePanel/m_AnimateObj").GetComponent<SkeletonAnimation>().AnimationName);
        TestGame.RunUntil(() => TestGame.Find("SpecialLevelPanel") != null);
    }
}
