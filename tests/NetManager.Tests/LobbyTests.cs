using LuaFramework;
using NetManager;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest
{
    [Theory] // JOBS.md #10: each Lobby button opens its scene or panel, after the server's reply where it asks one
    [InlineData("mBtnPVPBattle", "Camera/InstancePVPPanel")]
    [InlineData("mBtnCopiesBattle", "Camera/InstancePanel")]
    [InlineData("m_Activity", "Camera/ActivityPanel")]
    [InlineData("mBtnTeam", "Camera/TeamPanel")]
    [InlineData("mBtnUpgrade", "Camera/UpgradePanel")]
    [InlineData("mBtnFriend", "Camera/FriendPanel")]
    [InlineData("mBtnCollection", "Camera/CollectionPanel")]
    [InlineData("mBtnTreasure", "Camera/TreasurePanel")]
    [InlineData("mBtnTask", "Camera/TaskPanel")]
    [InlineData("mBtnMail", "Camera/MailPanel")]
    [InlineData("mailBoxAnim", "Camera/MailPanel")]
    [InlineData("mBtnLottery", "Camera/LotteryPanel")]
    [InlineData("mBtnRoulette", "Camera/RoulettePanel")]
    [InlineData("m_CardShop", "Camera/CardShopPanel")]
    [InlineData("FundButton", "Camera/ActivitySetPanel")]
    [InlineData("ActivitySetButton", "Camera/ActivitySetPanel")]
    [InlineData("OptionButton", "LobbyPanel/OptionPanel")]
    [InlineData("playerImage", "LobbyPanel/ProfilePanel")]
    public void LobbyButtonOpensItsSceneOrPanel(string button, string opens)
    {
        TestGame.Login();
        TestGame.Click("LobbyPanel/" + button);
        TestGame.WaitFor(opens);
    }

    [Fact] // JOBS.md #10: the battle button plays its click animation, taking no other tap till it ends
    public void BattleButtonTakesNoOtherTapTillItsAnimationEnds()
    {
        TestGame.Login();
        LobbyController lobby = TestGame.Find("LobbyPanel").GetComponent<LobbyController>();
        Assert.True(UICamera.Click(lobby.mBtnPVPBattle));
        Assert.Equal("click1", lobby.mBtnBattleAnim.AnimationName);
        Assert.False(UICamera.Click(TestGame.Find("LobbyPanel/mBtnLottery")));
        TestGame.RunUntil(() => TestGame.Find("Camera/InstancePVPPanel") != null);
        Assert.Null(TestGame.Find("Camera/LobbyPanel"));
    }

    [Fact] // JOBS.md #11: the lobby draws its badges from the fresh data versions a screen's return brings
    public void LobbyRedrawsItsBadges()
    {
        TestGame.Login();
        Assert.True(TestGame.Find("LobbyPanel").GetComponent<LobbyController>().mailTip.activeSelf);
        TestGame.Click("LobbyPanel/mBtnTreasure");
        TestGame.WaitFor("TreasurePanel");
        using (TestGame.Answer("connector.playerHandler.getDataVersion", "{\"rouletteVersion\":0,\"mailVersion\":0}"))
        {
            TestGame.Click("TreasurePanel/ReturnButton");
            LobbyController lobby = TestGame.WaitFor("LobbyPanel").GetComponent<LobbyController>();
            Assert.False(lobby.mailTip.activeSelf);
            Assert.Equal("stand1", lobby.mailBoxAnim.AnimationName);
            Assert.False(lobby.m_BtnRouletteIconNew.activeSelf);
        }
    }

    [Fact] // JOBS.md #9: a player of the second class gets the Lobby with that class's badge and exp bar
    public void LobbyShowsAPlayerOfTheSecondClass()
    {
        System.Text.Json.Nodes.JsonNode entry = System.Text.Json.Nodes.JsonNode.Parse(TestGame.Server.Replies["connector.entryHandler.entry"])["data"];
        entry["Type"] = 2;
        entry["CurExp"] = 250;
        using (TestGame.Answer("connector.entryHandler.entry", entry.ToJsonString()))
        {
            TestGame.Login();
        }
        Assert.Equal("Lobby_class2", TestGame.Find("LobbyPanel/m_fightType").GetComponent<UISprite>().spriteName);
        // Level 5 of the second class takes 1000 exp.
        Assert.Equal(0.25f, TestGame.Find("LobbyPanel/playerExpBar").GetComponent<UIProgressBar>().value);
    }

    [Fact] // JOBS.md #13: the player's head opens the profile: a name from the name box (none with a shielded word) shows once the server takes it (not when it refuses), a head is kept and shown, a country is sent; the Option panel redeems a CDK
    public void ProfileRenamesSetsHeadAndCountryAndOptionRedeemsACdk()
    {
        TestGame.Login();
        string name = TestGame.Text("LobbyPanel/playerName");
        TestGame.Click("LobbyPanel/playerImage");
        int sent = TestGame.Server.Requests.Count;
        TestGame.Click("ProfilePanel/RenameButton");
        Host.Screen.Type(TestGame.Find("InputFieldPlayer(Clone)/inputText"), "我是管理员");
        TestGame.Click("InputFieldPlayer(Clone)/ConfirmButton");
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal(Localization.Get("warn_name_shieldingwords"), TestGame.MessageBox());
        Assert.Equal(sent, TestGame.Server.Requests.Count);
        TestGame.Click("MessageBoxPanel");

        TestGame.Click("ProfilePanel/RenameButton");
        Host.Screen.Type(TestGame.Find("InputFieldPlayer(Clone)/inputText"), "诸葛云长");
        TestGame.Await("connector.playerHandler.resetNick", () => TestGame.Click("InputFieldPlayer(Clone)/ConfirmButton"), "null", 1);
        Assert.Equal(ManagerHelper.GetDBDataManager().GetErrorCodeData(1).Message, TestGame.MessageBox());
        Assert.Equal(name, TestGame.Text("LobbyPanel/playerName"));
        Assert.Equal(name, TestGame.Player.Nick);
        TestGame.WaitFor("MessageBoxPanel");
        TestGame.Click("MessageBoxPanel");

        TestGame.Click("ProfilePanel/RenameButton");
        Host.Screen.Type(TestGame.Find("InputFieldPlayer(Clone)/inputText"), "关云长");
        TestGame.Await("connector.playerHandler.resetNick", () => TestGame.Click("InputFieldPlayer(Clone)/ConfirmButton"));
        Assert.Equal("关云长", TestGame.LastSent("connector.playerHandler.resetNick")["NICK"].ToString());
        Assert.Equal("关云长", TestGame.Text("LobbyPanel/playerName"));
        Assert.Equal("关云长", TestGame.Player.Nick);

        TestGame.Await("connector.playerHandler.resetHead", () => TestGame.Click("ProfilePanel/Heads/2"));
        Assert.Equal(2, TestGame.Player.HeadId);
        Assert.Equal("Headplayer_2", TestGame.Find("LobbyPanel/playerImage").GetComponent<UITexture>().mainTexture.name);
        TestGame.Await("connector.playerHandler.resetCountry", () => TestGame.Click("ProfilePanel/Countries/3"));
        Assert.Equal("3", TestGame.LastSent("connector.playerHandler.resetCountry")["COUNTRY"].ToString());
        TestGame.Click("ProfilePanel/CloseButton");
        Assert.Null(TestGame.Find("LobbyPanel/ProfilePanel"));

        TestGame.Click("LobbyPanel/OptionButton");
        TestGame.Click("OptionPanel/CDKButton");
        Host.Screen.Type(TestGame.Find("InputField(Clone)/inputText"), "ABCD1234");
        TestGame.Click("InputField(Clone)/ConfirmButton");
        TestGame.RunUntil(() => TestGame.MessageBox() == "兑换成功");
        Assert.Equal("ABCD1234", TestGame.LastSent("connector.activityHandler.getCDKReward")["CDK"].ToString());
    }

    [Fact] // JOBS.md #84: the name box's random button makes a name of a family and a given name; Cancel closes the name and CDK boxes and sends nothing
    public void NameBoxMakesARandomNameAndCancelSendsNothing()
    {
        TestGame.Login();
        int before = TestGame.Server.Requests.Count;
        TestGame.Click("LobbyPanel/playerImage");
        TestGame.Click("ProfilePanel/RenameButton");
        TestGame.Click("InputFieldPlayer(Clone)/RandomButton");

        string name = TestGame.Find("InputFieldPlayer(Clone)/inputText").GetComponent<UIInput>().value;
        string family = System.Array.Find(new[] { "赵", "钱", "孙", "李", "诸葛", "司马" }, f => name.StartsWith(f));
        Assert.NotNull(family);
        Assert.Contains(name.Substring(family.Length), new[] { "子龙", "孟德", "云长", "翼德", "仲谋", "伯约" });

        TestGame.Click("InputFieldPlayer(Clone)/CancelButton");
        Assert.Null(TestGame.Find("InputFieldPlayer(Clone)"));
        TestGame.Click("LobbyPanel/OptionButton");
        TestGame.Click("OptionPanel/CDKButton");
        TestGame.Click("InputField(Clone)/CancelButton");
        Assert.Null(TestGame.Find("InputField(Clone)"));
        Engine.Wait(1f);
        Assert.Empty(TestGame.RoutesSince(before));
    }

    [Fact] // JOBS.md #12: below its cap the stamina the fights spend gains a point each fifteen minutes of server time, and so does the arena's; at the cap a spent point takes a full interval
    public void StaminaGainsAPointEachFifteenMinutes()
    {
        TestGame.Login();
        PlayerInfo player = TestGame.Player;
        // Half a second past a tick of the server clock, frames of a second each cross one tick.
        int next = LuaHelper.GetPowerNextTime();
        TestGame.RunUntil(() => LuaHelper.GetPowerNextTime() != next);
        Engine.Wait(0.5f);
        next = LuaHelper.GetPowerNextTime();

        Engine.Wait(next - 1.5f, 1f);
        Assert.StartsWith("40/60 00:00:0", TestGame.Text("LobbyPanel/PowerLabel"));
        Assert.Equal(5, player.SpPower);
        Engine.Wait(0.5f, 1f);
        Engine.Wait(1f, 1f);
        Assert.StartsWith("41/60 00:1", TestGame.Text("LobbyPanel/PowerLabel"));
        Assert.Equal(6, player.SpPower);

        player.CurPower = player.MaxPower;
        Engine.Wait(299.5f, 1f);
        player.CurPower = player.MaxPower - 1;
        Engine.Wait(898.5f, 1f);
        Assert.Equal(player.MaxPower - 1, player.CurPower);
        Engine.Wait(0.5f, 1f);
        Assert.Equal(player.MaxPower, player.CurPower);
    }
}
