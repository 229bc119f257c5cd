/// <summary>
/// SectionRet is the battle category and OverSection the battle-over ACK.
/// </summary>
public enum GameProtocol : byte
{
    SectionRet = 83,
    OverSection = 27,
}
