// Stand-in for the game server (stubs/GameServer): the player's state for the card jobs: the five
// PVE line-ups (bag positions, 0xFFFF = empty) pushed in (80,0) and changed by the line-up saves,
// and the equipment every start card carries (a sword, an armour and a horse: level 10 on the
// line-up cards, level 0 on the spare ones, so those can be upgraded up to the player's level).
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The equipment ids (ItemInfo, eItemType_Equip) of a start card's three slots.</summary>
        public static readonly uint[] s_arrStartEquips = { 700001, 700011, 700021 };
        /// <summary>The level-0 pieces (the code's last digit is the level / 10) of the spare start cards.</summary>
        public static readonly uint[] s_arrSpareEquips = { 700000, 700010, 700020 };

        /// <summary>5 line-ups × 3 slots of bag positions: line-up 0 holds the three start cards.</summary>
        public ushort[] m_arrPVEBattleArray = { 0, 1, 2, 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF };

        /// <summary>The card at the bag position, or null.</summary>
        public CARDSLOTEX Card(ushort wPos)
        {
            return m_lstCards.FirstOrDefault(t => t.m_ItemPos == wPos);
        }

        /// <summary>Whether the card at the bag position sits in any PVE line-up.</summary>
        public bool InLineUp(ushort wPos)
        {
            return m_arrPVEBattleArray.Contains(wPos);
        }
    }
}
