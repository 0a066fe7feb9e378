/*
 * Drives one repeating callback built from a Lua function. Each TimerUpdate adds frame time and
 * fires the callback once more than interval seconds have built up. After loop firings it sets
 * delete, and a loop of -1 means no limit.
 */
using UnityEngine;
using LuaInterface;

namespace LuaFramework.Manager
{
    public class TimerInfo
    {
        public float interval;

        public int loop;

        public long tick;

        public bool stop;

        public bool delete;

        public ITimerBehaviour timer;

        public string className;

        private float lifeTime;

        public TimerInfo()
        {
            className = string.Empty;
            timer = null;
            delete = false;
            stop = false;
            tick = 0;
            interval = 1f;
            lifeTime = 0f;
            loop = -1;
        }

        

        public static TimerInfo Create(string className, float interval, LuaFunction luaFunc, int loop = -1)
        {
            TimerInfo info = new TimerInfo();

            if (info != null)
            {
                info.className = className;
                info.interval = interval;
                info.loop = loop;
                info.timer = TimerBehaviour.Create(luaFunc);
                return info;
            }

            return null;
        }

        /// <summary>
        /// Firing needs lifeTime strictly above interval: with interval 1 and dt 0.4, the sums run
        /// 0.4, 0.8, 1.2, so the third call fires. A call fires at most once, however large dt is.
        /// </summary>
        public void TimerUpdate( float dt)
        {
            lifeTime += dt;
            if (lifeTime > interval)
            {
                if (timer != null)
                {
                    timer.TimerUpdate();
                }
                ++tick;
                // A loop of 0 or 1 both flag deletion after the first firing.
                if(loop != -1 && tick >= loop)
                {
                    delete = true;
                }
                // Resetting to zero rather than subtracting interval drops the 0.2 left over in
                // the example above.
                lifeTime = 0f;
            }
        }

        public void TimerDestory()
        {
            if (timer != null)
            {
                timer.TimerDestory();
            }
        }

    }

}
