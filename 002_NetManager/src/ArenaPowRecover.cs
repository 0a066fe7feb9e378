using UnityEngine;

/// <summary>
/// The arena stamina: SpPower regenerates up to MaxSp by the same rule and clock as PowRecover's
/// CurPower. Made on first use and kept across scenes.
/// </summary>
public class ArenaPowRecover : PowRecover
{
    private static ArenaPowRecover m_ArenaInstance = null;

    public static ArenaPowRecover GetPowRecover()
    {
        if (m_ArenaInstance == null)
        {
            GameObject go = new GameObject("ArenaPowRecover");
            DontDestroyOnLoad(go);
            m_ArenaInstance = go.AddComponent<ArenaPowRecover>();
        }
        return m_ArenaInstance;
    }

    /// <summary>
    /// Takes the place of PowRecover.Awake, so PowRecover.Instance stays the stamina one.
    /// </summary>
    void Awake()
    {
        m_ArenaInstance = this;
    }

    protected override int GetPower(PlayerInfo playerInfo)
    {
        return playerInfo.SpPower;
    }

    protected override int GetMaxPower(PlayerInfo playerInfo)
    {
        return playerInfo.MaxSp;
    }

    protected override void AddPower(int count)
    {
        PlayerDataManager.GetInstance().AddPlayerSpPow(count);
    }
}
