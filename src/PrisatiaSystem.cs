/*
 * Static 2D geometry helpers: angles in radians via Atan2, unit direction vectors from an angle,
 * arrow visibility and scale from a distance, and segment intersection.
 */
using UnityEngine;

public static class PrisatiaSystem
{
    public static float CalculateAngle(Vector2 point_1, Vector2 point_2)
    {
        Vector2 dif = point_2 - point_1;
        // Atan2 returns radians in the range -pi to pi; a difference of (0,1) gives pi/2.
        return Mathf.Atan2(dif.y, dif.x);
    }

    public static float CalculateAngle(Vector2 point_2)
    {
        return CalculateAngle(Vector2.zero, point_2);
    }

    public static bool CanShowArrow(Vector2 point_1, Vector2 point_2)
    {
        // The arrow shows only when the points are more than 50 units apart.
        return Vector2.Distance(point_1, point_2) > 50 ? true : false;
    }

    public static float CalculateArrowScale(Vector2 point_1, Vector2 point_2)
    {
        // Scale grows by 0.01 per unit of distance away from 50 and is capped at 3: distance 150
        // gives 2, and 250 or more gives 3.
        float f = Mathf.Abs(Vector2.Distance(point_1, point_2) - 50) * 0.01f + 1;
        return f > 3 ? 3 : f;
    }

    public static Vector2 CalculateForce(float angel)
    {
        return new Vector2(Mathf.Cos(angel), Mathf.Sin(angel));
    }

    /// <summary>
    /// Crossing of segment a1-a2 with segment b1-b2: 1 with the point when they cross, 0 when they
    /// do not, and 0 for parallel segments.
    /// </summary>
    public static int CalculateLineCrossPoint(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2, out Vector2 point)
    {
        point = Vector2.zero;
        Vector2 da = a2 - a1;
        Vector2 db = b2 - b1;
        float denom = da.x * db.y - da.y * db.x;
        // A near-zero cross product covers collinear segments as well as parallel ones, so
        // overlapping collinear segments also return 0.
        if (Mathf.Abs(denom) < 1e-6f)
        {
            return 0;
        }
        Vector2 d = b1 - a1;
        float t = (d.x * db.y - d.y * db.x) / denom;
        float u = (d.x * da.y - d.y * da.x) / denom;
        // t and u are fractions along each segment; both must lie in 0..1, ends included, so
        // touching endpoints count as a crossing.
        if (t < 0 || t > 1 || u < 0 || u > 1)
        {
            return 0;
        }
        point = a1 + da * t;
        return 1;
    }
}
