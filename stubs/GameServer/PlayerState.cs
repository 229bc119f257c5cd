// Stand-in for the game server (stubs/GameServer): the one player's state kept in memory (account,
// character, currencies, cards, items, stage progress) and the char-info pushes (80,x) built from it
// with the client's own message classes.
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>
        /// Card ids (CardInfo) and exp the account owns, one card a bag position: the three of
        /// line-up 0, and two spare three-star cards at their top level (21750 exp, level 30).
        /// </summary>
        public static readonly uint[,] s_arrStartCards = { { 1001, 0 }, { 1002, 0 }, { 1003, 0 }, { 1001, 21750 }, { 1002, 21750 } };
        /// <summary>
        /// Item ids (ItemInfo) and counts the account owns, one stack a bag position: materials, card
        /// exp and attribute items, a few currency items, the black market's soul item and the
        /// biography battle's evolve item.
        /// </summary>
        public static readonly uint[,] s_arrStartItems = { { 300001, 5 }, { 500001, 3 }, { 100001, 2 }, { 100002, 10 }, { 100004, 1 }, { 300002, 1 }, { 500002, 3 }, { 300003, 2 } };
        /// <summary>Diamonds a nickname change costs (the server's price; Formula.ChangeNickNameDiamond on the client).</summary>
        public const uint c_dwNickNamePrice = 100;

        /// <summary>The switch for server select: false = existing account (char info pushes), true = new account (result 1).</summary>
        public bool m_bNewAccount = false;
        public string m_szAccount = string.Empty;
        public ushort m_wServerID = 1;
        public uint m_dwCharID = 100001;
        public uint m_dwUserNumber = 200001;
        public string m_szNickName = "Player1";
        public byte m_byLevel = 10;
        public uint m_dwExp = 4500;
        public ushort m_wMaxStrategy = 30;
        public uint m_dwDiamond = 1000;
        public uint m_dwMoney = 50000;
        public uint m_dwSoulPoint = 2500;
        public uint m_dwFriendPoint = 2000;
        public uint m_dwPVPPoint = 20;
        public uint m_dwWeiMingPoint = 0;
        public ushort m_wCurrEnergy = 60;
        public ushort m_wMaxEnergy = 60;
        public byte m_byVIP = 0;
        /// <summary>Recharged in total, in hundredths (the client shows RMB / 100).</summary>
        public uint m_dwRMB = 0;
        public ushort m_wCardInventoryNum = 50;
        public long m_lNoviceStep = -1;
        public List<CARDSLOTEX> m_lstCards = new List<CARDSLOTEX>();
        public List<ITEMSLOTEX> m_lstItems = new List<ITEMSLOTEX>();
        public List<BattleScheduleForPacket> m_lstBattleStates = new List<BattleScheduleForPacket>();
        private long m_lNextSerial = 1;

        public PlayerState()
        {
            for (int i = 0; i < s_arrStartCards.GetLength(0); i++)
            {
                CARDSLOTEX card = new CARDSLOTEX();
                card.m_ItemPos = (ushort)i;
                card.m_Stream.ItemPart.ui64Serial = m_lNextSerial++;
                card.m_Stream.ItemPart.dwCode = s_arrStartCards[i, 0];
                card.m_Stream.OptionPart.m_dwCardExp = s_arrStartCards[i, 1];
                uint[] arrEquips = InLineUp((ushort)i) ? s_arrStartEquips : s_arrSpareEquips;
                for (int j = 0; j < arrEquips.Length; j++)
                {
                    card.m_Stream.EquipStream[j].EquipPart.dwCode = arrEquips[j];
                }
                m_lstCards.Add(card);
            }
            for (int i = 0; i < s_arrStartItems.GetLength(0); i++)
            {
                ITEMSLOTEX item = Blank<ITEMSLOTEX>();
                item.m_ItemPos = (ushort)i;
                item.m_Stream.ItemPart.ui64Serial = m_lNextSerial++;
                item.m_Stream.ItemPart.dwCode = s_arrStartItems[i, 0];
                item.m_Stream.ItemPart.wDura = (ushort)s_arrStartItems[i, 1];
                m_lstItems.Add(item);
            }
        }

        /// <summary>
        /// A message object of a class that has only the parsing constructor, read from zero bytes
        /// (counts 0, arrays allocated), ready for its fields to be set and GetBytes called.
        /// </summary>
        public static T Blank<T>() where T : MSG_BASE
        {
            return (T)Activator.CreateInstance(typeof(T), new List<byte>(new byte[1024]));
        }

        /// <summary>Pads a string slot with spaces.</summary>
        public static string Pad(string sz, int iLen)
        {
            return sz + new string(' ', iLen - Encoding.UTF8.GetByteCount(sz));
        }

        /// <summary>(80,0) ROLEBASEINFO: PLAYERINFO_FOR_PACKET.</summary>
        public byte[] BaseInfo()
        {
            PLAYERINFO_FOR_PACKET info = Blank<PLAYERINFO_FOR_PACKET>();
            info.m_dwCharID = m_dwCharID;
            info.m_wServerID = m_wServerID;
            info.m_dwUserNumber = m_dwUserNumber;
            info.m_szNickName = Pad(m_szNickName, CONST_DATA.MAX_NICKNAME);
            info.m_byLevel = m_byLevel;
            info.m_dwExp = m_dwExp;
            info.m_wMaxStrategy = m_wMaxStrategy;
            info.m_dwDiamond = m_dwDiamond;
            info.m_dwMoney = m_dwMoney;
            info.m_dwSoulPoint = m_dwSoulPoint;
            info.m_dwFriendPoint = m_dwFriendPoint;
            info.m_dwPVPPoint = m_dwPVPPoint;
            info.m_dwWeiMingPoint = m_dwWeiMingPoint;
            info.m_wCurrEnergy = m_wCurrEnergy;
            info.m_wMaxEnergy = m_wMaxEnergy;
            info.m_tEndEnergyTime = EnergySeconds();
            info.m_byVIP = m_byVIP;
            info.m_dwRMB = m_dwRMB;
            info.m_wCardInventoryNum = m_wCardInventoryNum;
            info.m_lNoviceStep = m_lNoviceStep;
            info.m_byPVPTodayLeftCount = m_byPVPTodayLeftCount;
            info.m_byPVPTodayBuyCount = m_byPVPTodayBuyCount;
            info.m_byGuoGuanZhanJiang = m_byGuoGuanZhanJiangCount;
            info.m_byGuoGuanZhanJiangLayer = m_byGuoGuanZhanJiangLayer;
            info.m_byAllGuoGuanZhanJiangLayer = m_byAllGuoGuanZhanJiangLayer;
            info.m_wGuoGuanZhanJiangRound = m_wGuoGuanZhanJiangRound;
            info.m_byBattleSweepMaxCount = 10;
            info.m_byBattleSweepCurrentCount = m_byBattleSweepCurrentCount;
            // PVE array 0 holds the first three cards; the other slots are empty (0xFFFF). The PVP
            // array holds the same cards.
            for (int i = 0; i < 15; i++)
            {
                info.m_sPlayerBattleArray[i] = m_arrPVEBattleArray[i];
            }
            for (int i = 0; i < 3 && i < m_lstCards.Count; i++)
            {
                info.m_sPlayerPVPBattleArray[i] = m_lstCards[i].m_Stream;
            }
            FillItemsInfo(info);
            return info.GetBytes();
        }

        /// <summary>The (80,0) fields of the item, recruit and shop jobs (PlayerState.Items.cs).</summary>
        partial void FillItemsInfo(PLAYERINFO_FOR_PACKET info);

        /// <summary>
        /// The daily activities (87,4): every activity of the client's Activity script that has no
        /// chapter, on its first day, its goods not yet taken.
        /// </summary>
        public byte[] NoBattleActivities()
        {
            List<sActivityNoBattle_ForClient> lstActivities = new List<sActivityNoBattle_ForClient>();
            foreach (GameActivity activity in LuaFormulae.instance.GetAllActivitiesData().Values)
            {
                if (activity.m_wChapter != 0)
                {
                    continue;
                }
                sActivityNoBattle_ForClient one = Blank<sActivityNoBattle_ForClient>();
                one.m_wActivityID = activity.m_wID;
                one.m_iParam = 1;
                for (int i = 0; i < activity.activityGoodsID.Count; i++)
                {
                    one.m_arrActivityRewards[i].m_wGoodsID = activity.activityGoodsID[i][0];
                }
                lstActivities.Add(one);
            }
            MSG_CG_ACTIVITY_INIT_ACTIVITY_NOBATTLE_CMD cmd = Blank<MSG_CG_ACTIVITY_INIT_ACTIVITY_NOBATTLE_CMD>();
            cmd.m_byCount = (byte)lstActivities.Count;
            cmd.m_arrActivityDatas = lstActivities.ToArray();
            return cmd.GetBytes();
        }

        /// <summary>(80,2) CARDINFO.</summary>
        public byte[] CardInfo()
        {
            MSG_CG_CHARINFO_CARDINFO_CMD msg = Blank<MSG_CG_CHARINFO_CARDINFO_CMD>();
            msg.m_arrCards = m_lstCards.ToArray();
            msg.m_wCardInventoryNum = (ushort)msg.m_arrCards.Length;
            return msg.GetBytes();
        }

        /// <summary>(80,3) ITEMINFO.</summary>
        public byte[] ItemInfo()
        {
            MSG_CG_CHARINFO_ITEMINFO_CMD msg = Blank<MSG_CG_CHARINFO_ITEMINFO_CMD>();
            msg.m_items = m_lstItems.ToArray();
            msg.m_byCount = (byte)msg.m_items.Length;
            return msg.GetBytes();
        }

        /// <summary>(80,4) BATTLESCENESTATEQUERY.</summary>
        public byte[] BattleStates()
        {
            MSG_CG_CHARINFO_BATTLESCENESTATEQUERY_CMD msg = Blank<MSG_CG_CHARINFO_BATTLESCENESTATEQUERY_CMD>();
            msg.m_arrBattleSceneStates = m_lstBattleStates.ToArray();
            msg.m_wCount = (ushort)msg.m_arrBattleSceneStates.Length;
            return msg.GetBytes();
        }
    }
}
