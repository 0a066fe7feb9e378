using Xunit;

public class ItemTests : GameTest
{
    [Fact] // JOBS.md #81: loading fills the items and the prop skills; the sale, which no panel holds, is a call offered to Lua and stores the gold gained
    public void LoadingFillsItemsAndPropSkillsAndASaleFromLuaStoresTheGold()
    {
        TestGame.Login();

        Assert.Equal(new[] { 2001, 2002 }, ManagerHelper.GetGameDataManager().GetItemList().ConvertAll(i => i.ItemId));
        Assert.Equal(5, ManagerHelper.GetGameDataManager().GetItemDataByKeyId(2001).Num);
        Assert.Equal(3, TestGame.Player.PropSk1);

        TestGame.Await("connector.itemHandler.sellItem", () => TestGame.Lua("ItemDataReq.SendRequestSellItem(2002, 1)"));
        Assert.Equal("2002", TestGame.LastSent("connector.itemHandler.sellItem")["ITEMID"].ToString());
        Assert.Equal(200, PlayerDataManager.GetInstance().sellGetGold.Value);
    }
}
