/*
 * Line through two points with both y values shifted by -0.1. For example, (0,0) to (10,5) gives k
 * 0.5 and GetYValue(4) = 1.9.
 */
using UnityEngine;


public class Line2D
{
    private float x1 = 0;
    private float y1 = 0;
    private float k = 0;
    private float offset = -0.1f;

    public Line2D()
    {

    }

    public void SetLine(Vector3 startPos, Vector3 endPos)
    {
        k = ((endPos.y + offset) - (startPos.y + offset)) / (endPos.x - startPos.x);
        x1 = startPos.x;
        y1 = startPos.y + offset;
     }

    public float GetYValue(float x)
    {
        return (x - x1) * k + y1;
    }
}
