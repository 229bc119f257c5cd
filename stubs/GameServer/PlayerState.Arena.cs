// Stand-in for the game server (stubs/GameServer): the player's arena state. PVP: the ladder is the
// client's robot table (Robot.txt, index = rank); the player starts unranked (0, "2000+"); a won
// fight against a higher rank swaps the two places (a robot beaten by an unranked player drops out); the day's attempts are counted and bought
// (VIP table allowance, Formula price). GuoGuanZhanJiang: the day's attempts (Formula base plus the
// VIP bonus), the layer and rounds reached, and the best layer.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>PvP attempts a day (the client's new-day reset gives 5).</summary>
        public const byte c_byPVPDayCount = 5;
        /// <summary>PvP points for a won and a lost fight.</summary>
        public const uint c_dwPVPWinPoint = 20;
        public const uint c_dwPVPLosePoint = 5;
        /// <summary>GuoGuanZhanJiang drop for each layer cleared.</summary>
        public const uint c_dwGGZJMoneyPerLayer = 100;
        public const uint c_dwGGZJExpPerLayer = 50;
        /// <summary>Helpers offered for GuoGuanZhanJiang.</summary>
        public const int c_iGGZJHelperCount = 5;

        /// <summary>The player's PvP rank; 0 = unranked.</summary>
        public ushort m_wPVPRanking = 0;
        public byte m_byPVPTodayLeftCount = c_byPVPDayCount;
        public byte m_byPVPTodayBuyCount = 0;
        /// <summary>Ranks whose robot is not the table's robot of that rank (moved by the player's wins): rank -> robot index.</summary>
        public Dictionary<ushort, ushort> m_dicPVPMovedRobots = new Dictionary<ushort, ushort>();
        /// <summary>The rank chosen with (88,3), fought with (88,11).</summary>
        public ushort m_wPVPEnemyRanking = 0;

        public byte m_byGuoGuanZhanJiangCount = 0;
        public byte m_byGuoGuanZhanJiangLayer = 0;
        public byte m_byAllGuoGuanZhanJiangLayer = 0;
        public ushort m_wGuoGuanZhanJiangRound = 0;
        public ushort m_wGuoGuanZhanJiangScene = 0;
        /// <summary>Robots offered as helpers by the last (83,10).</summary>
        public List<ushort> m_lstGGZJHelpers = new List<ushort>();

        /// <summary>The lowest rank of the ladder: one a robot.</summary>
        public ushort PVPLastRanking
        {
            get { return (ushort)CoreStaticDataManager.instance.m_dicRobots.Count; }
        }

        /// <summary>The robot holding a rank (0 for the player's own rank).</summary>
        public ushort PVPRobotAt(ushort wRank)
        {
            ushort wRobot;
            if (m_wPVPRanking != 0 && wRank == m_wPVPRanking)
            {
                return 0;
            }
            return m_dicPVPMovedRobots.TryGetValue(wRank, out wRobot) ? wRobot : wRank;
        }

        public byte GuoGuanZhanJiangTimes
        {
            get { return (byte)(LuaFormulae.instance.GuoGuanZhanJiangTimes() + CoreStaticDataManager.instance.m_playerVip[m_byVIP].m_byGuoGuanZhanJiangTimes); }
        }

        /// <summary>A card of the robot table as the wire carries it.</summary>
        public static CARDSTREAMEX RobotCard(uint dwCode, uint dwExp, byte byPlus)
        {
            CARDSTREAMEX card = new CARDSTREAMEX();
            card.ItemPart.dwCode = dwCode;
            card.OptionPart.m_dwCardExp = dwExp;
            card.OptionPart.m_byIntensify = byPlus;
            return card;
        }

        public static CARDSTREAMEX[] RobotCards(StaticRobot robot)
        {
            return new CARDSTREAMEX[] { RobotCard(robot.m_dwCard1ID, robot.m_dwCard1Exp, robot.m_dwCard1Plus), RobotCard(robot.m_dwCard2ID, robot.m_dwCard2Exp, robot.m_dwCard2Plus), RobotCard(robot.m_dwCard3ID, robot.m_dwCard3Exp, robot.m_dwCard3Plus) };
        }

        /// <summary>The player's PvP line-up: the cards of PVE array 0.</summary>
        public List<CARDSLOTEX> PVPCards()
        {
            List<CARDSLOTEX> lstCards = new List<CARDSLOTEX>();
            for (int i = 0; i < 3 && i < m_lstCards.Count; i++)
            {
                lstCards.Add(m_lstCards[i]);
            }
            return lstCards;
        }

        public uint PVPAttack()
        {
            uint dwAttack = 0;
            foreach (CARDSLOTEX card in PVPCards())
            {
                dwAttack += new PlayerSingleCard(card).m_AllCombat;
            }
            return dwAttack;
        }
    }
}
