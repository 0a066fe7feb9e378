/// <summary>
/// Second-order (double) exponential smoothing of a stream of values: alpha weighs the newest
/// value, and the first value seeds both stages.
/// </summary>
public class SmoothCaculate
{
    private float m_Alpha;
    private float m_First;
    private float m_Second;
    private bool m_HasData = false;

    public SmoothCaculate(float alpha)
    {
        m_Alpha = alpha;
    }

    public void SetNewData(float value)
    {
        if (!m_HasData)
        {
            m_First = value;
            m_Second = value;
            m_HasData = true;
            return;
        }
        m_First = m_Alpha * value + (1 - m_Alpha) * m_First;
        m_Second = m_Alpha * m_First + (1 - m_Alpha) * m_Second;
    }

    /// <summary>
    /// Brown's estimate 2*S1 - S2, which follows a steady trend without the lag of S1 alone.
    /// </summary>
    public float GetSecondExponentialValue()
    {
        return 2 * m_First - m_Second;
    }
}
