using LuaFramework;
using LuaFramework.Manager;
using Xunit;

/// <summary>The player's equipment, as the Lua equipment panel works it through LuaNetworkHelper.</summary>
public class EquipmentTests : GameTest
{
    // Seed: soldier 1 wears weapon 1 (青龙刀 1001, level 1: Atk +10 % and 2 % a level) and has the
    // family bonus Atk +10 %; armour 2 (铁甲 1002, level 1: HP +10 % and 2 % a level) is unworn; the
    // player holds three of material 2002. The upgrade reply gives level 2, gold 100 and takes one 2002.

    [Fact] // JOBS.md #21: equipment put on, upgraded, taken off and sold changes the wearer's bonuses, the gold and the materials
    public void EquipmentChangesTheWearersBonusesByItsLevel()
    {
        TestGame.Login();
        GameDataManager data = ManagerHelper.GetGameDataManager();
        PlayerSoldier soldier = PlayerDataManager.GetInstance().FindSoldier(1);

        LuaNetworkHelper.SendRequestPutOnEquipment(1, 2);
        TestGame.RunUntil(() => soldier.armor != null);
        Assert.Equal(1, data.GetEquipmentData(2).SoldierId);
        Assert.Equal(0.12f, soldier.AddHP, 5);

        LuaNetworkHelper.SendRequestUpgradeEquipment(1);
        TestGame.RunUntil(() => data.GetEquipmentData(1).Level == 2);
        Assert.Equal(0.24f, soldier.AddAtk, 5);
        Assert.Equal(100, data.GetPlayerInfo().Gold);
        Assert.Equal(2, data.GetItemDataByKeyId(2002).Num);

        LuaNetworkHelper.SendRequestPutOffEquipment(1, 2);
        TestGame.RunUntil(() => soldier.armor == null);
        Assert.Equal(-1, data.GetEquipmentData(2).SoldierId);
        Assert.Equal(0f, soldier.AddHP);

        LuaNetworkHelper.SendRequestSellEquipment(2);
        TestGame.RunUntil(() => data.GetEquipmentData(2) == null);
        Assert.Equal(200, data.GetPlayerInfo().Gold);
    }
}
