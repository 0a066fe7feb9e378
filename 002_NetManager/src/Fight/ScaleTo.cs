/*
 * Tweens a transform's local scale. Create fixes the duration and end scale, StartWithTarget
 * records the scale the target has at that moment, and each Update blends between the two by
 * progress.
 */
using UnityEngine;

namespace Fight
{
    /// <summary>Scales the target from its scale at start to (x, y, z) over the duration.</summary>
    public class ScaleTo : FiniteTimeAction
    {
        private Vector3 m_startScale;
        private Vector3 m_endScale;

        public static ScaleTo Create(float duration, float x, float y, float z)
        {
            ScaleTo scaleTo = new ScaleTo();
            scaleTo.m_duration = duration;
            scaleTo.m_endScale = new Vector3(x, y, z);
            return scaleTo;
        }

        public override void StartWithTarget(Transform target)
        {
            base.StartWithTarget(target);
            m_startScale = target.localScale;
        }

        protected override void Update(float progress)
        {
            // Vector3.Lerp clamps progress to 0..1, so from (1,1,1) to (3,3,3) a progress of 0.5
            // gives (2,2,2).
            m_target.localScale = Vector3.Lerp(m_startScale, m_endScale, progress);
        }
    }
}
