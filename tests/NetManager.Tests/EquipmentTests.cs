using LuaFramework;
using LuaFramework.Manager;
using Xunit;

/// <summary>The player's equipment, as the Team scene's equipment list works it.</summary>
public class EquipmentTests : GameTest
{
    // Seed: soldier 1 wears weapon 1 (青龙刀 1001, level 1: Atk +10 % and 2 % a level) and has the
    // family bonus Atk +10 %; armour 2 (铁甲 1002, level 1: HP +10 % and 2 % a level) is unworn; the
    // player holds three of material 2002. The upgrade reply gives level 2, gold 100 and takes one
    // 2002; the transfer reply levels 1 and 2; the sale reply gold 200.

    [Fact] // JOBS.md #21: equipment put on, upgraded, transferred, taken off and sold changes the wearer's bonuses, the gold and the materials
    public void EquipmentChangesTheWearersBonusesByItsLevel()
    {
        TestGame.Login();
        GameDataManager data = ManagerHelper.GetGameDataManager();
        PlayerSoldier soldier = PlayerDataManager.GetInstance().FindSoldier(1);
        TestGame.Click("LobbyPanel/mBtnTeam");
        TestGame.WaitFor("TeamPanel");
        TestGame.Click("RosterGrid/500101#1");
        TestGame.WaitFor("TeamSoldierInfoPanel");
        TestGame.Click("TeamSoldierInfoPanel/CloseButton");
        TestGame.Click("TeamPanel/EquipButton");
        TestGame.WaitFor("EquipmentListPanel");
        Assert.Equal("青龙刀 Lv1", TestGame.Text("EquipmentItem#1/Name"));
        Assert.Equal("", TestGame.Text("EquipmentItem#2/Wearer"));

        TestGame.Await("connector.equipmentHandler.putOn", () => TestGame.Click("EquipmentItem#2/WearButton"));
        Assert.Equal("刀盾兵", TestGame.Text("EquipmentItem#2/Wearer"));
        Assert.Equal(1, data.GetEquipmentData(2).SoldierId);
        Assert.Equal(0.12f, soldier.AddHP, 5);

        TestGame.Await("connector.equipmentHandler.upgrade", () => TestGame.Click("EquipmentItem#1/UpgradeButton"));
        Assert.Equal("青龙刀 Lv2", TestGame.Text("EquipmentItem#1/Name"));
        Assert.Equal(0.24f, soldier.AddAtk, 5);
        Assert.Equal(100, data.GetPlayerInfo().Gold);
        Assert.Equal(2, data.GetItemDataByKeyId(2002).Num);

        TestGame.Click("EquipmentItem#1/TransferButton");
        TestGame.Await("connector.equipmentHandler.transfer", () => TestGame.Click("EquipmentItem#2/TransferButton"));
        Assert.Equal("{\"GUID\":\"10001\",\"EQUIPMENTID\":1,\"EQUIPMENTTARGETID\":2}", TestGame.LastSent("connector.equipmentHandler.transfer").ToJsonString());
        Assert.Equal("铁甲 Lv2", TestGame.Text("EquipmentItem#2/Name"));
        Assert.Equal(0.22f, soldier.AddAtk, 5);

        TestGame.Await("connector.equipmentHandler.putOff", () => TestGame.Click("EquipmentItem#2/WearButton"));
        Assert.Equal(-1, data.GetEquipmentData(2).SoldierId);
        Assert.Equal(0f, soldier.AddHP);

        TestGame.Await("connector.equipmentHandler.sell", () => TestGame.Click("EquipmentItem#2/SellButton"));
        Assert.Null(data.GetEquipmentData(2));
        Assert.Null(TestGame.Find("EquipmentItem#2"));
        Assert.Equal(200, data.GetPlayerInfo().Gold);
    }
}
