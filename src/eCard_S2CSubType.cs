/// <summary>
/// Card subtype sent to the client, holding one byte value, 21.
/// </summary>
public enum eCard_S2CSubType : byte
{
    ArmssymbolComposite = 21,
}
