namespace Fight
{
    /// <summary>Does nothing for its duration (used inside a Sequence).</summary>
    public class DelayTime : FiniteTimeAction
    {
        public static DelayTime Create(float duration)
        {
            DelayTime delay = new DelayTime();
            delay.m_duration = duration;
            return delay;
        }
    }
}
