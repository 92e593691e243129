/*
 * Straight line through two points. GetY returns the line's y at x, so points (0,0) and (2,4) give
 * 2 at x=1.
 */
using UnityEngine;

public class EquationOfLine
{
    private Vector2 _point1;
    private Vector2 _point2;

    public EquationOfLine(Vector2 point1, Vector2 point2)
    {
        _point1 = point1;
        _point2 = point2;
    }

    public float GetY(float x)
    {
        return (x - _point1.x) * (_point2.y - _point1.y) / (_point2.x - _point1.x) + _point1.y;
    }
}
