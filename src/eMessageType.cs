/// <summary>
/// Categories for the e*_S2CSubType replies. Armory is the "other" category (89), where the
/// CDK reply is.
/// </summary>
public enum eMessageType : byte
{
    Card = 81,
    Task = 84,
    Market = 85,
    Armory = 89,
}
