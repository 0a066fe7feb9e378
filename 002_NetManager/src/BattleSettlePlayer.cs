/// <summary>
/// 结算玩家: the player after a settled battle.
/// </summary>
public class BattleSettlePlayer
{
    public int Type;
    public int Level;
    public int Exp;
    public int MaxPower;

    public BattleSettlePlayer()
    {
    }

    public BattleSettlePlayer(NetSettlePlayer data)
    {
        Type = data.Type;
        Level = data.Level;
        Exp = data.Exp;
        MaxPower = data.MaxPower;
    }
}
