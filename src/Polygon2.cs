/*
 * Stores a polygon's vertices and the edge vectors between them, which MyCollision turns into
 * separating axes. One constructor copies the given points. The other builds an octagon, symmetric
 * about both axes, from two fixed half-widths multiplied by an integer scale.
 */
using UnityEngine;

public class Polygon2
{
    private Vector2[] m_arrPoints;
    private Vector2[] m_arrEdges;
    private const float c_fShort = 0.00294f;
    private const float c_fLong = 0.004f;
    public Polygon2(params Vector2[] points)
    {
        // The points are copied, so later changes to the caller's array do not move the polygon.
        m_arrPoints = new Vector2[points.Length];
        for (int i = 0; i < m_arrPoints.Length; i++)
            m_arrPoints[i] = points[i];
        InitEdges();
    }
    public Polygon2(int scale)
    {
        m_arrPoints = new Vector2[8] { new Vector2(-c_fShort, c_fLong) * scale, new Vector2(-c_fLong, c_fShort) * scale, 
            new Vector2(-c_fLong, -c_fShort) * scale, new Vector2(-c_fShort, -c_fLong) * scale, new Vector2(c_fShort, -c_fLong) * scale,
            new Vector2(c_fLong, -c_fShort) * scale, new Vector2(c_fLong, c_fShort) * scale, new Vector2(c_fShort, c_fLong) * scale
        };
        InitEdges();
    }

    public Vector2[] Points { get { return m_arrPoints; } }
    public Vector2[] Edges { get { return m_arrEdges; } }

    private void InitEdges()
    {
        if (m_arrPoints.Length > 2)
        {
            m_arrEdges = new Vector2[m_arrPoints.Length];
            for (int i = 0, j = m_arrPoints.Length - 1; i < m_arrEdges.Length; i++)
            {
                // Edge i runs from the previous vertex to vertex i, wrapping so that edge 0 starts
                // at the last point.
                m_arrEdges[i] = m_arrPoints[i] - m_arrPoints[j];
                j = i;
            }
        }
        else
        {
            // Two points form a segment, stored as two opposite edges.
            m_arrEdges = new Vector2[2];
            m_arrEdges[0] = m_arrPoints[0] - m_arrPoints[1];
            m_arrEdges[1] = m_arrPoints[1] - m_arrPoints[0];
        }
    }

    public bool CheckIntersect(Polygon2 target, Vector3 offset)
    {
        // The Vector3 offset converts to a Vector2, dropping z.
        return MyCollision.instance.Intersect(this, target, offset);
    }
}
