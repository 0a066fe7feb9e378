/*
 * Cubic Bezier arc whose control points sit at 30% and 70% of the x span, 130 units above the
 * start and end heights. Start (0,0) and end (100,0) give controls (30,130) and (70,130), and a
 * peak of 97.5 at t 0.5.
 */
using UnityEngine;

public class GunFireCurve : Curve2D {
    public override void SetCubicCurve(Vector3 startPoint, Vector3 endPoint)
    {
        m_startPoint = startPoint;
        m_endPoint = endPoint;

        float distance = (endPoint.x - startPoint.x);
       

        m_middlePoint1 = new Vector3(startPoint.x + 0.3f * distance, startPoint.y + 130, 0);
        m_middlePoint2 = new Vector3(startPoint.x + 0.7f * distance, endPoint.y + 130 ,0 );
    }

    public override Vector3 GetPos(float scale)
    {
        scale = Mathf.Clamp01(scale);
        return m_startPoint * (1.0f - scale) * (1.0f - scale) * (1.0f - scale)
            + m_middlePoint1 * 3.0f * scale * (1.0f - scale) * (1.0f - scale)
            + m_middlePoint2 * 3.0f * scale * scale * (1.0f - scale)
            + m_endPoint * scale * scale * scale;
    }
}
