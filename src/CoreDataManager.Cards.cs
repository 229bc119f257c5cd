/*
 * Keeps the player's card list and item list in step with server messages and wraps cards as view
 * objects. Cards are found by their bag position (m_ItemPos), not by list index: lost cards are
 * removed, changed cards replaced in place, and new cards appended. Each card added or replaced
 * also has its code recorded in LocalCardStateSaveManager. The intensify failure handler turns
 * result codes into error or warning dialogs, and instance creates the shared manager on first
 * use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class CoreDataManager
{
    /// <summary>
    /// Six result codes go to UnknowError with the code's name, three show a localized warning with
    /// an OK button, and any other code shows nothing; DisposeTimer runs after the switch in every
    /// case.
    /// </summary>
    private void On_MSG_CG_ITEM_CARDINTENSIFY_NAK(CacheMessage _msg)
    {
        MSG_CG_ITEM_CARDINTENSIFY_NAK item = new MSG_CG_ITEM_CARDINTENSIFY_NAK(_msg.msgBuffer);
        UnityEngine.Debug.LogWarning("reslut.m_iResultCode    " + item.m_iResultCode);
        switch ((eITEM_RESULTCODE)item.m_iResultCode)
        {
            case eITEM_RESULTCODE.RC_CARD_INTENSIFY_INVALID:
            case eITEM_RESULTCODE.RC_CARD_INTENSIFY_FAILED:
            case eITEM_RESULTCODE.RC_CARD_INTENSIFY_INVALIDSTATE:
            case eITEM_RESULTCODE.RC_CARD_INTENSIFY_INVALIDPOS:
            case eITEM_RESULTCODE.RC_CARD_INTENSIFY_NEEDMATERIALSNOEXITS:
            case eITEM_RESULTCODE.RC_CARD_INTENSIFY_DEDUCT_SOULPOINT_FAILED:
                UnknowError("eITEM_RESULTCODE" + ((eITEM_RESULTCODE)item.m_iResultCode).ToString());
                break;
            case eITEM_RESULTCODE.RC_CARD_INTENSIFY_MAXLV:
                WarnManager.instance.ShowUp(Localization.Get("113109"), Localization.Get("btn_ok"), null);
                break;
            case eITEM_RESULTCODE.RC_CARD_INTENSIFY_SOULPOINTNOENOUGH:
                WarnManager.instance.ShowUp(Localization.Get("113104"), Localization.Get("btn_ok"), null);
                break;
            case eITEM_RESULTCODE.RC_CARD_INTENSIFY_CARDNOEXITS:
                WarnManager.instance.ShowUp(Localization.Get("113113"), Localization.Get("btn_ok"), null);
                break;
        }
        MessageManager.s_instance.DisposeTimer();
    }
    public void InitPlayerCardBag(CARDSLOTEX[] cards)
    {
        // The list is a new copy of the array, so later adds and removes do not change the
        // caller's array.
        this.m_cardBag = new List<CARDSLOTEX>((IEnumerable<CARDSLOTEX>)cards);
        for (int i = 0; i < this.m_cardBag.Count; i++)
        {
            // Records the code of every starting card in the local state store.
            LocalCardStateSaveManager.instance.SetState(this.m_cardBag[i].m_Stream.ItemPart.dwCode);
        }
    }

    private void PlayerLoseCard(MSG_CG_ITEM_CARDLOSE_CMD card)
    {
        for (int i = 0; i < this.m_cardBag.Count; i++)
        {
            if (this.m_cardBag[i].m_ItemPos == card.m_wPos)
            {
                // The serial comparison is only an assertion; the slot is still removed by
                // position when serials differ.
                UnityAssert.Assert(this.m_cardBag[i].m_Stream.ItemPart.ui64Serial == card.m_i64Serial, string.Format("Local data may some some error, card at client with pos {0} has diffient serial '{1}' with server '{2}'", card.m_wPos, this.m_cardBag[i].m_Stream.ItemPart.ui64Serial, card.m_i64Serial));
                MyDebugger.Log(string.Format("Get message from server to remove card at '{0}' with serial '{1}' ", card.m_wPos, card.m_i64Serial), new object[0]);
                // Only the first slot at that position is removed, and the method returns at once.
                this.m_cardBag.RemoveAt(i);
                return;
            }
        }
        // Reached only when no slot has the position; the bag is left unchanged.
        MyDebugger.Log("Cant find such card!", new object[0]);
    }
    public void ChangeCardEquip(ushort targetCard, ushort targetEquip, EQUIPSTREAMEX item)
    {
        for (int i = 0; i < this.m_cardBag.Count; i++)
        {
            if (this.m_cardBag[i].m_ItemPos == targetCard)
            {
                // The slot is read into a local, its equipment entry is set, and the local is
                // written back at index i so the list holds the changed slot.
                CARDSLOTEX value = this.m_cardBag[i];
                // targetEquip indexes EquipStream directly, so it must be below that array's
                // length.
                value.m_Stream.EquipStream[(int)targetEquip] = item;
                this.m_cardBag[i] = value;
                MyDataAnalytics.instance.EquipBaptizeEvent(value.m_Stream.ItemPart.dwCode, item.EquipPart.dwCode);
                return;
            }
        }
        MyDebugger.Log(string.Format("Cant find such a card at pos {0}", targetCard), new object[0]);
    }
    public void CardChange(CARDSLOTEX card)
    {
        for (int i = 0; i < this.m_cardBag.Count; i++)
        {
            if (this.m_cardBag[i].m_ItemPos == card.m_ItemPos)
            {
                this.m_cardBag[i] = card;
                LocalCardStateSaveManager.instance.SetState(card.m_Stream.ItemPart.dwCode);
                // Runs only after a slot was actually replaced.
                MenuSceneUpperUIViewManager.instance.SetZhandouli();
                return;
            }
        }
        // Unlike ItemChange, an unknown position is only logged, never added.
        MyDebugger.Log(string.Format("Cant find such a card at pos {0}", card.m_ItemPos), new object[0]);
    }
    public void ItemChange(ITEMSLOTEX item)
    {
        for (int i = 0; i < this.m_itemBag.Count; i++)
        {
            if (this.m_itemBag[i].m_ItemPos == item.m_ItemPos)
            {
                this.m_itemBag[i] = item;
                return;
            }
        }
        // No slot at this position, so the item is appended; together with the replace above, this
        // keeps one entry per position.
        this.m_itemBag.Add(item);
    }

    public void PlayerGetCards(params CARDSLOTEX[] cards)
    {
        UnityAssert.Assert(cards != null && cards.Length > 0, "Try to add a null array or empty array to cardbag!");
        for (int i = 0; i < cards.Length; i++)
        {
            // Slots whose serial is 0 are neither added nor recorded; for serials 5, 0 and 7, two
            // slots are added.
            if (cards[i].m_Stream.ItemPart.ui64Serial != 0L)
            {
                this.m_cardBag.Add(cards[i]);
                LocalCardStateSaveManager.instance.SetState(cards[i].m_Stream.ItemPart.dwCode);
            }
        }
    }
    public List<PlayerSingleCard> GetPlayerCards()
    {
        List<PlayerSingleCard> list = new List<PlayerSingleCard>();
        for (int i = 0; i < this.m_cardBag.Count; i++)
        {
            // The int argument picks the private index overload, so cards come back in list order.
            list.Add(this.GetPlayerSingleCard(i));
        }
        return list;
    }
    /// <summary>
    /// Searches by bag position, not list index, and returns null when no slot has that position; a
    /// ushort argument picks this overload.
    /// </summary>
    public PlayerSingleCard GetPlayerSingleCard(ushort cardSlot)
    {
        for (int i = 0; i < this.m_cardBag.Count; i++)
        {
            if (this.m_cardBag[i].m_ItemPos == cardSlot)
            {
                return this.GetPlayerSingleCard(i);
            }
        }
        return null;
    }
    private PlayerSingleCard GetPlayerSingleCard(int realIndex)
    {
        UnityAssert.Assert(realIndex >= 0 && realIndex < this.m_cardBag.Count, "The index is not avild!");
        CARDSLOTEX card = this.m_cardBag[realIndex];
        return new PlayerSingleCard(card);
    }
    public static CoreDataManager instance
    {
        get
        {
            // Created on first access; later calls return the same object.
            if (CoreDataManager.m_instance == null)
            {
                CoreDataManager.m_instance = new CoreDataManager();
            }
            return CoreDataManager.m_instance;
        }
    }
}
