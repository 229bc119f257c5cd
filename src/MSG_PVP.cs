/// <summary>
/// The member MSG_PVP is the arena category; the others are its replies.
/// </summary>
public enum MSG_PVP : byte
{
    MSG_PVP = 88,
    MPPVP_QUERY_PLAYER_ACK = 4,
    MPPVP_OVERBATTLE_ACK = 7,
    MPPVP_BUYTIMES_ACK = 9,
    MPPVP_GETRANK_INFO_ACK = 15,
}
