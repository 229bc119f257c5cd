/// <summary>
/// Sends store purchase, refresh and card-inventory requests through MessageManager. Each method
/// sends one message with fixed codes and starts the timer only after a successful send. It returns
/// true regardless, so a failed send shows only as the timer not starting. Four methods use first
/// code 85 with different second codes, while OpenCardInventory uses 81 and 26.
/// </summary>
public class MarketManager
{

    private static MarketManager m_instance = null;
    public static MarketManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MarketManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 购买阴间商城物品
    /// </summary>
    /// <param name="wGoodsID"></param>
    /// <returns></returns>
    public bool BuyStroe(ushort wGoodsID)
    {
        // wGoodsID goes into the message as given, with no check against any local goods list.
        bool b = MessageManager.s_instance.SendMessage(new MSG_CG_STORE_BUYSTORE_SYN(wGoodsID), 85, 0);
        if (b)
            MessageManager.s_instance.StartTimer();

        return true;
    }

    /// <summary>
    /// 购买摸金校尉物品
    /// </summary>
    /// <param name="wGoodsID"></param>
    /// <returns></returns>
    public bool BuyBlackMarket(ushort wGoodsID)
    {
        // Differs from BuyStroe only in the message type and the second code, 6 instead of 0.
        bool b = MessageManager.s_instance.SendMessage(new MSG_CG_STORE_BUYBLACKMARKET_SYN(wGoodsID), 85, 6);
        if (b)
            MessageManager.s_instance.StartTimer();

        return true;
    }

    /// <summary>
    /// 开启卡牌库存包卡牌
    /// </summary>
    /// <returns></returns>
    public bool OpenCardInventory()
    {
        // The message carries no arguments, so it needs no goods id.
        bool b = MessageManager.s_instance.SendMessage(new MSG_CG_ITEM_OPENCARDINVENTORY_SYN(), 81, 26);
        if (b)
            MessageManager.s_instance.StartTimer();

        return true;
    }

    /// <summary>
    /// 强制刷新摸金校尉物品列表
    /// </summary>
    /// <returns></returns>
    public bool RefreshBlackMarket()
    {
        bool b = MessageManager.s_instance.SendMessage(new MSG_CG_STORE_REFRESHBLACKMARKET_SYN(), 85, 3);
        if (b)
            MessageManager.s_instance.StartTimer();

        return true;
    }

    /// <summary>
    /// 过关斩将碎片物品列表
    /// </summary>
    /// <param name="wGoodsID"></param>
    /// <returns></returns>
    public bool BuyGuoGuanZhanJiang(ushort wGoodsID)
    {
        // Same pattern again, with this store's message type and second code 9.
        bool b = MessageManager.s_instance.SendMessage(new MSG_CG_STORE_BUYGUOGUANZHANJIANG_SYN(wGoodsID), 85, 9);
        if (b)
            MessageManager.s_instance.StartTimer();

        return true;
    }
}
