/// <summary>
/// Main types GateConnection switches on: 83 for battle, 89 for other messages.
/// </summary>
public enum Message : byte
{
    eBattle = 83,
    eOther = 89,
}
