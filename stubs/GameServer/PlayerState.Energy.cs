// Stand-in for the game server (stubs/GameServer): the player's energy coming back over time, one
// point each 180 seconds below the max (the client's own count, MenuSceneButtomUIViewManager.SetEnergy),
// and the seconds to full that (80,0) and (80,8) carry.
using System;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>Seconds a spent energy point takes to come back.</summary>
        public const int c_iEnergyPointSeconds = CONST_DATA.TIME_ENARGY_INTERVAL;
        /// <summary>Since when the next point has been coming back (while below the max).</summary>
        private DateTime m_tEnergyPointSince = DateTime.Now;

        /// <summary>Adds the points come back since the last look, up to the max; run before each request.</summary>
        public void RegainEnergy()
        {
            if (m_wCurrEnergy >= m_wMaxEnergy)
            {
                m_tEnergyPointSince = DateTime.Now;
                return;
            }
            int iPoints = (int)((DateTime.Now - m_tEnergyPointSince).TotalSeconds / c_iEnergyPointSeconds);
            m_wCurrEnergy = (ushort)Math.Min(m_wMaxEnergy, m_wCurrEnergy + iPoints);
            m_tEnergyPointSince = m_tEnergyPointSince.AddSeconds(iPoints * c_iEnergyPointSeconds);
        }

        /// <summary>
        /// The seconds to full as the client reads them: it shows max - seconds / 180 rounded up and
        /// counts the rest down to the next point, so the points missing × 180 less the time the next
        /// point has been coming back; 0 when full.
        /// </summary>
        public long EnergySeconds()
        {
            if (m_wCurrEnergy >= m_wMaxEnergy)
            {
                return 0;
            }
            return (long)((m_wMaxEnergy - m_wCurrEnergy) * c_iEnergyPointSeconds - (DateTime.Now - m_tEnergyPointSince).TotalSeconds);
        }
    }
}
