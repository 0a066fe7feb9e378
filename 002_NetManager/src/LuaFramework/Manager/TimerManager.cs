using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework.Manager
{
    /// <summary>
    /// Runs the timers added to it each frame. A removed or finished timer is destroyed (its Lua
    /// function released) on the next frame.
    /// </summary>
    public class TimerManager : View
    {
        private List<TimerInfo> m_Timers = new List<TimerInfo>();

        public void AddTimerEvent(TimerInfo info)
        {
            if (!m_Timers.Contains(info))
            {
                m_Timers.Add(info);
            }
        }

        public void RemoveTimerEvent(TimerInfo info)
        {
            if (info != null)
            {
                info.delete = true;
            }
        }

        void Update()
        {
            foreach (TimerInfo timer in m_Timers.ToArray())
            {
                if (timer.delete)
                {
                    timer.TimerDestory();
                    m_Timers.Remove(timer);
                }
                else if (!timer.stop)
                {
                    timer.TimerUpdate(Time.deltaTime);
                }
            }
        }
    }
}
