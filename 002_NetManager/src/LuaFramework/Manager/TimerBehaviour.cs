/*
 * Wraps a Lua function as a timer callback. Create stores the function, TimerUpdate calls it each
 * time the timer fires, and TimerDestory disposes it.
 */
using LuaInterface;

namespace LuaFramework.Manager
{
    /// <summary>
    /// A timer that calls a Lua function each time it fires.
    /// </summary>
    public class TimerBehaviour : ITimerBehaviour
    {
        private LuaFunction m_Func;

        public static ITimerBehaviour Create(LuaFunction func)
        {
            TimerBehaviour timer = new TimerBehaviour();
            timer.m_Func = func;
            return timer;
        }

        public void TimerUpdate()
        {
            if (m_Func != null)
            {
                m_Func.Call();
            }
        }

        public void TimerDestory()
        {
            if (m_Func != null)
            {
                m_Func.Dispose();
                // Cleared so that later updates and a second destroy skip the disposed function.
                m_Func = null;
            }
        }
    }
}
