/// <summary>
/// 结算士兵: a team soldier after a settled battle.
/// </summary>
public class BattleSettleSoldier
{
    public int Id;
    public int Level;
    public int Exp;

    public BattleSettleSoldier()
    {
    }

    public BattleSettleSoldier(NetSettleSoldier data)
    {
        Id = data.Id;
        Level = data.Level;
        Exp = data.Exp;
    }
}
