/*
 * Tests convex polygons against each other with the separating axis method, using each edge's
 * perpendicular as an axis. Intersect is a plain overlap test. CollidePush finds how far along a
 * velocity an overlapping polygon must move to leave the other. Collide is a swept test that
 * returns a contact normal and time within a limit. All three project both polygons with
 * CalculateInterval, shift A's interval by the offset, and pass the per-axis results to one of the
 * two FindMTD overloads. Axes are not normalized, so distances scale with axis length until
 * FindMTD divides them back; times do not, since both gap and speed scale alike.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyCollision
{
    private static MyCollision m_instance = null;
    /// <summary>
    /// Created on first access. The class holds no instance state, so one shared instance serves
    /// all callers.
    /// </summary>
    public static MyCollision instance
    {
        get
        {
            if(m_instance == null){
                m_instance = new MyCollision();
            }
            return m_instance;
        }
    }
    /// <summary>
    /// Threshold below which a speed, squared speed or penetration depth is treated as zero.
    /// </summary>
    public const float c_fIgnore = 0.0001f;

    public bool Intersect(Polygon2 polygonA, Polygon2 polygonB, Vector2 offset){
        for (int ia = 0; ia < polygonA.Edges.Length; ia++)
        {
            Vector2 axis = new Vector2(-polygonA.Edges[ia].y, polygonA.Edges[ia].x);
            // Any axis on which the intervals do not overlap proves the polygons are apart.
            if (!IntervalIntersect(axis, polygonA, polygonB, offset))
                return false;
        }
        for (int ib = 0; ib < polygonB.Edges.Length; ib++)
        {
            Vector2 axis = new Vector2(-polygonB.Edges[ib].y, polygonB.Edges[ib].x);
            if (!IntervalIntersect(axis, polygonA, polygonB, offset))
                return false;
        }
        return true;
    }

    private bool IntervalIntersect(Vector2 axis, Polygon2 polygonA, Polygon2 polygonB, Vector2 offset){
        float min0, max0;
        CalculateInterval(axis, polygonA, out min0, out max0);
        float min1, max1;
        CalculateInterval(axis, polygonB, out min1, out max1);
        float d0 = Vector2.Dot(offset, axis);
        min0 += d0;
        max0 += d0;
        float d1 = min0 - max1;
        float d2 = min1 - max0;
        // Touching intervals, with a gap of exactly 0, count as separated here, while the velocity
        // overloads use strict comparisons.
        if (d1 >= 0 || d2 >= 0)
        {
            return false;
        }
        return true;
    }

    public bool CollidePush(Polygon2 A, Polygon2 B, Vector2 offset, Vector2 xVel, out float t)
    {
        List<Vector2> xAxis = new List<Vector2>();
        List<float> taxis = new List<float>();
        t = 0;
        for (int ia = 0; ia < A.Edges.Length; ia++)
        {
            Vector2 xa = new Vector2(-A.Edges[ia].y, A.Edges[ia].x);
            float taxi;
            // A separated axis ends the test at once, so only polygons that already overlap get a
            // push time.
            if (!IntervalIntersect(A, B, xa, offset, xVel, out taxi))
                return false;
            xAxis.Add(xa);
            taxis.Add(taxi);
        }
        for (int ib = 0; ib < B.Edges.Length; ib++)
        {
            Vector2 xb = new Vector2(-B.Edges[ib].y, B.Edges[ib].x);
            float taxi;
            if (!IntervalIntersect(A, B, xb, offset, xVel, out taxi))
                return false;
            xAxis.Add(xb);
            taxis.Add(taxi);
        }
        if (!FindMTD(xAxis, taxis, out t))
            return false;
        return true;
    }

    private bool IntervalIntersect(Polygon2 A, Polygon2 B, Vector2 xAxis, Vector2 offset, Vector2 xVel, out float taxis)
    {
        taxis = 0;
        float min0, max0;
        CalculateInterval(xAxis, A, out min0, out max0);
        float min1, max1;
        CalculateInterval(xAxis, B, out min1, out max1);
        float d0 = Vector2.Dot(offset, xAxis);
        min0 += d0;
        max0 += d0;
        float d1 = min0 - max1;
        float d2 = min1 - max0;
        if (d1 > 0 || d2 > 0)
            return false;
        float vn = Vector2.Dot(xVel, xAxis);
        // With no motion along the axis, moving cannot end the overlap. taxis stays 0, which
        // FindMTD skips.
        if (vn == 0)
            return true;
        // A near-zero but nonzero projected speed would give a huge time, so the axis is ignored
        // in the same way.
        if (Mathf.Abs(vn) < c_fIgnore)
            return true;
        float t0 = -d1 / vn;
        float t1 = d2 / vn;
        // The larger of the two times is kept if it is positive. Example: A [0,2], B [1,3] and vn
        // 1 give t0 = 3 and t1 = -1, so A must move 3 along xVel to clear B.
        if (t0 < t1)
        {
            float t = t0;
            t0 = t1;
            t1 = t;
        }
        taxis = (t0 > 0) ? t0 : t1;
        return true;
    }

    public bool Collide(Polygon2 A, Polygon2 B, Vector2 offset, Vector2 xVel, out Vector2 N, ref float t)
    {
        List<Vector2> xAxis = new List<Vector2>();
        List<float> taxis = new List<float>();
        N = Vector2.zero;
        // Check if need "Continue Collude"
        Vector2 right = new Vector2(-xVel.y, xVel.x);
        float len = Vector2.Dot(xVel, xVel);
        if (len > c_fIgnore)
        {
            // Get Minimum Translation Distance in this time step and get the collided edge
            float taxi;
            if (!IntervalIntersect(A, B, right, offset, xVel, out taxi, t))
                return false;
            xAxis.Add(right);
            taxis.Add(taxi); 
        }
        for (int ia = 0; ia < A.Edges.Length; ia++){
            Vector2 xa = new Vector2(-A.Edges[ia].y, A.Edges[ia].x);
            float taxi;
            if (!IntervalIntersect(A, B, xa, offset, xVel, out taxi, t))
                return false;
            xAxis.Add(xa);
            taxis.Add(taxi);
        }
        for (int ib = 0; ib < B.Edges.Length; ib++)
        {
            Vector2 xb = new Vector2(-B.Edges[ib].y, B.Edges[ib].x);
            float taxi;
            if (!IntervalIntersect(A, B, xb, offset, xVel, out taxi, t))
                return false;
            xAxis.Add(xb);
            taxis.Add(taxi);
        }
        if (!FindMTD(xAxis, taxis, out N, ref t))
            return false;
        // The normal is flipped to point the same way as offset.
        if (Vector2.Dot(N, offset) < 0)
            N = -N;
        return true;
    }

    private bool FindMTD(List<Vector2> xAxis, List<float> taxis, out float t)
    {
        int index = -1;
        t = 0;
        for (int i = 0; i < xAxis.Count; ++i)
        {
            // The smallest positive time wins. Zero and negative times are ignored, and if none is
            // positive the result is false.
            if (taxis[i] > 0)
            {
                if (taxis[i] < t || index == -1)
                {
                    index = i;
                    t = taxis[i];
                }
            }
        }
        if (index != -1)
            return true;
        return false;
    }

    private bool FindMTD(List<Vector2> xAxis, List<float> taxis, out Vector2 N, ref float t)
    {
        int index = -1;
        t = 0;
        N = Vector2.zero;
        for (int i = 0; i < xAxis.Count; ++i)
        {
            // First pass: among axes still separated, the latest contact time is the moment of
            // impact, since the polygons touch only once every axis overlaps.
            if (taxis[i] > 0 && taxis[i] > t)
            {
                index = i;
                t = taxis[i];
                N = xAxis[i];
                N.Normalize();
            }
        }
        if (index != -1)
            return true;
        // Second pass, when every axis already overlaps: the values are negative overlap depths,
        // divided in place by axis length to give true distances, and the shallowest one gives the
        // normal. A depth under c_fIgnore counts as no collision.
        index = -1;
        for (int i = 0; i < xAxis.Count; ++i)
        {
            float len = xAxis[i].magnitude;
            taxis[i] /= len;
            if (taxis[i] > t || index == -1)
            {
                index = i;
                t = taxis[i];
                N = xAxis[i].normalized;
            }
        }
        if (index == -1)
            MyDebugger.Log("Error!");
        else if (-t < c_fIgnore)
            return false;
        return index != -1;
    }
    private void CalculateInterval(Vector2 axis, Polygon2 polygon, out float min, out float max)
    {
        // Projects every vertex onto the axis and keeps the lowest and highest values.
        float d = Vector2.Dot(axis, polygon.Points[0]);
        min = max = d;
        for (int i = 1; i < polygon.Points.Length; i++)
        {
            float tmp = Vector2.Dot(polygon.Points[i], axis);
            if (tmp < min)
            {
                min = tmp;
            }
            else if (tmp > max)
            {
                max = tmp;
            }
        }
    }

    private bool IntervalIntersect(Polygon2 A, Polygon2 B, Vector2 xAxis, Vector2 offset, Vector2 vel, out float taxis, float tmax)
    {
        taxis = 0;
        float min0, max0;
        CalculateInterval(xAxis, A, out min0, out max0);
        float min1, max1;
        CalculateInterval(xAxis, B, out min1, out max1);
        float d0 = Vector2.Dot(offset, xAxis);
        min0 += d0;
        max0 += d0;
        float d1 = min0 - max1;
        float d2 = min1 - max0;
        // On a separated axis, the contact time is the earlier of the two crossing times. No
        // motion along the axis, or a contact outside 0 to tmax, rejects the pair. Example: A
        // [0,1], B [2,3] and vn 2 give 0.5.
        if (d1 > 0 || d2 > 0)
        {
            float vn = Vector2.Dot(vel, xAxis);
            if (Mathf.Abs(vn) < c_fIgnore)
                return false;
            float t0 = -d1 / vn;
            float t1 = d2 / vn;
            if (t0 > t1)
            {
                float t = t0;
                t0 = t1;
                t1 = t;
            }
            taxis = (t0 > 0) ? t0 : t1;
            if (taxis < 0 || taxis > tmax)
                return false;
            return true;
        }
        // When the intervals overlap, the result is the larger of the two negative gaps, the
        // shallower depth, still scaled by axis length.
        taxis = d1 > d2 ? d1 : d2;
        return true;
    }
}
