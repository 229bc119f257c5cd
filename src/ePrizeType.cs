/// <summary>
/// Byte-sized prize sources. ePrizeType_None is 0, and ePrizeType_Max, 12, is one past the last
/// real kind, 11.
/// </summary>
public enum ePrizeType : byte
{
    ePrizeType_None = 0,
    ePrizeType_System = 1,
    ePrizeType_Festival = 2,
    ePrizeType_OpenServer = 3,
    ePrizeType_Compensate = 4,
    ePrizeType_Customized = 5,
    ePrizeType_Ach = 6,
    ePrizeType_VIP = 7,
    ePrizeType_FirstRecharge = 8,
    ePrizeType_GM = 9,
    ePrizeType_CDKEY = 10,
    ePrizeType_Recharge = 11,
    ePrizeType_Max = 12,
}
