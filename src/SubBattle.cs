/// <summary>
/// Battle subtypes matching the replies to revive (83,23) and kit use (83,25).
/// </summary>
public enum SubBattle : byte
{
    eGameRevive = 23,
    eUseKit = 25,
}
