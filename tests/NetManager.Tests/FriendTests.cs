using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FriendTests : GameTest
{
    /// <summary>张飞 was helped and cheered for lately (times past the server's), 关羽 not.</summary>
    const string FRIENDS = "[{\"playerId\": 10003, \"nick\": \"关羽\", \"level\": 6, \"headId\": 3, \"canHelp\": 0, \"battle\": 1, \"dupNow\": 4, \"cheerT\": 0}, "
        + "{\"playerId\": 10002, \"nick\": \"张飞\", \"level\": 5, \"headId\": 2, \"canHelp\": 2000000000, \"battle\": 0, \"dupNow\": 3, \"cheerT\": 2000000000}]";

    /// <summary>Lobby → the friend button, which asks for the friends and opens the Friend screen.</summary>
    static FriendController OpenFriends()
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/mBtnFriend");
        return TestGame.WaitFor("FriendPanel").GetComponent<FriendController>();
    }

    static FriendEveryInfo Row(FriendController screen, int index)
    {
        return screen.friendGrid.transform.GetChild(index).GetComponent<FriendEveryInfo>();
    }

    [Fact] // JOBS.md #57, #64: the friend list by level with who can be helped, the invite ladder and the application heart; Return goes to the Lobby
    public void FriendListShowsWhoCanBeHelpedTheLadderAndTheHeart()
    {
        FriendController screen;
        using (TestGame.Answer("connector.friendHandler.getFriendData", FRIENDS))
        {
            screen = OpenFriends();
        }

        Assert.Equal("2", screen.ApplyFriendNum.text);
        Assert.Equal("张飞", Row(screen, 0).NameValue.text);
        Assert.Equal("LV.6", Row(screen, 1).levleValue.text);
        Assert.True(Row(screen, 0).NoSelectHelp.activeSelf);
        Assert.True(Row(screen, 1).SelectHelp.activeSelf);
        Assert.NotNull(screen.friendGrid.transform.GetChild(2).GetComponent<FriendEveryInfo>());
        Assert.Equal("钻石X20", screen.LeftShow.transform.FindChild("Reward0/Value").GetComponent<UILabel>().text);
        Assert.Equal("Friends_tubiao2", screen.LeftShow.transform.FindChild("Reward0/OneShow").GetComponent<UISprite>().spriteName);
        Assert.True(screen.friendHeartShow.activeSelf);
        Assert.True(screen.RightShow.transform.FindChild("ShowInfo").gameObject.activeSelf);
        Assert.False(screen.RightShow.transform.FindChild("NoBindingPanel").gameObject.activeSelf);
        Assert.Null(TestGame.Find("FriendPanel/FriendTempObj"));
        Assert.Null(TestGame.Find("boxApplyEmpty"));
        Assert.Null(TestGame.Find("LastGrid(Clone)/NoSelectHelp"));
        Assert.Null(TestGame.Find("LastGrid(Clone)/SelectHelp"));

        // The data the stage and support screens read.
        PlayerDataManager data = PlayerDataManager.GetInstance();
        Assert.Equal("张飞", data.GetFriendDiInfo(3)[0].nick);
        Assert.Null(data.GetFriendDiInfo(5));
        Assert.True(data.IsFriend(10003));
        Assert.False(data.IsFriend(10005));
        List<SupportPlayer> support = data.GetSupportFriendDate();
        Assert.Equal(new[] { 1, 0 }, new[] { support.Find(s => s.playerID == 10003).IsHelpReady, support.Find(s => s.playerID == 10002).IsHelpReady });

        TestGame.Click("FriendPanel/ReturnButton");
        TestGame.WaitFor("LobbyPanel");
        Assert.Equal(NoneFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
    }

    [Fact] // JOBS.md #58: the applications open with the heart cleared; accepting one adds that applicant; closing tells the server and hides them
    public void AcceptingAnApplicationAddsThatApplicant()
    {
        FriendController screen = OpenFriends();
        string applications = "[{\"friendId\": 10004, \"read\": 1, \"level\": 2, \"nick\": \"赵云\", \"headId\": 4}, {\"friendId\": 10006, \"read\": 0, \"level\": 3, \"nick\": \"黄忠\", \"headId\": 6}]";
        TestGame.Await("connector.friendHandler.sendApplyData", () => TestGame.Click("FriendPanel/ApplyButton"), applications);
        Engine.RunFrame();
        Assert.True(screen.ClickFriendPanel.activeSelf);
        Assert.False(screen.friendHeartShow.activeSelf);
        Assert.False(screen.boxApplyEmpty.activeSelf);
        Transform first = screen.friendApplyGrid.transform.GetChild(0);
        Assert.Equal("赵云", first.GetComponent<FriendEveryInfo>().NameValue.text);
        Assert.True(first.FindChild("NewShow").gameObject.activeSelf);
        Assert.False(screen.friendApplyGrid.transform.GetChild(1).FindChild("NewShow").gameObject.activeSelf);
        Assert.NotEqual(first.localPosition, screen.friendApplyGrid.transform.GetChild(1).localPosition);
        Assert.False(first.GetComponent<FriendEveryInfo>().SelectHelp.activeSelf);

        TestGame.Await("connector.friendHandler.disposeApplication", () => TestGame.Click("ApplyInfo(Clone)#1/AcceptBut"));
        Assert.Equal("10004", TestGame.LastSent("connector.friendHandler.disposeApplication")["FRIENDID"].ToString());
        Assert.Equal("1", TestGame.LastSent("connector.friendHandler.disposeApplication")["MARK"].ToString());
        Assert.True(PlayerDataManager.GetInstance().IsFriend(10004));
        Assert.False(PlayerDataManager.GetInstance().IsFriend(10006));
        Assert.False(first.FindChild("AcceptBut").gameObject.activeSelf);
        Assert.True(first.GetComponent<FriendEveryInfo>().SelectHelp.activeSelf);
        Assert.Equal(new[] { 10006 }, PlayerDataManager.GetInstance().GetFriendApplyDate().ConvertAll(a => a.friendId).ToArray());

        TestGame.Await("connector.friendHandler.closeFriendApplication", () => TestGame.Click("ClickFriendPanel/CloseButton"));
        Assert.False(screen.ClickFriendPanel.activeSelf);
        Assert.Null(TestGame.Find("ApplyInfo(Clone)"));
        TestGame.Await("connector.friendHandler.sendApplyData", () => TestGame.Click("FriendPanel/ApplyButton"), applications);
        Engine.RunFrame();
        Assert.NotEqual(TestGame.Find("ApplyInfo(Clone)#1").transform.localPosition, TestGame.Find("ApplyInfo(Clone)#2").transform.localPosition);

        TestGame.Await("connector.friendHandler.sendApplyData", () => TestGame.Click("FriendPanel/ApplyButton"), "[]");
        Assert.True(screen.boxApplyEmpty.activeSelf);
    }

    /// <summary>Taps the search tile and types into the input box it opens.</summary>
    static void Search(string text)
    {
        TestGame.Click("LastGrid(Clone)/SearchButton");
        Host.Screen.Type(TestGame.Find("InputField(Clone)/inputText"), text);
    }

    [Fact] // JOBS.md #59: a searched id is asked for unless already a friend; the box cancels; an invitation counts
    public void SearchAsksForANewIdAndAnInvitationCounts()
    {
        OpenFriends();
        Search("10002");
        int sent = TestGame.Server.Requests.Count;
        TestGame.Click("InputField(Clone)/ConfirmButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("该玩家已经是您的好友", TestGame.MessageBox());
        Assert.Equal(sent, TestGame.Server.Requests.Count);
        TestGame.Click("MessageBoxPanel");

        Search("10009");
        TestGame.Await("connector.friendHandler.searchFriend", () => TestGame.Click("InputField(Clone)/ConfirmButton"));
        Assert.Equal("10009", TestGame.LastSent("connector.friendHandler.searchFriend")["TARGET"].ToString());
        TestGame.RunUntil(() => TestGame.MessageBox() == "添加好友成功");
        TestGame.Click("MessageBoxPanel");
        Search("10010");
        TestGame.Click("InputField(Clone)/CancelButton");
        Assert.Null(TestGame.Find("InputField(Clone)"));

        TestGame.Await("connector.friendHandler.sendFriendInvitation", () => TestGame.Click("Invite2/InviteButton"));
        Assert.Equal("3", TestGame.LastSent("connector.friendHandler.sendFriendInvitation")["PLATFORMID"].ToString());
        Assert.Equal(1, TestGame.Player.InNum);
        Assert.Equal(sent + 2, TestGame.Server.Requests.Count);
    }

    [Fact] // JOBS.md #60: helping a friend asks to confirm (or cancels), then greys the row and counts the help; fifty a day at most
    public void HelpingAFriendGreysTheRowAndCounts()
    {
        FriendController screen = OpenFriends();
        PlayerInfo player = TestGame.Player;
        FriendEveryInfo row = Row(screen, 0);
        TestGame.Click("FriendNew(Clone)#1/SelectHelp");
        TestGame.Click("FriendHelpPanel(Clone)/CancelButton");
        Engine.RunFrame();
        Assert.Null(TestGame.Find("FriendHelpPanel(Clone)"));
        Assert.True(row.SelectHelp.activeSelf);
        TestGame.Click("FriendNew(Clone)#1/SelectHelp");
        FriendHelpOpenAction confirm = TestGame.Find("FriendHelpPanel(Clone)").GetComponent<FriendHelpOpenAction>();
        Assert.Equal("0/50", confirm.helpNum.text);
        TestGame.Await("connector.friendHandler.helpFriend", () => TestGame.Click("FriendHelpPanel(Clone)/ConfirmButton"));

        Assert.Equal("10002", TestGame.LastSent("connector.friendHandler.helpFriend")["FRIENDID"].ToString());
        Assert.True(row.NoSelectHelp.activeSelf);
        Assert.False(row.SelectHelp.activeSelf);
        Assert.Equal(1, player.FHTime);
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("友情点已发放，请在邮箱内查收!", TestGame.MessageBox());

        player.FHTime = 50;
        TestGame.Click("FriendNew(Clone)#2/SelectHelp");
        Engine.RunFrame();
        Assert.Null(TestGame.Find("FriendHelpPanel(Clone)"));
    }

    [Fact] // JOBS.md #57, #84: the help and friend explanations open the Information box; its Confirm and Cancel close it
    public void HelpButtonsOpenTheInformationBox()
    {
        OpenFriends();
        TestGame.Click("SupportView/ProblemButton");
        Assert.Equal("协助说明", TestGame.Text("Information(Clone)/lableTop"));
        TestGame.Click("Information(Clone)/ConfirmButton");
        TestGame.Click("ShowInfo/PlusOneButton");
        Assert.Equal("好友说明", TestGame.Text("Information(Clone)/lableTop"));
        TestGame.Click("Information(Clone)/CancelButton");
        Engine.RunFrame();
        Assert.Null(TestGame.Find("Information(Clone)"));
    }

    /// <summary>From the Friend screen, a tap on a friend's head (the first by default) opens the friend's room.</summary>
    static FriendLobbyController OpenRoom(int row = 1)
    {
        TestGame.Await("connector.friendHandler.entryFriendRoom", () => TestGame.Click("FriendNew(Clone)#" + row + "/HeadIdValue"));
        return TestGame.WaitFor("FriendFightPanel").GetComponent<FriendLobbyController>();
    }

    [Fact] // JOBS.md #61: a friend's room shows the friend and the main team, greys what the rules forbid, and returns to the friends
    public void FriendRoomShowsTheTeamAndGreysWhatTheRulesForbid()
    {
        using (TestGame.Answer("connector.friendHandler.getFriendData", FRIENDS))
        {
            OpenFriends();
        }
        FriendLobbyController room = OpenRoom(2);

        Assert.Equal("10003", TestGame.LastSent("connector.friendHandler.entryFriendRoom")["FRIENDID"].ToString());
        Assert.Equal("关羽", room.playerName.text);
        Assert.Equal("6", room.playerLevel.text);
        Assert.Equal(FriendFight.Name, FightDataManager.Instance().CurrentBattle.InstanceName);
        // Main team A: its one soldier in the first slot.
        LobbySoldier member = room.memberGrid.transform.GetChild(0).GetComponent<LobbySoldier>();
        Assert.True(member.gameObject.activeSelf);
        Assert.Equal("Lv.5", member.levelLabel.text);
        Assert.Equal("stand1_2", member.animParent.transform.GetChild(0).GetComponent<SkeletonAnimation>().AnimationName);
        Assert.False(room.memberGrid.transform.GetChild(1).gameObject.activeSelf);
        // 关羽 has a team ready and his last help is over a day before the room's time: fight and help are lit; a help greys it.
        Assert.False(room.m_fightBut.transform.FindChild("NoShow").gameObject.activeSelf);
        Assert.False(room.m_helpBut.transform.FindChild("NoShow").gameObject.activeSelf);
        TestGame.Click("FriendFightPanel/m_helpBut");
        TestGame.Await("connector.friendHandler.helpFriend", () => TestGame.Click("FriendHelpPanel(Clone)/ConfirmButton"));
        Assert.True(room.m_helpBut.transform.FindChild("NoShow").gameObject.activeSelf);
        Assert.StartsWith("cannot click", Host.Screen.Tap("FriendFightPanel/m_helpBut"));

        TestGame.Click("FriendFightPanel/ReturnButton");
        TestGame.WaitFor("FriendPanel");
    }

    [Fact] // JOBS.md #62: from a friend's room, the friend's collection and treasures open in friend mode; the treasures lead back to the room
    public void FriendsCollectionAndTreasuresOpenInFriendMode()
    {
        OpenFriends();
        OpenRoom();
        TestGame.Await("connector.friendHandler.friendCollection", () => TestGame.Click("FriendFightPanel/CollectButton"));
        TabController collection = TestGame.WaitFor("CollectionPanel").GetComponent<TabController>();
        Assert.Equal("10002", TestGame.LastSent("connector.friendHandler.friendCollection")["FRIENDID"].ToString());
        Assert.True(CollectionDataManager.GetInstance().IsFriend);
        Assert.False(collection.m_MonsterCollect.GetComponent<BoxCollider>().enabled);

        // Back through the lobby to the room, then the treasures.
        TestGame.Click("CollectionPanel/ReturnButton");
        TestGame.WaitFor("LobbyPanel");
        TestGame.Click("LobbyPanel/mBtnFriend");
        TestGame.WaitFor("FriendPanel");
        OpenRoom();
        TestGame.Await("connector.friendHandler.friendTreasure", () => TestGame.Click("FriendFightPanel/TreasureButton"));
        TestGame.WaitFor("TreasurePanel");
        Assert.Equal("10002", TestGame.LastSent("connector.friendHandler.friendTreasure")["FRIENDID"].ToString());
        Assert.Equal("传国玉玺碎片一", TestGame.WaitFor("SingleTrea1/Fragment1").GetComponent<UILabel>().text);
        // The friend's fragment is not new, the player's own is.
        Assert.Null(TestGame.Find("SingleTrea1/New1"));
        TestGame.Click("TreasurePanel/ReturnButton");
        TestGame.WaitFor("FriendFightPanel");
    }
}
