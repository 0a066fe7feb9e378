using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LuaNetworkTests : GameTest
{
    [Fact] // JOBS.md #94: Lua's requests reach the server with the fields each sender sets
    public void LuaRequestsReachTheServer()
    {
        TestGame.Login();
        int before = TestGame.Server.Requests.Count;

        TestGame.Lua(@"LuaNetworkHelper.SendRequest('connector.shopHandler.getMonthCardData')
            LuaNetworkHelper.SendRequest('connector.itemHandler.sellItem', '{""ITEMID"":2001,""NUM"":1}')
            LuaNetworkHelper.SendRequestSaveFormation(1, {500101, 500201}, {501101})
            LuaNetworkHelper.SendRequestUpdateLockState(2)");
        TestGame.RunUntil(() => TestGame.Server.Requests.Count == before + 4);

        List<GameServer.Server.Seen> seen = TestGame.Server.Requests.GetRange(before, 4);
        Assert.Equal("connector.shopHandler.getMonthCardData", seen[0].Route);
        Assert.Equal("{\"ITEMID\":2001,\"NUM\":1}", seen[1].Body.ToJsonString());
        Assert.Equal("connector.soldierHandler.saveFormation", seen[2].Route);
        Assert.Equal("[500101,500201]", seen[2].Body["TEAMA"].ToJsonString());
        Assert.Equal("connector.soldierHandler.lockSoldier", seen[3].Route);
    }
}
