using UnityEngine;

/// <summary>
/// Cubic Bezier from m_startPoint to m_endPoint through two control points that each subclass
/// places in SetCubicCurve.
/// </summary>
public abstract class Curve2D
{
    protected Vector3 m_startPoint;
    protected Vector3 m_middlePoint1;
    protected Vector3 m_middlePoint2;
    protected Vector3 m_endPoint;

    public abstract void SetCubicCurve(Vector3 startPoint, Vector3 endPoint);

    /// <summary>
    /// The point at scale 0..1 along the curve; scale is clamped.
    /// </summary>
    public virtual Vector3 GetPos(float scale)
    {
        scale = Mathf.Clamp01(scale);
        float rest = 1.0f - scale;
        return m_startPoint * rest * rest * rest
            + m_middlePoint1 * 3.0f * scale * rest * rest
            + m_middlePoint2 * 3.0f * scale * scale * rest
            + m_endPoint * scale * scale * scale;
    }
}
