/*
 * Sends the client's activity requests to the server through MessageManager.s_instance, one public
 * method per request kind, all under the SMSG_ACTIVITY_OPERATE header and told apart by a
 * SmallMessageType subtype. Each method builds a request message, sends it, and starts the
 * MessageManager timer only when the send reports success. Every method returns true whatever the
 * send result, so callers learn nothing about delivery from the return value. The shared instance
 * is created on the first read of instance.
 */
using UnityEngine;

public class ActivityManager
{
    public ActivityManager()
    { 
    }
    /// <summary>
    /// Backing store for instance; stays null until the first read of the property.
    /// </summary>
    static ActivityManager m_instance = null;
    /// <summary>
    /// Creates the manager on first access and returns that same object afterwards; the public
    /// constructor still lets other code create separate instances.
    /// </summary>
    static public ActivityManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ActivityManager();
            }
            return m_instance;
        }
    }
    //客户端请求打开活动窗口（包括活动数据）
    public bool InitActivity()
    {
        // Sends a request with no payload, asking for the activity window and its data.
        bool ret = MessageManager.s_instance.SendMessage(new MSG_CG_ACTIVITY_INIT_ACTIVITY_SYN(), MessageHeader.SMSG_ACTIVITY_OPERATE, SmallMessageType.Activity_Init_Activity);
        // The timer starts only after a send that returned true; a failed send leaves the timer
        // untouched.
        if (ret)
        {
            MessageManager.s_instance.StartTimer();
        }
        // True is returned even when ret is false, as in every method of this class.
        return true;
    }
    //请求每日签到
    public bool PlayerSignin(ushort _good)
    {

        // _good goes to the message constructor unchanged; this method applies no range or
        // validity check.
        bool ret = MessageManager.s_instance.SendMessage(new MSG_CG_ACTIVITY_PLAYERSIGNIN_SYN(_good), MessageHeader.SMSG_ACTIVITY_OPERATE, SmallMessageType.Activity_DailySign);
        if (ret)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    //请求领取体力
    public bool LinQuTiLi()
    {

        // Takes no argument: this request message carries no item or slot value.
        bool ret = MessageManager.s_instance.SendMessage(new MSG_CG_ACTIVITY_LINQUTILI_SYN(), MessageHeader.SMSG_ACTIVITY_OPERATE, SmallMessageType.Activity_Getenergy);
        if (ret)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    //请求领取洗星石
    public bool ZhaoCaiJingBao(ushort _good)
    {

        bool ret = MessageManager.s_instance.SendMessage(new MSG_CG_ACTIVITY_ZHAOCAIJINGBAO_SYN(_good), MessageHeader.SMSG_ACTIVITY_OPERATE, SmallMessageType.Activity_Receive_Chanceforwealth);
        if (ret)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    //请求领取 签到福利
    public bool QifuJianghun(ushort _good)
    {

        bool ret = MessageManager.s_instance.SendMessage(new MSG_CG_ACTIVITY_QIFUJIANGHUN_SYN(_good), MessageHeader.SMSG_ACTIVITY_OPERATE, SmallMessageType.Activity_Pray);
        if (ret)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    //请求领取 每日首充
    public bool MeiriShouChong(ushort _good)
    {

        // Pairs MSG_CG_ACTIVITY_JITIANFANLI_SYN with the Activity_EveryDayReward subtype, so
        // changing either one changes what the server receives for this request.
        bool ret = MessageManager.s_instance.SendMessage(new MSG_CG_ACTIVITY_JITIANFANLI_SYN(_good), MessageHeader.SMSG_ACTIVITY_OPERATE, SmallMessageType.Activity_EveryDayReward);
        if (ret)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    //请求领取 今日有礼
    public bool ChongjiLibao(ushort _good)
    {

        // Pairs MSG_CG_ACTIVITY_CHONGJIYOULI_SYN with the Activity_RechargeOfPresents subtype.
        bool ret = MessageManager.s_instance.SendMessage(new MSG_CG_ACTIVITY_CHONGJIYOULI_SYN(_good), MessageHeader.SMSG_ACTIVITY_OPERATE, SmallMessageType.Activity_RechargeOfPresents);
        if (ret)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    //请求领取 连续登陆
    public bool LiandengLibao(ushort _good)
    {

        bool ret = MessageManager.s_instance.SendMessage(new MSG_CG_ACTIVITY_LIANDENGSONGLI_SYN(_good), MessageHeader.SMSG_ACTIVITY_OPERATE, SmallMessageType.Activity_LianDengReward);
        if (ret)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    //请求领取各种奖励
    public bool GetPrize(ushort dwPrizeID)
    {
        // dwPrizeID is declared ushort, so only prize IDs from 0 to 65535 can be sent.
        bool ret = MessageManager.s_instance.SendMessage(new MSG_CG_ACTIVITY_GIVEPRIZE_SYN(dwPrizeID), MessageHeader.SMSG_ACTIVITY_OPERATE, SmallMessageType.Activity_GetPrize);
        if (ret)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    //请求领取七天登录
    public bool LeiJiDengLu(ushort _good)
    {
        // Pairs MSG_CG_ACTIVITY_QITIANDENGLU_SYN with the Activity_SevenDaysLogin subtype.
        bool ret = MessageManager.s_instance.SendMessage(new MSG_CG_ACTIVITY_QITIANDENGLU_SYN(_good), MessageHeader.SMSG_ACTIVITY_OPERATE, SmallMessageType.Activity_SevenDaysLogin);
        if (ret)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }
    //领取累计充值
    public bool LeiJiChongZhi(ushort _good)
    {
        bool ret = MessageManager.s_instance.SendMessage(new MSG_CG_ACTIVITY_LEIJICHONGZHI_SYN(_good), MessageHeader.SMSG_ACTIVITY_OPERATE, SmallMessageType.Activity_CumulativeRecharge);
        if (ret)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }

    //限时兑换
    public bool XianShiDuiHuan(ushort _good)
    {
        // Pairs MSG_CG_ACTIVITY_XIANSHIWUPING_SYN with Activity_LimitedExchange; _good goes into
        // the message as given.
        bool ret = MessageManager.s_instance.SendMessage(new MSG_CG_ACTIVITY_XIANSHIWUPING_SYN(_good), MessageHeader.SMSG_ACTIVITY_OPERATE, SmallMessageType.Activity_LimitedExchange);
        if (ret)
        {
            MessageManager.s_instance.StartTimer();
        }
        return true;
    }



}
