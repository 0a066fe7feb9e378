using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    [Fact] // JOBS.md #81: loading fills the items and the prop skills; a sale stores the gold gained
    public void LoadingFillsItemsAndPropSkillsAndASaleStoresTheGold()
    {
        TestGame.Login();

        Assert.Equal(new[] { 2001, 2002 }, ManagerHelper.GetGameDataManager().GetItemList().ConvertAll(i => i.ItemId));
        Assert.Equal(5, ManagerHelper.GetGameDataManager().GetItemDataByKeyId(2001).Num);
        Assert.Equal(3, TestGame.Player.PropSk1);

        // The sale has no C# caller; Lua sends it.
        TestGame.Await("connector.itemHandler.sellItem", () => NetManager.ItemDataReq.SendRequestSellItem(2002, 1));
        Assert.Equal("2002", TestGame.LastSent("connector.itemHandler.sellItem")["ITEMID"].ToString());
        Assert.Equal(200, PlayerDataManager.GetInstance().sellGetGold.Value);
    }
}
