/// <summary>
/// Same numbers as eCG_ACHIEVEMENT_PROTOCOL.
/// </summary>
public enum eAchievementType : byte
{
    MSG_CG_ACHIEVEMENT_INIT_SYN = 0,
    MSG_CG_ACHIEVEMENT_GIVEACHIEVEMENTPRIZE_SYN = 5,
}
