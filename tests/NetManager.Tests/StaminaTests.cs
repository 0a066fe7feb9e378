using LuaFramework;
using UnityEngine;
using Xunit;

public class StaminaTests : GameTest
{
    static PlayerInfo LogIn(int spPower, int maxSp, int needTimeAgo)
    {
        PlayerInfo player = TestManagers.Start(new NetLoginData { Level = 5, SpPower = spPower, MaxSp = maxSp, NeedTime = 10000 - needTimeAgo });
        // As LoginController does once the entry reply has set the server time.
        PlayerDataManager.GetInstance().SetServerLongTime(10000);
        PublicTimer.ResetServerTime(PlayerDataManager.GetInstance().GetServerCurrentTime());
        ArenaPowRecover.GetPowRecover().StartPowRecoverTimer();
        return player;
    }

    [Fact] // JOBS.md #12
    public void ArenaStaminaGainsAPointEachFifteenMinutesOfServerTime()
    {
        PlayerInfo player = LogIn(3, 5, 800);
        Assert.Equal(100, LuaHelper.GetSpPowerNextTime());

        Engine.Wait(99.5f, 0.5f);
        Assert.Equal(3, player.SpPower);
        Engine.Wait(1f, 0.5f);
        Assert.Equal(4, player.SpPower);
        Assert.Equal(900, LuaHelper.GetSpPowerNextTime());
        Assert.Equal(0, player.CurPower);
    }

    [Fact]
    public void FullArenaStaminaWaitsAFullIntervalAfterItIsSpent()
    {
        PlayerInfo player = LogIn(5, 5, 800);
        Engine.Wait(300f, 1f);
        Assert.Equal(5, player.SpPower);

        player.SpPower = 4;
        Engine.Wait(899f, 1f);
        Assert.Equal(4, player.SpPower);
        Engine.Wait(1f, 1f);
        Assert.Equal(5, player.SpPower);
    }
}
