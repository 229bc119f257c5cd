/// <summary>
/// Activity requests sent under MessageHeader.SMSG_ACTIVITY_OPERATE (87). Constants, not an enum:
/// SendMessage takes them as bytes without a cast. Each is one below the ACK that answers it; the
/// prize request is 35 because 34 is the shared PRIZE_ERROR_NAK.
/// </summary>
public static class SmallMessageType
{
    public const byte Activity_Init_Activity = 2;
    public const byte Activity_Getenergy = 14;
    public const byte Activity_DailySign = 16;
    public const byte Activity_Receive_Chanceforwealth = 18;
    public const byte Activity_Pray = 20;
    public const byte Activity_EveryDayReward = 22;
    public const byte Activity_LianDengReward = 24;
    public const byte Activity_RechargeOfPresents = 26;
    public const byte Activity_LimitedExchange = 28;
    public const byte Activity_SevenDaysLogin = 30;
    public const byte Activity_CumulativeRecharge = 32;
    public const byte Activity_GetPrize = 35;
}
