/// <summary>
/// Repeating timer: fires every interval, count times, or without end when count is 0 or less.
/// With _bAtOnce the first call comes on the next frame instead of after the first interval.
/// </summary>
public class MyMultiTimeTimer : MyTimerBase
{
    private MyTimerControl.TimerDelegate m_deleOnTimer;
    private int m_iCount;
    private int m_iFired;
    private bool m_bAtOnce;

    public MyMultiTimeTimer(float _interval, int _count, MyTimerControl.TimerDelegate _ontimer)
        : this(_interval, _count, false, _ontimer)
    {
    }

    public MyMultiTimeTimer(float _interval, int _count, bool _bAtOnce, MyTimerControl.TimerDelegate _ontimer)
    {
        m_fDelay = _interval;
        m_iCount = _count;
        m_bAtOnce = _bAtOnce;
        m_deleOnTimer = _ontimer;
        StartTimer();
    }

    protected override void StartTimer()
    {
        m_iFired = 0;
        if (m_bAtOnce)
        {
            m_fNowTime = m_fDelay;
        }
        base.StartTimer();
    }

    protected override void DoLogic()
    {
        if (m_fNowTime >= m_fDelay)
        {
            m_fNowTime -= m_fDelay;
            m_iFired++;
            if (m_iCount > 0 && m_iFired >= m_iCount)
            {
                StopTimer();
            }
            if (m_deleOnTimer != null)
                m_deleOnTimer();
        }
    }
}
