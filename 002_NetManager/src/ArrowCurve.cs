/*
 * Cubic Bezier curve between two points. SetCubicCurve must run first to store the endpoints and
 * place the two control points from quarter spans; GetPos then samples the curve.
 */
using UnityEngine;

public class ArrowCurve : Curve2D
{

    public override void SetCubicCurve(Vector3 startPoint,Vector3 endPoint)
    {
        m_startPoint = startPoint;
        m_endPoint = endPoint;

        // Quarter spans, taken as absolute values so the control points always shift toward +x/+y.
        // Start (0,0), end (400,200) gives distanceX 100, distanceY 50, middle1 (100,50), middle2
        // (500,100).
        float distanceX = Mathf.Abs(startPoint.x - endPoint.x);
        distanceX /= 4.0f;
        float distanceY = Mathf.Abs(startPoint.y - endPoint.y);
        distanceY /= 4.0f;

        m_middlePoint1 = new Vector3(startPoint.x + distanceX * 1, startPoint.y + distanceY * 1, 0);
        m_middlePoint2 = new Vector3(endPoint.x + distanceY * 2, startPoint.y + distanceY * 2, 0);
    }

    public override Vector3 GetPos(float scale)
    {
        // Clamping keeps t in 0..1, so GetPos(0) is the start and GetPos(1) is the end. At t 0.5
        // the weights are 0.125, 0.375, 0.375 and 0.125, and the example points give (275, 81.25).
        scale = Mathf.Clamp01(scale);
        Vector3 bezier = m_startPoint * (1.0f - scale) * (1.0f - scale) * (1.0f - scale)
            + m_middlePoint1 * 3.0f * scale * (1.0f - scale) * (1.0f - scale)
            + m_middlePoint2 * 3.0f * scale * scale * (1.0f - scale)
            + m_endPoint * scale * scale * scale;
        return bezier;
    }

}
