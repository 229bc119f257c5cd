/// <summary>
/// Main message type 88, the PvP channel that GateConnection.HandleArena switches on.
/// </summary>
public enum MainType : byte
{
    MT_PVP = 88,
}
