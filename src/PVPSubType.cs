/// <summary>
/// The reply to the arena lineup change, which carries the PvP points won.
/// </summary>
public enum PVPSubType : byte
{
    ST_REQ_PVP_SUCCESS = 12,
}
