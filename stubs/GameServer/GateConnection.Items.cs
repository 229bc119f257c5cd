// Stand-in for the game server (stubs/GameServer): the answers of the item, recruit, shop and pay
// jobs. Item use (81,23) and bing fu making (81,20) take items from the bag (81,29)/(81,31); a
// recruit (81,0) is paid in diamonds or friend points (or free once a day) and gives cards drawn at
// random from the card table; the store (85,0) and the black market (85,3)/(85,6) charge what the
// Store script's goods cost; a gift code (89,15) the server knows gives its goods' reward once; an
// order (100,0) gets a serial and stays unpaid until a test confirms it
// (GameServerStandIn.ConfirmPayment). Currency changes go out
// as the (80,x) change commands (deltas) before the reply.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class GateConnection
    {
        private static readonly Random s_random = new Random();
        private int m_iOrderNumber;

        partial void HandleItems(int iKey, List<byte> lstBody, ref bool bHandled)
        {
            PlayerState player = m_player;
            byte[] arrBody = lstBody.ToArray();
            switch (iKey)
            {
                case (81 << 8) | 23:
                    // MSG_CG_ITEM_USE_SYN as the client writes it: u32 code, u16 count.
                    UseItem(player, BitConverter.ToUInt32(arrBody, 0), BitConverter.ToUInt16(arrBody, 4));
                    break;
                case (81 << 8) | 20:
                    // MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_SYN as the client writes it: u32 target item code.
                    MakeSymbol(player, BitConverter.ToUInt32(arrBody, 0));
                    break;
                case (81 << 8) | 0:
                    Recruit(player, new MSG_CG_ITEM_CARDRECRUIT_SYN(lstBody));
                    break;
                case (85 << 8) | 0:
                    BuyStore(player, new MSG_CG_STORE_BUYSTORE_SYN(lstBody).m_wGoodsID);
                    break;
                case (85 << 8) | 3:
                    RefreshBlackMarket(player);
                    break;
                case (85 << 8) | 6:
                    BuyBlackMarket(player, new MSG_CG_STORE_BUYBLACKMARKET_SYN(lstBody).m_wGoodsID);
                    break;
                case (89 << 8) | 15:
                    UseGiftCode(player, new MSG_CG_OTHER_USECDKEY_SYN(lstBody).m_i64CdKey);
                    break;
                case (100 << 8) | 0:
                    {
                        ushort wGoods = new MSG_CW_CONNECTION_GETORDERSERIAL_SYN(lstBody).m_wGoodID;
                        MSG_CW_CONNECTION_GETORDERSERIAL_ACK ack = PlayerState.Blank<MSG_CW_CONNECTION_GETORDERSERIAL_ACK>();
                        ack.m_szOrderSerial = PlayerState.Pad(string.Format("{0}-{1}-{2}", player.m_dwCharID, wGoods, ++m_iOrderNumber), 64);
                        player.m_dicUnpaidOrders[ack.m_szOrderSerial.Trim()] = wGoods;
                        Send(100, 1, ack.GetBytes());
                        break;
                    }
                default:
                    return;
            }
            bHandled = true;
        }

        /// <summary>Currency and energy deltas as the (80,x) change commands, applied to the player.</summary>
        private void ChangeCurrencies(PlayerState player, bool bAdd, uint dwDiamond, uint dwMoney, uint dwFriendPoint, uint dwSoulPoint, uint dwPVPPoint, ushort wEnergy)
        {
            int iSign = bAdd ? 1 : -1;
            if (dwDiamond > 0)
            {
                player.m_dwDiamond = (uint)(player.m_dwDiamond + iSign * dwDiamond);
                MSG_CG_CHARINFO_CHANGEDIAMOND_CMD cmd = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEDIAMOND_CMD>();
                cmd.m_bAdd = bAdd;
                cmd.m_dwDiamond = dwDiamond;
                Send(80, 9, cmd.GetBytes());
            }
            if (dwMoney > 0)
            {
                player.m_dwMoney = (uint)(player.m_dwMoney + iSign * dwMoney);
                MSG_CG_CHARINFO_CHANGEMONEY_CMD cmd = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEMONEY_CMD>();
                cmd.m_bAdd = bAdd;
                cmd.m_dwMoney = dwMoney;
                Send(80, 11, cmd.GetBytes());
            }
            if (dwSoulPoint > 0)
            {
                player.m_dwSoulPoint = (uint)(player.m_dwSoulPoint + iSign * dwSoulPoint);
                MSG_CG_CHARINFO_CHANGESOULPOINT_CMD cmd = PlayerState.Blank<MSG_CG_CHARINFO_CHANGESOULPOINT_CMD>();
                cmd.m_bAdd = bAdd;
                cmd.m_dwSoulPoint = dwSoulPoint;
                Send(80, 12, cmd.GetBytes());
            }
            if (dwFriendPoint > 0)
            {
                player.m_dwFriendPoint = (uint)(player.m_dwFriendPoint + iSign * dwFriendPoint);
                MSG_CG_CHARINFO_CHANGEFRIENDPOINT_CMD cmd = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEFRIENDPOINT_CMD>();
                cmd.m_bAdd = bAdd;
                cmd.m_dwFriendPoint = dwFriendPoint;
                Send(80, 13, cmd.GetBytes());
            }
            if (dwPVPPoint > 0)
            {
                player.m_dwPVPPoint = (uint)(player.m_dwPVPPoint + iSign * dwPVPPoint);
                MSG_CG_CHARINFO_CHANGEPVPPOINT_CMD cmd = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEPVPPOINT_CMD>();
                cmd.m_bAdd = bAdd;
                cmd.m_dwPVPPoint = dwPVPPoint;
                Send(80, 14, cmd.GetBytes());
            }
            if (wEnergy > 0)
            {
                player.m_wCurrEnergy = (ushort)(player.m_wCurrEnergy + iSign * wEnergy);
                MSG_CG_CHARINFO_CHANGEENERGY_CMD cmd = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEENERGY_CMD>();
                cmd.m_bAdd = bAdd;
                cmd.m_wEnergy = wEnergy;
                cmd.m_tChangeTime = player.EnergySeconds();
                Send(80, 8, cmd.GetBytes());
            }
        }

        /// <summary>Takes items from the bag and tells the client the stack's new count, or that it is gone.</summary>
        private void TakeItem(PlayerState player, uint dwCode, int iNum)
        {
            SendItemCount(player.TakeItem(dwCode, iNum));
        }

        /// <summary>A stack's new count: (81,31) when it is used up, else (81,29).</summary>
        private void SendItemCount(ITEMSLOTEX item)
        {
            if (item.m_Stream.ItemPart.wDura == 0)
            {
                MSG_CG_ITEM_ITEMLOSE_CMD cmd = PlayerState.Blank<MSG_CG_ITEM_ITEMLOSE_CMD>();
                cmd.m_i64Serial = item.m_Stream.ItemPart.ui64Serial;
                cmd.m_wPos = item.m_ItemPos;
                Send(81, 31, cmd.GetBytes());
            }
            else
            {
                MSG_CG_ITEM_INDEX_CHANGE_CMD cmd = PlayerState.Blank<MSG_CG_ITEM_INDEX_CHANGE_CMD>();
                cmd.m_i64Serial = item.m_Stream.ItemPart.ui64Serial;
                cmd.m_wNum = item.m_Stream.ItemPart.wDura;
                cmd.m_wPos = item.m_ItemPos;
                Send(81, 29, cmd.GetBytes());
            }
        }

        /// <summary>
        /// A currency item gives its amount (ItemInfo arg1) per item: diamonds, money, energy, or for
        /// the soul kind the soul, PVP or friend points its code names.
        /// </summary>
        private void UseItem(PlayerState player, uint dwCode, ushort wNum)
        {
            StaticItemInfo info;
            if (wNum == 0 || player.ItemCount(dwCode) < wNum || !CoreStaticDataManager.instance.m_dicItems.TryGetValue(dwCode, out info))
            {
                Send(81, 25, Result((int)eITEM_RESULTCODE.RC_ARMSSYMBOL_ITEM_NOEXITS));
                return;
            }
            uint dwAmount = (uint)(info.m_arg1 * wNum);
            switch (info.m_itemType)
            {
                case ItemType.eItemType_Diamond:
                    ChangeCurrencies(player, true, dwAmount, 0, 0, 0, 0, 0);
                    break;
                case ItemType.eItemType_Money:
                    ChangeCurrencies(player, true, 0, dwAmount, 0, 0, 0, 0);
                    break;
                case ItemType.eItemType_Energy:
                    ChangeCurrencies(player, true, 0, 0, 0, 0, 0, (ushort)dwAmount);
                    break;
                case ItemType.eItemType_NormalSoul:
                    ChangeCurrencies(player, true, 0, 0, dwCode == 100006 ? dwAmount : 0, dwCode == 100004 ? dwAmount : 0, dwCode == 100005 ? dwAmount : 0, 0);
                    break;
                default:
                    Send(81, 25, Result((int)eITEM_RESULTCODE.RC_ARMSSYMBOL_ITEM_NOEXITS));
                    return;
            }
            TakeItem(player, dwCode, wNum);
            Send(81, 24, new byte[0]);
        }

        /// <summary>A material recipe (NeedMaterials: target, source, count) for the target symbol.</summary>
        private void MakeSymbol(PlayerState player, uint dwTarget)
        {
            StaticNeedMaterials recipe = CoreStaticDataManager.instance.m_needMats.FirstOrDefault(t => t.m_type == NeedMaterialType.eNeedMaterialType_Material && t.m_arg1 == dwTarget);
            if (recipe == null)
            {
                Send(81, 22, Result((int)eITEM_RESULTCODE.RC_ARMSSYMBOL_COMPOSITE_NOCOMPOSITE));
                return;
            }
            if (player.ItemCount((uint)recipe.m_arg2) < recipe.m_arg3)
            {
                Send(81, 22, Result((int)eITEM_RESULTCODE.RC_ARMSSYMBOL_COMPOSITE_NEEDMATERIALSNOEXITS));
                return;
            }
            TakeItem(player, (uint)recipe.m_arg2, recipe.m_arg3);
            MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_ACK ack = PlayerState.Blank<MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_ACK>();
            ack.m_ItemSlotex = player.AddItem(dwTarget, 1);
            Send(81, 21, ack.GetBytes());
        }

        /// <summary>
        /// One or ten cards from the card table, for the Formula script's price in diamonds or
        /// friend points; a single diamond recruit is free when the day's free one is due.
        /// </summary>
        private void Recruit(PlayerState player, MSG_CG_ITEM_CARDRECRUIT_SYN msg)
        {
            int iCount = msg.m_eRecruitCardType == eRecruitCardType.eRecruitCardType_Ten ? 10 : 1;
            bool bDiamond = msg.m_eRecruitConsumeType == eRecruitConsumeType.eRecruitConsumeType_Diamond;
            bool bFree = bDiamond && iCount == 1 && msg.m_bIsNothing && DateTime.Now >= player.m_dtDiamondFree;
            uint dwCost = bFree ? 0 : LuaFormulae.instance.CardExpendFriend(msg.m_eRecruitCardType, msg.m_eRecruitConsumeType);
            if (player.m_lstCards.Count + iCount > player.m_wCardInventoryNum)
            {
                Send(81, 2, Result((int)eITEM_RESULTCODE.RC_CARD_RECRUIT_FAILED));
                return;
            }
            if (bDiamond && player.m_dwDiamond < dwCost)
            {
                Send(81, 2, Result((int)eITEM_RESULTCODE.RC_CARD_RECRUIT_DIAMOND_NO_ENOUGH));
                return;
            }
            if (!bDiamond && player.m_dwFriendPoint < dwCost)
            {
                Send(81, 2, Result((int)eITEM_RESULTCODE.RC_CARD_RECRUIT_FRIENDPOINT_NO_ENOUGH));
                return;
            }
            ChangeCurrencies(player, false, bDiamond ? dwCost : 0, 0, bDiamond ? 0 : dwCost, 0, 0, 0);
            MSG_CG_ITEM_CARDRECRUIT_ACK ack = PlayerState.Blank<MSG_CG_ITEM_CARDRECRUIT_ACK>();
            if (bFree)
            {
                player.m_dtDiamondFree = DateTime.Now.AddDays(1);
                ack.m_tDiamondTime = CONST_DATA.TIME_DIAMONDRECRUIT_INTERVAL;
            }
            uint[] arrCodes = CoreStaticDataManager.instance.m_dicCards.Keys.ToArray();
            ack.m_Recruit = new sGiveItemPacket_Recruit();
            ack.m_Recruit.m_byCardCount = (byte)iCount;
            ack.m_Recruit.m_arrCards = new CARDSLOTEX[iCount];
            ack.m_Recruit.m_arrItems = new ITEMSLOTEX[0];
            for (int i = 0; i < iCount; i++)
            {
                ack.m_Recruit.m_arrCards[i] = player.AddCard(arrCodes[s_random.Next(arrCodes.Length)]);
            }
            Send(81, 1, ack.GetBytes());
        }

        /// <summary>Charges a goods' cost; false (nothing charged) when the player has too little.</summary>
        private bool Charge(PlayerState player, GoodsCost cost)
        {
            if (player.m_dwDiamond < cost.m_dwDiamond || player.m_dwMoney < cost.m_dwMoney || player.m_dwFriendPoint < cost.m_dwFriendPoint
                || player.m_dwSoulPoint < cost.m_dwSoulPoint || cost.m_lstItems.Any(t => player.ItemCount(t.m_dwId) < t.m_wNum))
            {
                return false;
            }
            ChangeCurrencies(player, false, cost.m_dwDiamond, cost.m_dwMoney, cost.m_dwFriendPoint, cost.m_dwSoulPoint, 0, 0);
            foreach (LuaGiveItem item in cost.m_lstItems)
            {
                TakeItem(player, item.m_dwId, item.m_wNum);
            }
            return true;
        }

        /// <summary>The store's energy goods: a day's limit of its own count plus the VIP level's.</summary>
        private void BuyStore(PlayerState player, ushort wGoods)
        {
            StaticMarketInfo info;
            if (!CoreStaticDataManager.instance.m_marketList.TryGetValue(wGoods, out info) || info.m_byGoodsType != 2)
            {
                Send(85, 2, Result((int)eSTORE_RESULTCODE.RC_BUY_STORE_GOODSNOEXIST));
                return;
            }
            byte byCount;
            player.m_dicStoreBuyCounts.TryGetValue(wGoods, out byCount);
            if (byCount >= info.m_byOnlyBuy + CoreStaticDataManager.instance.m_playerVip[player.m_byVIP].m_byStoreEnergyCount)
            {
                Send(85, 2, Result((int)eSTORE_RESULTCODE.RC_BUY_STORE_CURRENTENERGYCOUNTNOTENOUGH));
                return;
            }
            if (player.m_wCurrEnergy >= LuaFormulae.instance.StrengthMax())
            {
                Send(85, 2, Result((int)eSTORE_RESULTCODE.RC_BUY_STORE_ENERGYENOUGH));
                return;
            }
            if (!Charge(player, info.m_cost))
            {
                Send(85, 2, Result((int)eSTORE_RESULTCODE.RC_BUY_STORE_GOODSDIAMONDFAILED));
                return;
            }
            ChangeCurrencies(player, true, info.m_reward.m_dwDiamond, info.m_reward.m_dwMoney, info.m_reward.m_dwFriendPoint, info.m_reward.m_dwSoulPoint, info.m_reward.m_dwPVPPoint, info.m_reward.m_wEnergy);
            player.m_dicStoreBuyCounts[wGoods] = (byte)(byCount + 1);
            MSG_CG_STORE_BUYSTORE_ACK ack = PlayerState.Blank<MSG_CG_STORE_BUYSTORE_ACK>();
            ack.m_arrGoodsBuyPack = player.StoreBuyPacks();
            ack.m_wGoods = wGoods;
            ack.m_BuyStoreForPacket = new sGiveItemPacket_BuyStore();
            ack.m_BuyStoreForPacket.m_dwDiamond = player.m_dwDiamond;
            ack.m_BuyStoreForPacket.m_dwMoney = player.m_dwMoney;
            ack.m_BuyStoreForPacket.m_arrCards = new CARDSLOTEX[0];
            ack.m_BuyStoreForPacket.m_arrItems = new ITEMSLOTEX[0];
            Send(85, 1, ack.GetBytes());
        }

        /// <summary>A refresh (one of the day's, for the Formula script's diamonds) puts every black-market goods back on offer.</summary>
        private void RefreshBlackMarket(PlayerState player)
        {
            uint dwPrice = LuaFormulae.instance.RefreshDiamond();
            if (player.m_byBlackMarketCount == 0)
            {
                Send(85, 5, Result((int)eSTORE_RESULTCODE.RC_REFRESHBLACKMARKET_NOREFRESH));
                return;
            }
            if (player.m_dwDiamond < dwPrice)
            {
                Send(85, 5, Result((int)eSTORE_RESULTCODE.RC_REFRESHBLACKMARKET_DIAMONDNOENOUGH));
                return;
            }
            ChangeCurrencies(player, false, dwPrice, 0, 0, 0, 0, 0);
            player.m_byBlackMarketCount--;
            player.m_lstBlackMarket = PlayerState.BlackMarketGoods();
            MSG_CG_STORE_REFRESHBLACKMARKET_ACK ack = PlayerState.Blank<MSG_CG_STORE_REFRESHBLACKMARKET_ACK>();
            ack.m_BlackMarketForPacket.m_byCount = (byte)player.m_lstBlackMarket.Count;
            ack.m_BlackMarketForPacket.m_arrGoods = player.m_lstBlackMarket.ToArray();
            Send(85, 4, ack.GetBytes());
        }

        /// <summary>
        /// A goods on offer, bought fewer times than its limit, for its cost; gives its items and
        /// cards. A lacking cost item is refused with the general failure: no result code names items.
        /// </summary>
        private void BuyBlackMarket(PlayerState player, ushort wGoods)
        {
            sGoodsBuyPack pack = player.m_lstBlackMarket.FirstOrDefault(t => t.m_wGoodsID == wGoods);
            StaticMarketInfo info;
            if (pack == null || !CoreStaticDataManager.instance.m_marketList.TryGetValue(wGoods, out info) || pack.m_byBuyCount >= info.m_byOnlyBuy)
            {
                Send(85, 8, Result((int)eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_GOODSNOEXITS));
                return;
            }
            GoodsCost cost = info.m_cost;
            int iResult = player.m_dwDiamond < cost.m_dwDiamond ? (int)eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_GOODSDIAMONDFAILED
                : player.m_dwMoney < cost.m_dwMoney ? (int)eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_GOODSMONEYFAILED
                : player.m_dwFriendPoint < cost.m_dwFriendPoint ? (int)eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_GOODSFRIENDPOINTFAILED
                : player.m_dwSoulPoint < cost.m_dwSoulPoint ? (int)eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_GOODSSOULPOINTFAILED
                : (int)eSTORE_RESULTCODE.RC_BUY_BLACKMARKET_FAILED;
            if (!Charge(player, cost))
            {
                Send(85, 8, Result(iResult));
                return;
            }
            pack.m_byBuyCount++;
            ChangeCurrencies(player, true, info.m_reward.m_dwDiamond, info.m_reward.m_dwMoney, info.m_reward.m_dwFriendPoint, info.m_reward.m_dwSoulPoint, info.m_reward.m_dwPVPPoint, info.m_reward.m_wEnergy);
            MSG_CG_STORE_BUYBLACKMARKET_ACK ack = PlayerState.Blank<MSG_CG_STORE_BUYBLACKMARKET_ACK>();
            ack.m_wGoods = wGoods;
            ack.m_BuyBlackMarketForPacket = new sGiveItemPacket_BuyBlackMarket();
            ack.m_BuyBlackMarketForPacket.m_arrCards = info.m_reward.m_lstCards.SelectMany(t => Enumerable.Range(0, t.m_wNum).Select(i => player.AddCard(t.m_dwId))).ToArray();
            ack.m_BuyBlackMarketForPacket.m_arrItems = info.m_reward.m_lstItems.Select(t => player.AddItem(t.m_dwId, t.m_wNum)).ToArray();
            ack.m_BuyBlackMarketForPacket.m_byCardCount = (byte)ack.m_BuyBlackMarketForPacket.m_arrCards.Length;
            ack.m_BuyBlackMarketForPacket.m_byItemCount = (byte)ack.m_BuyBlackMarketForPacket.m_arrItems.Length;
            Send(85, 7, ack.GetBytes());
        }

        /// <summary>A known code gives its goods' currencies once; an unknown one is refused with RC_CDKEY_NOEXIST, a used one with RC_CDKEY_ALREADYUSED.</summary>
        private void UseGiftCode(PlayerState player, ulong qwCode)
        {
            ushort wGoods;
            if (!PlayerState.s_dicGiftCodes.TryGetValue(qwCode, out wGoods))
            {
                Send(89, 17, Result((int)eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_NOEXIST));
                return;
            }
            if (!player.m_setUsedGiftCodes.Add(qwCode))
            {
                Send(89, 17, Result((int)eGAME_GAIN_PRIZE_RESULTCODE.RC_CDKEY_ALREADYUSED));
                return;
            }
            GoodsReward reward = CoreStaticDataManager.instance.m_marketList[wGoods].m_reward;
            ChangeCurrencies(player, true, reward.m_dwDiamond, reward.m_dwMoney, reward.m_dwFriendPoint, reward.m_dwSoulPoint, reward.m_dwPVPPoint, reward.m_wEnergy);
            Send(89, 16, new byte[0]);
        }
    }
}
