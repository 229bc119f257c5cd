// Stand-in for the game server (stubs/GameServer): the answers of the card jobs: sell (81,12),
// level up by feeding an item (81,3), intensify (81,6), star-up (81,9), equipment upgrade (81,15)
// and the PVE line-up save (83,2) and reset (83,4). Each is checked against the player's state;
// a good one changes the card, takes the currency and items (the (80,x) and (81,29/31) commands
// first, so the views read the new totals when the answer comes), and a bad one gets the failure
// code the client's NAK handler shows. Prices and gains come from the client's static data and Lua
// formulas.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class GateConnection
    {
        partial void HandleCards(int iKey, List<byte> lstBody, ref bool bHandled)
        {
            PlayerState player = m_player;
            switch (iKey)
            {
                case (81 << 8) | 12:
                    SellCard(player, new MSG_CG_ITEM_CARDSELL_SYN(lstBody));
                    break;
                case (81 << 8) | 3:
                    DevourItem(player, new MSG_CG_ITEM_CARDDEVOUR_SYN(lstBody));
                    break;
                case (81 << 8) | 6:
                    IntensifyCard(player, new MSG_CG_ITEM_CARDINTENSIFY_SYN(lstBody));
                    break;
                case (81 << 8) | 9:
                    RankUpCard(player, new MSG_CG_ITEM_CARDRANKUP_SYN(lstBody));
                    break;
                case (81 << 8) | 15:
                    BaptizeEquip(player, new MSG_CG_ITEM_EQUIPBAPTIZE_SYN(lstBody));
                    break;
                case (83 << 8) | 2:
                    SaveLineUp(player, new MSG_CG_BATTLE_SAVEPLAYERPVEBATTLEARRAY_SYN(lstBody));
                    break;
                case (83 << 8) | 4:
                    ResetLineUp(player, new MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_SYN(lstBody));
                    break;
                default:
                    return;
            }
            bHandled = true;
        }

        /// <summary>
        /// A card not in the bag, or in a line-up, is refused. The price (money and soul points by
        /// its stars, level and intensify) is paid, its special soul items go to the bag, and the
        /// card is gone (81,30); the answer carries the new totals and the soul stack.
        /// </summary>
        private void SellCard(PlayerState player, MSG_CG_ITEM_CARDSELL_SYN msg)
        {
            CARDSLOTEX card = player.Card(msg.m_wTargetPos);
            if (card == null || player.InLineUp(msg.m_wTargetPos))
            {
                Send(81, 14, Result((int)(card == null ? eITEM_RESULTCODE.RC_CARD_SELL_CARDNOEXITS : eITEM_RESULTCODE.RC_CARD_SELL_LOCKED)));
                return;
            }
            PlayerSingleCard info = new PlayerSingleCard(card);
            player.m_lstCards.Remove(card);
            player.m_dwMoney += LuaFormulae.instance.CalcCardSalePrice((byte)info.m_eStarType, info.m_cardLv, info.m_byIntensify);
            player.m_dwSoulPoint += LuaFormulae.instance.CalcCardSaleSoul((byte)info.m_eStarType, info.m_byIntensify);
            MSG_CG_ITEM_CARDSELL_ACK ack = PlayerState.Blank<MSG_CG_ITEM_CARDSELL_ACK>();
            if (info.m_dwSpecialSoulCode != 0 && info.m_wSpecialSoulNum > 0)
            {
                ack.m_ItemSlot = player.AddItem(info.m_dwSpecialSoulCode, info.m_wSpecialSoulNum);
            }
            MSG_CG_ITEM_CARDLOSE_CMD lose = PlayerState.Blank<MSG_CG_ITEM_CARDLOSE_CMD>();
            lose.m_i64Serial = card.m_Stream.ItemPart.ui64Serial;
            lose.m_wPos = card.m_ItemPos;
            Send(81, 30, lose.GetBytes());
            ack.m_dwMoney = player.m_dwMoney;
            ack.m_dwSoulPoint = player.m_dwSoulPoint;
            Send(81, 13, ack.GetBytes());
        }

        /// <summary>
        /// Feeds one level-up item to a card for money (by its level and stars): a card-exp item adds
        /// its exp up to the card's top level, an attribute item adds to one stat up to the card's
        /// cap. A full card or stat, a missing item or card, or too little money is refused.
        /// </summary>
        private void DevourItem(PlayerState player, MSG_CG_ITEM_CARDDEVOUR_SYN msg)
        {
            CARDSLOTEX card = player.Card(msg.m_wTargetPos);
            if (card == null)
            {
                Send(81, 5, Result((int)eITEM_RESULTCODE.RC_CARD_DEVOUR_CARDNOEXITS));
                return;
            }
            PlayerSingleCard info = new PlayerSingleCard(card);
            StaticItemInfo item;
            if (msg.m_wNeedItemNum == 0 || player.ItemCount(msg.m_dwNeedItemCode) < msg.m_wNeedItemNum
                || !CoreStaticDataManager.instance.m_dicItems.TryGetValue(msg.m_dwNeedItemCode, out item)
                || (item.m_itemType != ItemType.eItemType_CardExp && item.m_itemType != ItemType.eItemType_Attribute))
            {
                Send(81, 5, Result((int)eITEM_RESULTCODE.RC_CARD_DEVOUR_NOTDEVOURCARD));
                return;
            }
            uint dwMoney = LuaFormulae.instance.expendMoney(info.m_cardLv, info.m_eStarType, (byte)msg.m_wNeedItemNum);
            if (player.m_dwMoney < dwMoney)
            {
                Send(81, 5, Result((int)eITEM_RESULTCODE.RC_CARD_DEVOUR_MONEYNOENOUGH));
                return;
            }
            CARDOPTIONPART option = card.m_Stream.OptionPart;
            uint dwAdd = (uint)(item.m_arg2 * msg.m_wNeedItemNum);
            bool bFull = true;
            if (item.m_itemType == ItemType.eItemType_CardExp && info.m_cardLv < info.m_cardMaxLv)
            {
                uint dwMaxExp = CoreStaticDataManager.instance.m_cardExp[info.m_cardMaxLv].needExp[(byte)info.m_eStarType - 1];
                option.m_dwCardExp = System.Math.Min(dwMaxExp, option.m_dwCardExp + (uint)(item.m_arg1 * msg.m_wNeedItemNum));
                bFull = false;
            }
            else if (item.m_itemType == ItemType.eItemType_Attribute)
            {
                switch ((ATTR_TYPE)item.m_arg1)
                {
                    case ATTR_TYPE.eATTR_HP:
                        bFull = option.m_wHPAppendAttrValue >= info.m_dwMaxHPAppendAttrValue;
                        option.m_wHPAppendAttrValue = (ushort)System.Math.Max(option.m_wHPAppendAttrValue, System.Math.Min(info.m_dwMaxHPAppendAttrValue, option.m_wHPAppendAttrValue + dwAdd));
                        break;
                    case ATTR_TYPE.eATTR_ATTACK:
                        bFull = option.m_wAttackAppendAttrValue >= info.m_dwMaxAttackAppendAttrValue;
                        option.m_wAttackAppendAttrValue = (ushort)System.Math.Max(option.m_wAttackAppendAttrValue, System.Math.Min(info.m_dwMaxAttackAppendAttrValue, option.m_wAttackAppendAttrValue + dwAdd));
                        break;
                    case ATTR_TYPE.eATTR_SPEED:
                        bFull = option.m_wSpeedAppendAttrValue >= info.m_dwMaxSpeedAppendAttrValue;
                        option.m_wSpeedAppendAttrValue = (ushort)System.Math.Max(option.m_wSpeedAppendAttrValue, System.Math.Min(info.m_dwMaxSpeedAppendAttrValue, option.m_wSpeedAppendAttrValue + dwAdd));
                        break;
                    case ATTR_TYPE.eATTR_CRITICAL_RATIO:
                        bFull = option.m_wCriticalAppendAttrRatio >= info.m_wMaxCriticalAppendAttrRatio;
                        option.m_wCriticalAppendAttrRatio = (ushort)System.Math.Max(option.m_wCriticalAppendAttrRatio, System.Math.Min(info.m_wMaxCriticalAppendAttrRatio, option.m_wCriticalAppendAttrRatio + dwAdd));
                        break;
                    case ATTR_TYPE.eATTR_BLOCK_RATIO:
                        bFull = option.m_wBlockAppendAttrRatio >= info.m_wMaxBlockAppendAttrRatio;
                        option.m_wBlockAppendAttrRatio = (ushort)System.Math.Max(option.m_wBlockAppendAttrRatio, System.Math.Min(info.m_wMaxBlockAppendAttrRatio, option.m_wBlockAppendAttrRatio + dwAdd));
                        break;
                }
            }
            if (bFull)
            {
                Send(81, 5, Result((int)eITEM_RESULTCODE.RC_CARD_DEVOUR_FAILED));
                return;
            }
            ChangeCurrencies(player, false, 0, dwMoney, 0, 0, 0, 0);
            TakeItem(player, msg.m_dwNeedItemCode, msg.m_wNeedItemNum);
            MSG_CG_ITEM_CARDDEVOUR_ACK ack = PlayerState.Blank<MSG_CG_ITEM_CARDDEVOUR_ACK>();
            ack.m_cardLotex = card;
            Send(81, 4, ack.GetBytes());
        }

        /// <summary>
        /// Raises a card's intensify by one, up to the cap of the player's level, for the material
        /// items and soul points of its row in the NeedMaterials table.
        /// </summary>
        private void IntensifyCard(PlayerState player, MSG_CG_ITEM_CARDINTENSIFY_SYN msg)
        {
            CARDSLOTEX card = player.Card(msg.m_wTargetPos);
            if (card == null)
            {
                Send(81, 8, Result((int)eITEM_RESULTCODE.RC_CARD_INTENSIFY_CARDNOEXITS));
                return;
            }
            PlayerSingleCard info = new PlayerSingleCard(card);
            int[] arrNeed = CoreStaticDataManager.instance.GetNeedMaterialsForIntensify((int)info.m_eStarType, (int)info.m_ID, info.m_byIntensify);
            bool bItem = arrNeed[0] != -1 && arrNeed[1] != 0;
            int iResult = 0;
            if (info.m_byIntensify >= CoreStaticDataManager.instance.m_dicPlayerExp[player.m_byLevel].m_byMaxStrengthen || arrNeed[2] < 0)
            {
                iResult = (int)eITEM_RESULTCODE.RC_CARD_INTENSIFY_MAXLV;
            }
            else if (bItem && player.ItemCount((uint)arrNeed[0]) < arrNeed[1])
            {
                iResult = (int)eITEM_RESULTCODE.RC_CARD_INTENSIFY_NEEDMATERIALSNOEXITS;
            }
            else if (player.m_dwSoulPoint < arrNeed[2])
            {
                iResult = (int)eITEM_RESULTCODE.RC_CARD_INTENSIFY_SOULPOINTNOENOUGH;
            }
            if (iResult != 0)
            {
                Send(81, 8, Result(iResult));
                return;
            }
            ChangeCurrencies(player, false, 0, 0, 0, (uint)arrNeed[2], 0, 0);
            if (bItem)
            {
                TakeItem(player, (uint)arrNeed[0], arrNeed[1]);
            }
            card.m_Stream.OptionPart.m_byIntensify++;
            MSG_CG_ITEM_CARDINTENSIFY_ACK ack = PlayerState.Blank<MSG_CG_ITEM_CARDINTENSIFY_ACK>();
            ack.m_CardSlot = card;
            Send(81, 7, ack.GetBytes());
        }

        /// <summary>
        /// Turns a card at its top level into its next-star card (CardInfo nextId), keeping its exp,
        /// intensify and equipment, for the Advance materials of its stars and arm and 100 money a
        /// material item.
        /// </summary>
        private void RankUpCard(PlayerState player, MSG_CG_ITEM_CARDRANKUP_SYN msg)
        {
            CARDSLOTEX card = player.Card(msg.m_wTargetPos);
            if (card == null)
            {
                Send(81, 11, Result((int)eITEM_RESULTCODE.RC_CARD_RANKUP_CARDNOEXITS));
                return;
            }
            PlayerSingleCard info = new PlayerSingleCard(card);
            List<StaticNeedMaterials> lstNeed = CoreStaticDataManager.instance.GetNeedMaterialsForCardStarUp((int)info.m_eStarType, (int)info.m_eArmType);
            uint dwMoney = (uint)lstNeed.Sum(t => t.m_nNum * 100);
            int iResult = 0;
            if (info.m_dwNextId == 0 || lstNeed.Count == 0)
            {
                iResult = (int)eITEM_RESULTCODE.RC_CARD_RANKUP_NORANKUP;
            }
            else if (info.m_cardLv != info.m_cardMaxLv)
            {
                iResult = (int)eITEM_RESULTCODE.RC_CARD_RANKUP_LV_ERROR;
            }
            else if (lstNeed.Any(t => player.ItemCount((uint)t.m_nItemID) < t.m_nNum))
            {
                iResult = (int)eITEM_RESULTCODE.RC_CARD_RANKUP_NEEDMATERIALSNOEXITS;
            }
            else if (player.m_dwMoney < dwMoney)
            {
                iResult = (int)eITEM_RESULTCODE.RC_CARD_RANKUP_MONEYNOENOUGH;
            }
            if (iResult != 0)
            {
                Send(81, 11, Result(iResult));
                return;
            }
            ChangeCurrencies(player, false, 0, dwMoney, 0, 0, 0, 0);
            foreach (StaticNeedMaterials need in lstNeed)
            {
                TakeItem(player, (uint)need.m_nItemID, need.m_nNum);
            }
            card.m_Stream.ItemPart.dwCode = info.m_dwNextId;
            MSG_CG_ITEM_CARDRANKUP_ACK ack = PlayerState.Blank<MSG_CG_ITEM_CARDRANKUP_ACK>();
            ack.m_CardSlot = card;
            Send(81, 10, ack.GetBytes());
        }

        /// <summary>
        /// Raises one piece of a card's equipment by a baptize step for its PvP-point price, up to
        /// the equipment level of the player's level.
        /// </summary>
        private void BaptizeEquip(PlayerState player, MSG_CG_ITEM_EQUIPBAPTIZE_SYN msg)
        {
            CARDSLOTEX card = player.Card(msg.m_wTargetPos);
            int iResult = 0;
            PlayerSingleEquip equip = null;
            if (card == null)
            {
                iResult = (int)eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_CARDNOEXITS;
            }
            else if (msg.m_wEquipPos >= card.m_Stream.EquipStream.Length || card.m_Stream.EquipStream[msg.m_wEquipPos].EquipPart.dwCode == 0)
            {
                iResult = (int)eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_NOEQUIP;
            }
            else
            {
                EQUIPSTREAMEX stream = card.m_Stream.EquipStream[msg.m_wEquipPos];
                equip = new PlayerSingleEquip(stream.EquipPart.dwCode, stream.OptionPart.m_byCurrBaptizeValue);
                if (equip.m_dwID % 10 * 10 + equip.m_byCurrBaptizeValue >= CoreStaticDataManager.instance.m_dicPlayerExp[player.m_byLevel].m_byMaxEquipment)
                {
                    iResult = (int)eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_EQUIPBAPTIZE_LV;
                }
                else if (player.m_dwPVPPoint < equip.m_wSingleBaptize)
                {
                    iResult = (int)eITEM_RESULTCODE.RC_EQUIP_BAPTIZE_SOULPOINTNOENOUGH;
                }
            }
            if (iResult != 0)
            {
                Send(81, 17, Result(iResult));
                return;
            }
            ChangeCurrencies(player, false, 0, 0, 0, 0, equip.m_wSingleBaptize, 0);
            EQUIPSTREAMEX changed = card.m_Stream.EquipStream[msg.m_wEquipPos];
            changed.OptionPart.m_byCurrBaptizeValue++;
            MSG_CG_ITEM_EQUIPBAPTIZE_ACK ack = PlayerState.Blank<MSG_CG_ITEM_EQUIPBAPTIZE_ACK>();
            ack.m_wTargetPos = msg.m_wTargetPos;
            ack.m_wEquipPos = msg.m_wEquipPos;
            ack.m_ItemStream = changed;
            Send(81, 16, ack.GetBytes());
        }

        /// <summary>
        /// Puts a bag card in a slot of a line-up (80,15); a card that isn't there, a slot outside
        /// the 5×3, or a card already in that line-up is refused.
        /// </summary>
        private void SaveLineUp(PlayerState player, MSG_CG_BATTLE_SAVEPLAYERPVEBATTLEARRAY_SYN msg)
        {
            if (msg.m_byBattleArrayIndex >= 5 || msg.m_byBattleArrayPos >= 3 || player.Card(msg.m_wTargetPos) == null)
            {
                Send(83, 3, Result((int)eSAVEBATTLEARRAY_RESULTCODE.RC_SAVE_PLAYERPVEBATTLEARRAY_INVALIDPOS));
                return;
            }
            int iFirst = msg.m_byBattleArrayIndex * 3;
            if (player.m_arrPVEBattleArray.Skip(iFirst).Take(3).Contains(msg.m_wTargetPos))
            {
                Send(83, 3, Result((int)eSAVEBATTLEARRAY_RESULTCODE.RC_SAVE_PLAYERPVEBATTLEARRAY_INVALIDSTATE));
                return;
            }
            player.m_arrPVEBattleArray[iFirst + msg.m_byBattleArrayPos] = msg.m_wTargetPos;
            MSG_CG_CHARINFO_CHANGEPLAYERPVEBATTLEARRAY_CMD cmd = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEPLAYERPVEBATTLEARRAY_CMD>();
            cmd.m_byBattleArrayIndex = msg.m_byBattleArrayIndex;
            cmd.m_byBattleArrayPos = msg.m_byBattleArrayPos;
            cmd.m_wTargetPos = msg.m_wTargetPos;
            Send(80, 15, cmd.GetBytes());
            Send(83, 3, Result((int)eSAVEBATTLEARRAY_RESULTCODE.RC_SAVE_PLAYERPVEBATTLEARRAY_SUCCESS));
        }

        /// <summary>Empties a line-up; the first one (the one the battles start with) stays.</summary>
        private void ResetLineUp(PlayerState player, MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_SYN msg)
        {
            MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_ACK ack = PlayerState.Blank<MSG_CG_BATTLE_RESETPLAYERPVEBATTLEARRAY_ACK>();
            ack.m_byBattleArrayIndex = msg.m_byBattleArrayIndex;
            ack.m_iResultCode = (int)eSAVEBATTLEARRAY_RESULTCODE.RC_RESETPLAYERPVEARRAY_ONEARRAY_FAILED;
            if (msg.m_byBattleArrayIndex > 0 && msg.m_byBattleArrayIndex < 5)
            {
                for (int i = 0; i < 3; i++)
                {
                    player.m_arrPVEBattleArray[msg.m_byBattleArrayIndex * 3 + i] = 0xFFFF;
                }
                ack.m_iResultCode = (int)eSAVEBATTLEARRAY_RESULTCODE.RC_RESETPLAYERPVEARRAY_SUCCESS;
            }
            Send(83, 5, ack.GetBytes());
        }
    }
}
