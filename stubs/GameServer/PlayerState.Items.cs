// Stand-in for the game server (stubs/GameServer): the player's state for the item, recruit, shop and
// pay jobs (store and black-market buy counts, the free diamond recruit, used gift codes, unpaid
// orders) and the bag changes they make: item stacks by code (count in wDura), new cards at the next
// bag position. Goods, items, cards and recipes come from the client's static data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The gift codes the server knows: 19-digit code → reward goods (Store script, type 0).</summary>
        public static readonly Dictionary<ulong, ushort> s_dicGiftCodes = new Dictionary<ulong, ushort>
        {
            { 1000000000000000101, 101 },
            { 1000000000000000102, 102 },
        };

        /// <summary>Store goods id → times bought today.</summary>
        public Dictionary<ushort, byte> m_dicStoreBuyCounts = new Dictionary<ushort, byte>();
        /// <summary>The black market's goods on offer (goods id, times bought).</summary>
        public List<sGoodsBuyPack> m_lstBlackMarket = BlackMarketGoods();
        /// <summary>Black-market refreshes left today: the start VIP level 0's allowance (VIP table).</summary>
        public byte m_byBlackMarketCount = CoreStaticDataManager.instance.m_playerVip[0].m_byBlackMarketCount;
        public DateTime m_dtDiamondFree = DateTime.Now;
        public HashSet<ulong> m_setUsedGiftCodes = new HashSet<ulong>();
        /// <summary>Order serial → pay goods id, for orders not yet confirmed paid (GameServerStandIn.ConfirmPayment).</summary>
        public Dictionary<string, ushort> m_dicUnpaidOrders = new Dictionary<string, ushort>();

        /// <summary>A fresh black market: every black-market goods (type 1) of the Store script, not bought.</summary>
        public static List<sGoodsBuyPack> BlackMarketGoods()
        {
            List<sGoodsBuyPack> lstGoods = new List<sGoodsBuyPack>();
            foreach (StaticMarketInfo info in CoreStaticDataManager.instance.m_marketList.Values.Where(t => t.m_byGoodsType == 1).OrderBy(t => t.m_wGoodsID))
            {
                lstGoods.Add(new sGoodsBuyPack { m_wGoodsID = info.m_wGoodsID });
            }
            return lstGoods;
        }

        /// <summary>The (80,0) fields of these jobs: store and black-market buy counts, refreshes, free recruit.</summary>
        partial void FillItemsInfo(PLAYERINFO_FOR_PACKET info)
        {
            info.m_byBlackMarketCurrentCount = m_byBlackMarketCount;
            info.m_byBlackMarketMaxCount = CoreStaticDataManager.instance.m_playerVip[m_byVIP].m_byBlackMarketCount;
            info.m_tAutoRefreshBlackMarketTime = CONST_DATA.TIME_REFRESHBLACKMARKET_INTERVAL;
            info.m_tDiamondFree = (long)Math.Max(0, (m_dtDiamondFree - DateTime.Now).TotalSeconds);
            for (int i = 0; i < m_lstBlackMarket.Count; i++)
            {
                info.m_arrBlackMarketBuyPacks[i] = m_lstBlackMarket[i];
            }
            info.m_arrStoreBuyPacks = StoreBuyPacks();
        }

        /// <summary>The 15 store buy-count slots.</summary>
        public sGoodsBuyPack[] StoreBuyPacks()
        {
            sGoodsBuyPack[] arrPacks = new sGoodsBuyPack[15];
            List<ushort> lstIds = m_dicStoreBuyCounts.Keys.ToList();
            for (int i = 0; i < arrPacks.Length; i++)
            {
                arrPacks[i] = new sGoodsBuyPack();
                if (i < lstIds.Count)
                {
                    arrPacks[i].m_wGoodsID = lstIds[i];
                    arrPacks[i].m_byBuyCount = m_dicStoreBuyCounts[lstIds[i]];
                }
            }
            return arrPacks;
        }

        public int ItemCount(uint dwCode)
        {
            ITEMSLOTEX item = m_lstItems.FirstOrDefault(t => t.m_Stream.ItemPart.dwCode == dwCode);
            return item == null ? 0 : item.m_Stream.ItemPart.wDura;
        }

        /// <summary>Adds to the item's stack, or starts one at the next bag position; the stack after.</summary>
        public ITEMSLOTEX AddItem(uint dwCode, int iNum)
        {
            ITEMSLOTEX item = m_lstItems.FirstOrDefault(t => t.m_Stream.ItemPart.dwCode == dwCode);
            if (item == null)
            {
                item = Blank<ITEMSLOTEX>();
                item.m_ItemPos = (ushort)(m_lstItems.Count == 0 ? 0 : m_lstItems.Max(t => t.m_ItemPos) + 1);
                item.m_Stream.ItemPart.ui64Serial = m_lNextSerial++;
                item.m_Stream.ItemPart.dwCode = dwCode;
                m_lstItems.Add(item);
            }
            item.m_Stream.ItemPart.wDura = (ushort)(item.m_Stream.ItemPart.wDura + iNum);
            return item;
        }

        /// <summary>Takes iNum from the item's stack (the caller checked the count); the stack after, count 0 = gone from the bag.</summary>
        public ITEMSLOTEX TakeItem(uint dwCode, int iNum)
        {
            ITEMSLOTEX item = m_lstItems.First(t => t.m_Stream.ItemPart.dwCode == dwCode);
            item.m_Stream.ItemPart.wDura = (ushort)(item.m_Stream.ItemPart.wDura - iNum);
            if (item.m_Stream.ItemPart.wDura == 0)
            {
                m_lstItems.Remove(item);
            }
            return item;
        }

        /// <summary>
        /// Adds a paid amount (hundredths of RMB) to the recharge total and raises the VIP level to
        /// the last one whose threshold (VIP table, whole RMB) the total reaches, each new level
        /// adding its extra black-market refreshes, as the client counts them.
        /// </summary>
        public void Recharge(uint dwRMB)
        {
            StaticPlayerVIP[] arrVip = CoreStaticDataManager.instance.m_playerVip;
            m_dwRMB += dwRMB;
            while (m_byVIP + 1 < arrVip.Length && m_dwRMB / 100 >= arrVip[m_byVIP + 1].m_dwRMB)
            {
                m_byVIP++;
                m_byBlackMarketCount += (byte)(arrVip[m_byVIP].m_byBlackMarketCount - arrVip[m_byVIP - 1].m_byBlackMarketCount);
            }
        }

        /// <summary>A new card of the code at the next bag position.</summary>
        public CARDSLOTEX AddCard(uint dwCode)
        {
            CARDSLOTEX card = new CARDSLOTEX();
            card.m_ItemPos = (ushort)(m_lstCards.Count == 0 ? 0 : m_lstCards.Max(t => t.m_ItemPos) + 1);
            card.m_Stream.ItemPart.ui64Serial = m_lNextSerial++;
            card.m_Stream.ItemPart.dwCode = dwCode;
            m_lstCards.Add(card);
            return card;
        }
    }
}
