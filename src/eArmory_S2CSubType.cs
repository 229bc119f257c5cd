/// <summary>
/// The CDK-use ACK: one below its NAK (89,17).
/// </summary>
public enum eArmory_S2CSubType : byte
{
    changeCard = 16,
}
