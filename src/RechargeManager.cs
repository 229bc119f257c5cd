/// <summary>
/// Sends recharge and order-serial requests through MessageManager, starting its timer after a
/// successful send and returning true in every case.
/// </summary>
public class RechargeManager
{

    private static RechargeManager m_instance = null;
    public static RechargeManager inatance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new RechargeManager();
            }
            return m_instance;
        }
    }

    public bool Recharge(uint m_dwRechargeDiamond)
    {
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CG_OTHER_RECHARGE_SYN(m_dwRechargeDiamond),
            89,
            0);

        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }
    /// <summary>
    /// Called with no argument, the request carries id 0.
    /// </summary>
    public bool GetOrderSerial(ushort _id = 0)
    {
        bool b = MessageManager.s_instance.SendMessage(
           new MSG_CW_CONNECTION_GETORDERSERIAL_SYN(_id),
           100,
           0);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }
}
