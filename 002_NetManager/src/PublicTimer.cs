using UnityEngine;

/// <summary>
/// One-second tick on the server clock. serverTimer gets the whole seconds passed, so a long frame
/// is caught up in one call. The timer lives on its own object, made on first use and kept across
/// scenes; it runs on real time, so the fight's time scale does not slow it.
/// </summary>
public class PublicTimer : MonoBehaviour
{
    public delegate void ServerTimerDelegate(float delay);

    public ServerTimerDelegate serverTimer;

    private static PublicTimer m_Instance = null;

    private long m_ServerTime;
    private float m_RealTimeAtServerTime;
    private long m_LastTickTime;

    public static PublicTimer GetPublicTimer()
    {
        if (m_Instance == null)
        {
            GameObject go = new GameObject("PublicTimer");
            DontDestroyOnLoad(go);
            m_Instance = go.AddComponent<PublicTimer>();
        }
        return m_Instance;
    }

    /// <summary>
    /// Takes the server time (seconds) just received; ticks then fall on its whole seconds.
    /// </summary>
    public static void ResetServerTime(long serverTime)
    {
        PublicTimer timer = GetPublicTimer();
        timer.m_ServerTime = serverTime;
        timer.m_RealTimeAtServerTime = RealTime.time;
        timer.m_LastTickTime = serverTime;
    }

    void Awake()
    {
        m_RealTimeAtServerTime = RealTime.time;
    }

    void Update()
    {
        long now = m_ServerTime + (long)(RealTime.time - m_RealTimeAtServerTime);
        if (now > m_LastTickTime)
        {
            float delay = now - m_LastTickTime;
            m_LastTickTime = now;
            if (serverTimer != null)
            {
                serverTimer(delay);
            }
        }
    }
}
