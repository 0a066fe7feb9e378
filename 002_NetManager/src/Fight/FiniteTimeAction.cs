using UnityEngine;

namespace Fight
{
    /// <summary>
    /// Base of the cocos-style actions (Sequence, DelayTime, CallFunc, ScaleTo) that an
    /// ActionManager runs on its own object, frame by frame.
    /// </summary>
    public abstract class FiniteTimeAction
    {
        protected Transform m_target;
        protected float m_duration;
        protected float m_elapsed;

        public virtual void StartWithTarget(Transform target)
        {
            m_target = target;
            m_elapsed = 0.0f;
        }

        /// <summary>
        /// Runs dt more seconds of the action. Returns the part of dt left over once the action
        /// has finished (0 or more), or -1 while it still runs.
        /// </summary>
        public virtual float Step(float dt)
        {
            m_elapsed += dt;
            Update(m_duration > 0.0f ? Mathf.Min(m_elapsed / m_duration, 1.0f) : 1.0f);
            return m_elapsed >= m_duration ? m_elapsed - m_duration : -1.0f;
        }

        /// <summary>progress goes from 0 to 1 over the duration.</summary>
        protected virtual void Update(float progress)
        {
        }
    }
}
