/*
 * Base for frame-driven timers. StartTimer registers OnUpdate with MyTimerControl under a
 * per-instance Guid, OnUpdate adds Time.deltaTime to m_fNowTime while running and calls the
 * subclass's DoLogic, and StopTimer unregisters.
 */
using System;

/// <summary>
/// 定时器基类 不要直接使用
/// </summary>
public abstract class MyTimerBase
{
    public bool IsRunning
    {
        get { return m_bIsRunning; }
    }


    protected bool m_bIsRunning = false;
    protected float m_fNowTime = 0f; // 当前帧延时
    protected float m_fDelay = 0f; // 触发时限

    protected abstract void DoLogic();

    protected System.Guid m_id = System.Guid.NewGuid();

    protected MyTimerBase() { }


    protected virtual void OnUpdate()
    {
        if (m_bIsRunning)
        {
            m_fNowTime += UnityEngine.Time.deltaTime;
            DoLogic();
        }
    }

    protected virtual void StartTimer()
    {
        MyTimerControl.instance.RegistTimer(m_id, OnUpdate);
        m_bIsRunning = true;
    }

    public virtual void ReStartTimer()
    {
        m_fNowTime = 0;
        StartTimer();
    }

    public virtual void StopTimer()
    {
        // Unregisters only when running, so repeated stops do nothing.
        if (m_bIsRunning)
        {
            m_bIsRunning = false;
            MyTimerControl.instance.UnRegistTimer(m_id);
        }
    }
}
