/*
 * Counts time toward the player's next power point and grants power when each recovery interval
 * passes. StartPowRecoverTimer seeds the elapsed time from server time and hooks ServerTimer onto
 * the public timer. ServerTimer adds each tick's delay and converts whole intervals into power
 * through AddPower, but only while power is below the maximum. GetNextRecoverTime reads the same
 * elapsed value. Awake must run before other code reads Instance.
 */
using UnityEngine;

public class PowRecover : MonoBehaviour
{
    private float m_LifeTime;
    
    private bool m_IsRecover = false;

    /// <summary>
    /// Recovery interval of 900, in the same units as the timer delay and the server time
    /// difference.
    /// </summary>
    private float m_RecoverInterval = 15 * 60;

    private static PowRecover m_Instance = null;
    public static PowRecover Instance
    {
        get
        {
            return m_Instance;
        }
    }

    void Awake()
    {
        m_Instance = this;
    }

    void Update()
    {
    }

    public void StartPowRecoverTimer()
    {
        PlayerInfo playerInfo = ManagerHelper.GetGameDataManager().GetPlayerInfo();
        if (playerInfo != null)
        {
            int diffTime = (int)PlayerDataManager.GetInstance().GetServerCurrentTime() - playerInfo.NeedTime;
            // Keeps only the progress into the current interval. For example, 2000 elapsed since
            // NeedTime with a 900 interval carries 200 forward.
            m_LifeTime = diffTime % (int)m_RecoverInterval;
            if (GetPower(playerInfo) >= GetMaxPower(playerInfo))
            {
                m_LifeTime = 0;
            }
            PublicTimer.GetPublicTimer().serverTimer += ServerTimer;
        }
    }

    void ServerTimer(float delay)
    {
        PlayerInfo playerInfo = ManagerHelper.GetGameDataManager().GetPlayerInfo();
        if (playerInfo != null && GetPower(playerInfo) < GetMaxPower(playerInfo))
        {
            m_LifeTime += delay;
            if (m_LifeTime >= m_RecoverInterval)
            {
                // Grants every whole interval at once and keeps the remainder. For example, 1850
                // elapsed gives 2 points and leaves 50.
                int count = (int)(m_LifeTime / m_RecoverInterval);
                AddPower(count);
                m_LifeTime = m_LifeTime - count * m_RecoverInterval;
            }
        }
        else
        {
            // At full power, or with no player data, progress resets to zero so time does not bank
            // up.
            m_LifeTime = 0;
        }
    }

    protected virtual int GetPower(PlayerInfo playerInfo)
    {
        return playerInfo.CurPower;
    }

    protected virtual int GetMaxPower(PlayerInfo playerInfo)
    {
        return playerInfo.MaxPower;
    }

    protected virtual void AddPower(int count)
    {
        PlayerDataManager.GetInstance().AddPlayerPow(count);
    }

    /// <summary>
    /// 获取下一次回复体力的时间
    /// </summary>
    /// <returns></returns>
    public int GetNextRecoverTime()
    {
        if (m_LifeTime < m_RecoverInterval)
        {
            return (int)(m_RecoverInterval - m_LifeTime);
        }
        return 0;
    }
}
