/*
 * Wraps a delegate as an action with no duration.
 */
using System;

namespace Fight
{
    /// <summary>Calls its function once, at once.</summary>
    public class CallFunc : FiniteTimeAction
    {
        private Action m_func;

        public static CallFunc Create(Action func)
        {
            CallFunc callFunc = new CallFunc();
            callFunc.m_func = func;
            return callFunc;
        }

        /// <summary>
        /// m_duration stays 0, so the first Step passes progress 1 and reports the action finished;
        /// the function runs once, and a null one is skipped.
        /// </summary>
        protected override void Update(float progress)
        {
            if (m_func != null)
            {
                m_func();
            }
        }
    }
}
