using UnityEngine;

namespace Fight
{
    /// <summary>
    /// Runs its actions one after another. Time an action does not use in a frame goes on to the
    /// next one, so a DelayTime(1) followed by a CallFunc calls in the frame that passes 1 s.
    /// </summary>
    public class Sequence : FiniteTimeAction
    {
        private FiniteTimeAction[] m_actions;
        private int m_index;

        public static Sequence Create(params FiniteTimeAction[] actions)
        {
            Sequence sequence = new Sequence();
            sequence.m_actions = actions;
            return sequence;
        }

        public override void StartWithTarget(Transform target)
        {
            base.StartWithTarget(target);
            m_index = 0;
            if (m_actions.Length > 0)
            {
                m_actions[0].StartWithTarget(target);
            }
        }

        public override float Step(float dt)
        {
            while (m_index < m_actions.Length)
            {
                dt = m_actions[m_index].Step(dt);
                if (dt < 0.0f)
                {
                    return -1.0f;
                }
                m_index++;
                if (m_index < m_actions.Length)
                {
                    m_actions[m_index].StartWithTarget(m_target);
                }
            }
            return dt;
        }
    }
}
