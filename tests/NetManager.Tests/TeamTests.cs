using System.Globalization;
using LuaFramework;
using Xunit;

/// <summary>The player's teams and the stats of their soldiers.</summary>
public class TeamTests : GameTest
{
    // Seed: soldier 1 (刀盾兵 500101, level 5, wearing weapon 1 at level 1) and soldier 2 (弓箭手
    // 500201) in team A, soldiers 3 (骑兵 501101) and 4 (刀盾兵) in none. All are of family 1: two of them in
    // a team give Atk +10 %. Weapon 1001 gives Atk +10 % and +2 % a level.

    [Fact] // JOBS.md #20: the Team scene shows the teams; a chosen soldier put in a slot and saved becomes the teams, the marks and their bonuses; a refused save shows why and keeps the saved teams
    public void ASavedFormationSetsTheTeamsAndTheirBonuses()
    {
        // With the recharge offer on, the Team screen (its root a LobbyController) shows no lobby.
        TestGame.Login();
        PlayerDataManager players = PlayerDataManager.GetInstance();
        TestGame.Click("LobbyPanel/mBtnTeam");
        TestGame.WaitFor("TeamPanel");
        Assert.Null(TestGame.Find("mBtnCopiesBattle"));
        Assert.Equal("弓箭手", TestGame.Text("TeamA/Slot2"));
        // No soldier chosen yet: a slot and the equipment do nothing.
        TestGame.Click("TeamA/Slot1");
        TestGame.Click("TeamPanel/EquipButton");
        UnityEngine.Engine.RunFrame();
        Assert.Equal("刀盾兵", TestGame.Text("TeamA/Slot1"));
        Assert.Null(TestGame.Find("EquipmentListPanel"));

        // 骑兵 chosen (its info closed) takes 弓箭手's slot.
        TestGame.Click("RosterGrid/501101");
        TestGame.WaitFor("TeamSoldierInfoPanel");
        TestGame.Click("TeamSoldierInfoPanel/CloseButton");
        TestGame.Click("TeamA/Slot2");
        TestGame.Click("TeamPanel/MainButton");
        using (TestGame.Answer("connector.soldierHandler.saveFormation", "null", 10))
        {
            TestGame.Click("TeamPanel/SaveButton");
            TestGame.RunUntil(() => TestGame.MessageBox() != null);
        }
        Assert.Equal("请求参数错误", TestGame.MessageBox());
        Assert.Equal("弓箭手", TestGame.Text("TeamA/Slot2"));
        Assert.Equal("A", TestGame.Text("TeamPanel/MainButton"));
        TestGame.Click("MessageBoxPanel");
        TestGame.Click("TeamA/Slot2");
        TestGame.Click("TeamPanel/MainButton");
        TestGame.Click("TeamPanel/SaveButton");
        TestGame.RunUntil(() => TestGame.Player.ATeamList[1] == 3);

        Assert.Equal("{\"GUID\":\"10001\",\"MAINTEAM\":2,\"TEAMA\":[1,3,-1,-1,-1],\"TEAMB\":[-1,-1,-1,-1,-1]}",
            TestGame.LastSent("connector.soldierHandler.saveFormation").ToJsonString());
        Assert.Equal("骑兵", TestGame.Text("TeamA/Slot2"));
        Assert.Equal(new[] { -1, -1, -1, -1, -1 }, TestGame.Player.BTeamList);
        Assert.Equal(TeamMark.ATeam, players.FindSoldier(3).mark);
        Assert.Equal(1, players.FindSoldier(3).teamPos);
        Assert.Equal(0, players.FindSoldier(2).mark);
        Assert.Equal(0.1f, players.FindSoldier(3).AddAtk);
        Assert.Equal(0f, players.FindSoldier(2).AddAtk);
        Assert.NotNull(TestGame.Find("RosterGrid/501101/useTag"));

        // The next visit shows the saved main team and has no soldier chosen.
        TestGame.Click("TeamPanel/ReturnButton");
        TestGame.WaitFor("LobbyPanel");
        TestGame.Click("LobbyPanel/mBtnTeam");
        TestGame.WaitFor("TeamPanel");
        TestGame.Click("TeamA/Slot1");
        Assert.Equal("刀盾兵", TestGame.Text("TeamA/Slot1"));
        Assert.Equal("B", TestGame.Text("TeamPanel/MainButton"));
    }

    [Fact] // JOBS.md #22, #23: the loaded roster makes the teams; a soldier's stats come from its row, level and evolve, its equipment and team add to them
    public void ASoldiersStatsAddItsEquipmentAndTeamBonuses()
    {
        TestGame.Login();
        PlayerSoldier soldier = PlayerDataManager.GetInstance().FindSoldier(1);
        Assert.Equal(new[] { 1, 2, -1, -1, -1 }, TestGame.Player.ATeamList);
        Assert.Equal(0.1f, PlayerDataManager.GetInstance().FindSoldier(2).AddAtk);
        // The third family member is not in a team, so it neither counts nor gains.
        Assert.Equal(0f, PlayerDataManager.GetInstance().FindSoldier(3).AddAtk);

        // Atk 30 and HP 220 at level 5: four levels add 40 %.
        Assert.Equal(42, soldier.Atk);
        Assert.Equal(308, soldier.HP);
        Assert.Equal(0.22f, soldier.AddAtk, 5);
        Assert.Equal(51, soldier.SoldierAtk);
        Assert.Equal(308, soldier.SoldierHP);
        Assert.Equal("坚守", soldier.sk1Info.skillBase.Name);
        Assert.True(soldier.sk1Info.isOpen);
        Assert.Null(soldier.sk2Info);
    }

    [Fact] // JOBS.md #22: the team bonus reads the table's decimals on a device whose culture writes a decimal comma
    public void ATeamBonusReadsTheTablesDecimalsOnAnyCulture()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
        try
        {
            TestGame.Login();
            Assert.Equal(0.1f, PlayerDataManager.GetInstance().FindSoldier(2).AddAtk);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = null;
        }
    }
}
