/// <summary>
/// Message categories (first byte of the pair) for the activity and achievement replies.
/// </summary>
public enum eMSG_TYPE : byte
{
    MSG_TYPE_ACTIVITY = 87,
    MSG_TYPE_ACHIEVEMENT = 91,
}
