/// <summary>
/// Prize kinds that the client picks out of the prize list; the same numbers as ePrizeType.
/// </summary>
public enum PrizeTypeEnum : byte
{
    ptVIP = ePrizeType.ePrizeType_VIP,
    ptFirstPay = ePrizeType.ePrizeType_FirstRecharge
}
