/// <summary>
/// Black-market replies under eMessageType.Market.
/// </summary>
public enum eMark_S2CSubType : byte
{
    Fresh = 4,
    Buy = 7,
}
