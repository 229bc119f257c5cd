/// <summary>
/// Fires the first callback once the first time has passed and the second callback, stopping,
/// once the second time has passed; both times count from the start.
/// </summary>
public class MyTwoTimesTimer : MyTimerBase
{
    private float m_fSecondDelay;
    private bool m_bFirstFired;
    private MyTimerControl.TimerDelegate m_deleOnFirst;
    private MyTimerControl.TimerDelegate m_deleOnSecond;

    public MyTwoTimesTimer(float _first, float _second, MyTimerControl.TimerDelegate _onfirst, MyTimerControl.TimerDelegate _onsecond)
    {
        m_fDelay = _first;
        m_fSecondDelay = _second;
        m_deleOnFirst = _onfirst;
        m_deleOnSecond = _onsecond;
        StartTimer();
    }

    protected override void StartTimer()
    {
        m_bFirstFired = false;
        base.StartTimer();
    }

    protected override void DoLogic()
    {
        if (!m_bFirstFired && m_fNowTime >= m_fDelay)
        {
            m_bFirstFired = true;
            if (m_deleOnFirst != null)
                m_deleOnFirst();
        }
        if (m_bIsRunning && m_fNowTime >= m_fSecondDelay)
        {
            StopTimer();
            if (m_deleOnSecond != null)
                m_deleOnSecond();
        }
    }
}
