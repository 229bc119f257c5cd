/*
 * Moves an object along a quadratic Bezier curve from m_v2P0, bent toward control point m_v2P1,
 * ending at m_v2P3, over maxTime seconds. Once that time runs out, it keeps going in the last
 * step's direction at 0.1 units per call and sets OverTarget.
 */
using UnityEngine;

public class Bezier : ObjMover
{
    private float m_fStartTime;
    private float m_ftimeScale;

    public Vector2 m_v2P0;
    public Vector2 m_v2P1;
    public Vector2 m_v2P3;

    private Vector2 m_cachedPos;
    private Vector2 m_cachedMoment = Vector2.zero;
    public bool m_bOverTarget;

    public Bezier(Vector2 v0, Vector2 v1, Vector2 v3, float maxTime)
        : this(v0, v1, v3)
    {
        m_fStartTime = Time.time;
        m_ftimeScale = maxTime;
        m_cachedPos = v0;
    }

    /// <summary>
    /// Sets only the control points; the timing values come from the four-argument constructor.
    /// </summary>
    public Bezier(Vector2 v0, Vector2 v1, Vector2 v3)
    {
        m_v2P0 = v0;
        m_v2P1 = v1;
        m_v2P3 = v3;
    }

    public override bool OverTarget
    {
        get
        {
            return m_bOverTarget;
        }
    }

    public override Vector2 GetMovement()
    {
        // t is the fraction of maxTime elapsed: 0.5 s into a 2 s curve gives t = 0.25.
        float t = (Time.time - m_fStartTime) / m_ftimeScale;
        if (t > 1)
        {
            m_bOverTarget = true;
            // Normalizing the last step fixes the speed at 0.1 per call, whatever length the
            // curve's final step had.
            Vector2 v = m_cachedMoment.normalized * 0.1f + m_cachedPos;
            m_cachedPos = v;
            return v;
        }

        Vector2 _v = GetPointAtTime(t);
        m_cachedMoment = _v - m_cachedPos;
        m_cachedPos = _v;
        return _v;
    }

    /// <summary>
    /// At t = 0.25 the weights are 0.5625, 0.375 and 0.0625, which sum to 1.
    /// </summary>
    private Vector2 GetPointAtTime(float t)
    {
        //(1-t)^2 * p0 + 2*t*(1-t) * p1 + t^2 * p3
        return (1 - t) * (1 - t) * m_v2P0 + 2 * t * (1 - t) * m_v2P1 + t * t * m_v2P3;
    }
}
