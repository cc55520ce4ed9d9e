/*
 * GetAim returns the angle in degrees from p1 to p2 using Atan2; for example, (0,0) to (0,1) gives
 * 90. GetDirection returns the unit vector pointing from start to goal.
 */
using UnityEngine;

public static class VectorCalculator
{
    public static float GetAim(Vector2 p1, Vector2 p2)
    {
        float x = p2.x - p1.x;
        float y = p2.y - p1.y;

        float rad = Mathf.Atan2(y, x);

        return rad * Mathf.Rad2Deg;
    }

    public static Vector3 GetDirection(Vector3 start, Vector3 goal)
    {
        var diff = goal - start;
        var length = diff.magnitude;
        // If start equals goal, the length is zero and every component becomes NaN.
        var norm = diff / length;

        return norm;
    }
}
