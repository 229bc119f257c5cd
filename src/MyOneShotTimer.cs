/// <summary>
/// 单次定时器
/// </summary>
public class MyOneShotTimer : MyTimerBase
{
    private MyTimerControl.TimerDelegate m_deleOnTimer;

    public MyOneShotTimer(float _delay, MyTimerControl.TimerDelegate _ontimer)
    {
        m_fDelay = _delay;
        m_deleOnTimer = _ontimer;
        // Counting starts as soon as the timer is constructed.
        StartTimer();
    }

    protected override void DoLogic()
    {
        if (m_fNowTime >= m_fDelay)
        {
            // Stopping before the callback lets the callback call ReStartTimer so the timer fires
            // again after another m_fDelay.
            StopTimer();
            if (m_deleOnTimer != null)
                m_deleOnTimer();
        }
    }
}
