/// <summary>
/// Channel 83 for battle replies, the main type that HandleBattle sends back.
/// </summary>
public enum ResponseChannel : byte
{
    BATTLE = 83,
}
