using System.Collections.Generic;

/// <summary>The buffs given to a barrack's soldiers (ids from Lua, BattleUIController.AddSoldierBuff).</summary>
public class BuffSystem
{
    public List<int> m_BuffList = new List<int>();

    public void AddBuff(int buffId)
    {
        m_BuffList.Add(buffId);
    }
}
