/// <summary>
/// Subtype 5 under main 89, the ranking request HandleArena answers with (89,6).
/// </summary>
public enum eOtherMsgType : byte
{
    MSG_CG_OTHER_RANKINGLIST_SYN = 5,
}
