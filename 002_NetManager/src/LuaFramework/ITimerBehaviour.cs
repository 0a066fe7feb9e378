using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// 计时器使用接口
    /// </summary>
    public interface ITimerBehaviour
    {
        /// <summary>
        /// 定时器的update
        /// </summary>
        void TimerUpdate();

        /// <summary>
        /// 定时器的销毁
        /// </summary>
        void TimerDestory();
    }
}
