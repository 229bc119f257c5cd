/// <summary>
/// Byte-sized notice display modes starting at 1, so 0 matches no member.
/// </summary>
public enum eSysNotifyShowType : byte
{
    eSNS_TYPE_CHAT = 1,
    eSNS_TYPE_RUN = 2,
}
