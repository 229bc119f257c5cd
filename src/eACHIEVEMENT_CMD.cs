/// <summary>
/// Same numbers as eCG_ACHIEVEMENT_PROTOCOL.
/// </summary>
public enum eACHIEVEMENT_CMD : byte
{
    ACHIEVEMENT_C_INIT_ACK = 1,
    ACHIEVEMENT_C_GIVEACHIEVEMENTPRIZE_ACK = 6,
}
