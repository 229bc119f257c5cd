/*
 * Event args carrying one short count from a revive response.
 */
using System;

public class GameReviveResponse : EventArgs
{
    public short m_sTimes;

    public GameReviveResponse(short _time)
    {
        m_sTimes = _time;
    }
}
