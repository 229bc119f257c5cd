/// <summary>
/// Sends miscellaneous requests: a gate ping, a nickname change, gift-code use and novice steps.
/// Each method returns true whatever SendMessage reports. All but GatePing start MessageManager's
/// timer after a successful send. NoviceStep sends the same message with the same codes as
/// LoginManager.NoviceStep.
/// </summary>
public class OtherManager
{
    private static OtherManager m_instance = null;
    public static OtherManager inatance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new OtherManager();
            }
            return m_instance;
        }
    }

    public bool GatePing()
    {
        //发送ping请求
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CA_LOGIN_GATEPING_SYN(),
            10,
            24);

        return true;
    }

    /// <summary>
    /// Uses first code 100, as GetOrderSerial in RechargeManager does.
    /// </summary>
    public bool ChangeName(string newName)
    {
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CW_CONNECTION_CHANGE_NICK_NAME_SYN(newName),
            100,
            2);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }


    public bool UseCDK(ulong cdk)
    {
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CG_OTHER_USECDKEY_SYN(cdk),
            89,
            15);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }

    public bool NoviceStep(long step)
    {
        bool b = MessageManager.s_instance.SendMessage(
           new MSG_CG_OTHER_NOVICESTEP_SYN(step),
           89,
           9);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }
}
