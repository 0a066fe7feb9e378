using UnityEngine;

/// <summary>
/// A cubic Bezier from m_startPoint to m_endPoint through two control points that each subclass
/// places in SetCubicCurve.
/// </summary>
public abstract class Curve2D
{
    protected Vector3 m_startPoint;
    protected Vector3 m_middlePoint1;
    protected Vector3 m_middlePoint2;
    protected Vector3 m_endPoint;

    public abstract void SetCubicCurve(Vector3 startPoint, Vector3 endPoint);

    public abstract Vector3 GetPos(float scale);
}
