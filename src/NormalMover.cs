/*
 * Moves a transform along its right axis by m_fSpeed per 1/50 s, scaled by the time since the last
 * call: after 0.04 s it returns the position plus right * speed * 2.
 */
using UnityEngine;

public class NormalMover : ObjMover
{
    private Transform m_transTarget;
    private float m_fLastTime;
    private float m_fSpeed;

    public NormalMover(Transform _trans, float _speed)
    {
        m_fLastTime = Time.time;
        m_transTarget = _trans;
        m_fSpeed = _speed;
    }

    public override Vector2 GetMovement()
    {
        float scale = (Time.time - m_fLastTime) * 50;
        m_fLastTime = Time.time;

        Vector2 pos = (m_transTarget.position + m_transTarget.right * m_fSpeed * scale);
        return pos;
    }
}
