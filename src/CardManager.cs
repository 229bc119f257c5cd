/// <summary>
/// Sends item-type card and item requests to the server. Each method wraps its arguments in one
/// message with its own subtype, starts MessageManager's timer only when the send succeeds, and
/// returns true regardless. Nothing is checked locally before sending.
/// </summary>
public class CardManager 
{
    private static CardManager m_instance = null;
    public static CardManager inatance
    {
        get
        {
            if ( m_instance == null )
            {
                m_instance = new CardManager();
            }
            return m_instance;
        }
    }

    public CardManager()
    {

    }

    #region 武将获得
    /// <summary>
    /// Recruit type, consume type and the bIsNothing flag go into the message unchanged.
    /// </summary>
    public bool CardRecruit(eRecruitCardType rType, eRecruitConsumeType cType, bool bIsNothing)
    {
        bool flag = MessageManager.s_instance.SendMessage( new MSG_CG_ITEM_CARDRECRUIT_SYN(rType, cType, bIsNothing), MSG_TYPE.MSG_TYPE_ITEM, (byte) OperType.SUBTYPE_ITEM_CARDRECRUIT );

        if ( flag )
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }
    #endregion

    #region 卡片吞噬
    public bool CardDevour(ushort target, uint itemCode)
    {
        // The third value in the message is fixed at 1; callers cannot choose it.
        bool flag = MessageManager.s_instance.SendMessage( new MSG_CG_ITEM_CARDDEVOUR_SYN(target, itemCode, 1), MSG_TYPE.MSG_TYPE_ITEM, (byte) OperType.SUBTYPE_ITEM_CARDDEVOUR );

        if ( flag )
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }
    #endregion

    #region 卡片出售
    public bool CardSell(ushort target)
    {
        // Sell, like intensify below, sends only the target value; nothing here asks for
        // confirmation.
        bool flag = MessageManager.s_instance.SendMessage( new MSG_CG_ITEM_CARDSELL_SYN(target), MSG_TYPE.MSG_TYPE_ITEM, (byte) OperType.SUBTYPE_ITEM_CARDSELL );

        if ( flag )
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }
    #endregion

    #region 卡片强化
    public bool CardIntensify(ushort target)
    {
        bool flag = MessageManager.s_instance.SendMessage( new MSG_CG_ITEM_CARDINTENSIFY_SYN(target), MSG_TYPE.MSG_TYPE_ITEM, (byte) OperType.SUBTYPE_ITEM_CARDINTENSIFY );

        if ( flag )
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }
    #endregion

    #region 装备洗炼
    public bool EquipBaptize(ushort targetCard, ushort targetEquip)
    {
        // The card and equipment values travel together in one message, in that order.
        bool bFlag = MessageManager.s_instance.SendMessage(new MSG_CG_ITEM_EQUIPBAPTIZE_SYN(targetCard, targetEquip), MSG_TYPE.MSG_TYPE_ITEM, (byte)OperType.SUBTYPE_ITEM_EQUIPBAPTIZE);

        if ( bFlag )
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }
    #endregion

    #region 武将进阶
    public bool CardRankUp(ushort target, ushort[] materials)
    {
        bool flag = MessageManager.s_instance.SendMessage(new MSG_CG_ITEM_CARDRANKUP_SYN(target), MSG_TYPE.MSG_TYPE_ITEM, (byte)OperType.SUBTYPE_ITEM_CARDRANKUP);

        if ( flag )
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }
    #endregion

    #region 兵符合成
    public bool ArmssymbolComposite(uint target)
    {
        bool flag = MessageManager.s_instance.SendMessage(new MSG_CG_ITEM_ARMSSYMBOLCOMPOSITE_SYN(target), MSG_TYPE.MSG_TYPE_ITEM, (byte)OperType.SUBTYPE_ITEM_ARMSSYMBOLCOMPOSITE);

        if ( flag )
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }
    #endregion

    #region 使用物品
    /// <summary>
    /// num defaults to 1, so UseItem(code) sends a single use of that item code.
    /// </summary>
    public bool UseItem(uint code, ushort num = 1)
    {
        bool flag = MessageManager.s_instance.SendMessage(new MSG_CG_ITEM_USE_SYN(code, num), MSG_TYPE.MSG_TYPE_ITEM, (byte)OperType.SUBTYPE_ITEM_USE);

        if ( flag )
        {
            MessageManager.s_instance.StartTimer();
        }

        return true;
    }
    #endregion
}
