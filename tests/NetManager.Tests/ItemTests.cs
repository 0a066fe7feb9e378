/*
 * Opens the evolve screen, checks that loading filled the item list and the prop skill count, then
 * sells one material from the materials panel twice: once accepted, once refused.
 */
using Xunit;

public class ItemTests : GameTest
{
    [Fact] // JOBS.md #81, #18: loading fills the items and the prop skills; the evolve screen's materials button lists them, a sale takes one off and adds the gold gained, a refusal shows its box
    public void LoadingFillsItemsAndPropSkillsAndTheMaterialsScreenSellsOne()
    {
        SoldierTests.OpenEvolve();

        // The list order 2001, 2002 is the order of the rows MaterialData#1 and #2 below.
        Assert.Equal(new[] { 2001, 2002 }, ManagerHelper.GetGameDataManager().GetItemList().ConvertAll(i => i.ItemId));
        Assert.Equal(3, TestGame.Player.PropSk1);

        TestGame.Click("SoldierEvolvePanel/m_viewMyStuffButton");
        TestGame.WaitFor("AdvancedMaterialPanel");
        Assert.Equal("进阶石", TestGame.Text("Grid/MaterialData#1/Name"));
        Assert.Equal("5", TestGame.Text("Grid/MaterialData#1/Num"));
        Assert.Equal("精炼石", TestGame.Text("Grid/MaterialData#2/Name"));
        Assert.Equal("3", TestGame.Text("Grid/MaterialData#2/Num"));

        TestGame.Await("connector.itemHandler.sellItem", () => TestGame.Click("Grid/MaterialData#2/SellButton"));
        // Each click sends a single unit (NUM 1) of item 2002; the remaining count drops from 3 to
        // 2 and the gold label reads 5200.
        Assert.Equal("{\"GUID\":\"10001\",\"ITEMID\":2002,\"NUM\":1}", TestGame.LastSent("connector.itemHandler.sellItem").ToJsonString());
        Assert.Equal("2", TestGame.Text("Grid/MaterialData#2/Num"));
        Assert.Equal("5200", TestGame.Text("AdvancedMaterialPanel/Gold"));

        // The same sale, answered with "0" and 7, is refused: the box shows 材料不足, while the count
        // stays 2 and the gold stays 5200.
        TestGame.Await("connector.itemHandler.sellItem", () => TestGame.Click("Grid/MaterialData#2/SellButton"), "0", 7);
        TestGame.RunUntil(() => TestGame.MessageBox() != null);
        Assert.Equal("材料不足", TestGame.MessageBox());
        TestGame.Click("MessageBoxPanel");
        Assert.Equal("2", TestGame.Text("Grid/MaterialData#2/Num"));
        Assert.Equal(5200, TestGame.Player.Gold);

        TestGame.Click("AdvancedMaterialPanel/ReturnButton");
        TestGame.WaitFor("SoldierEvolvePanel/m_viewMyStuffButton");
    }
}
