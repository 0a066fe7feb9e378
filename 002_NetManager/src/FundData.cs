using System.Collections.Generic;

/// <summary>
/// 成长基金: flag is 1 once bought; playerFund lists the rewards taken.
/// </summary>
public class FundData
{
    public int flag;
    public List<PlayerFund> playerFund;
}
