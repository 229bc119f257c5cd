/*
 * Wraps mail replies as event arguments and sends mail requests. MailDetalCallBack copies an
 * opened mail's details and builds card and item objects from static data by ID, MailPriceResponse
 * converts prize card and item slots, and MailManager sends title list, open, claim, delete-one
 * and delete-all requests through MessageManager, starting its timer only when a send succeeds.
 */
using System;




public class MailDetalCallBack : EventArgs
{
    public MailDetailInfo m_sMailInfo;
    public UInt32 m_dwDiamond;
    public UInt32 m_dwMoney;
    public UInt32 m_dwFriendPoint;
    public UInt32 m_dwPVPPoint;
    public UInt32 m_dwSoulPoint;
    public PlayerSingleCard[] m_arrCards;
    public PlayerSingleItem[] m_arrItems;

    public MailDetalCallBack( MSG_CG_MAIL_OPENONEMAIL_ACK _info )
    {
        m_sMailInfo = _info.m_sMailDetailInfo;
        m_dwDiamond = _info.m_dwDiamond;
        m_dwMoney = _info.m_dwMoney;
        m_dwFriendPoint = _info.m_dwFriendPoint;
        m_dwPVPPoint = _info.m_dwPVPPoint;
        m_dwSoulPoint = _info.m_dwSoulPoint;

        // Array sizes come from the packet counts, not the packet arrays' lengths, so each packet
        // array must have at least that many entries and any extra are skipped.
        m_arrCards = new PlayerSingleCard[_info.m_byCardCount];
        for( int i = 0 ; i < m_arrCards.Length ; i++ )
        {
            // Each card is looked up in m_dicCards by ID and built with exp and plus both 0; every
            // ID must be a key there.
            m_arrCards[i] = new PlayerSingleCard(CoreStaticDataManager.instance.m_dicCards[_info.m_arrCards[i].m_dwId], 0, 0);
        }
        m_arrItems = new PlayerSingleItem[_info.m_byItemCount];
        for (int i = 0; i < m_arrItems.Length; i++)
        {
            // Items come from m_dicItems by ID, with the packet's m_wNum as the count.
            m_arrItems[i] = new PlayerSingleItem(CoreStaticDataManager.instance.m_dicItems[_info.m_arrItems[i].m_dwId], _info.m_arrItems[i].m_wNum);
        }
    }
}

public class MailPriceResponse : EventArgs
{
    public UInt32 m_dwDiamond;
    public UInt32 m_dwMoney;
    public UInt32 m_dwFriendlyPoint;
    public UInt32 m_dwSoulPoint;
    public UInt32 m_dwPvpPoint;
    public PlayerSingleCard[] m_arrCards;
    public PlayerSingleItem[] m_arrItems;
    /// <summary>
    /// Argument order is money, diamond, friend point, soul point, PVP point, which differs from
    /// PrizeGetPriceResponse and PayGetPriceResponse.
    /// </summary>
    public MailPriceResponse( uint dwMoney, uint dwDiamond, uint fPoint, uint sPoint, uint pvpPoint, CARDSLOTEX[] cards, ITEMSLOTEX[] items, int[] itemsNum )
    {
        m_dwMoney = dwMoney;
        m_dwDiamond = dwDiamond;
        m_dwFriendlyPoint = fPoint;
        m_dwSoulPoint = sPoint;
        m_dwPvpPoint = pvpPoint;
        m_arrCards = new PlayerSingleCard[cards.Length];
        for (int i = 0; i < m_arrCards.Length; i++)
        {
            m_arrCards[i] = new PlayerSingleCard(cards[i]);
        }
        m_arrItems = new PlayerSingleItem[items.Length];
        for (int i = 0; i < m_arrItems.Length; i++)
        {
            // itemsNum must be at least as long as items; each count is narrowed to UInt16.
            m_arrItems[i] = new PlayerSingleItem(items[i].m_Stream.ItemPart.dwCode, (UInt16)itemsNum[i]);
        }
    }
}


public class MailManager
{
    public MailManager() { }
    static MailManager m_instance = null;
    /// <summary>
    /// Created on first access; no mail state is stored in this class.
    /// </summary>
    public static MailManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MailManager();
            }
            return m_instance;
        }
    }

    public bool MailTitleListQuery()
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_MAIL_TITLELIST_QUERY_SYN(), (byte)eMsgType.MSG_CATEGORY_MAIL, (byte)eMailMsgType.MSG_CG_MAIL_TITLELIST_QUERY_SYN);
        if ( bSendSuccess )
        {
            MessageManager.s_instance.StartTimer();
        }
        // Returns true even if the send failed; only the timer start depends on the result.
        return true;
    }

    public bool MailOneMail(uint dwMailID)
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_MAIL_OPENONEMAIL_SYN(dwMailID), (byte)eMsgType.MSG_CATEGORY_MAIL, (byte)eMailMsgType.MSG_CG_MAIL_OPENONEMAIL_SYN);
        if ( bSendSuccess )
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    public bool MailGivePrize(uint dwMailID)
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_MAIL_GIVEPRIZE_SYN(dwMailID), (byte)eMsgType.MSG_CATEGORY_MAIL, (byte)eMailMsgType.MSG_CG_MAIL_GIVEPRIZE_SYN);
        if ( bSendSuccess )
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    /// <summary>
    /// Deletes by dwMailID, while MailDeleteAllMail sends its request with no ID.
    /// </summary>
    public bool MailDeleteOneMail(uint dwMailID)
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_MAIL_DELETEONEMAIL_SYN(dwMailID), (byte)eMsgType.MSG_CATEGORY_MAIL, (byte)eMailMsgType.MSG_CG_MAIL_DELETEONEMAIL_SYN);
        if ( bSendSuccess )
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    public bool MailDeleteAllMail()
    {
        bool bSendSuccess = MessageManager.s_instance.SendMessage(new MSG_CG_MAIL_DELETEALLMAIL_SYN(), (byte)eMsgType.MSG_CATEGORY_MAIL, (byte)eMailMsgType.MSG_CG_MAIL_DELETEALLMAIL_SYN);
        if (bSendSuccess)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
}
