/// <summary>
/// Byte-sized sub-action kinds 0 to 4. eSYS_ACTION_TYPE_MAX, 5, is one past the last.
/// </summary>
public enum eSysSubActionType : byte
{
    eSYS_ACTION_NONE = 0,
    eSYS_ACTION_NOTIFY = 1,
    eSYS_ACTION_ACTIVITY = 2,
    eSYS_ACTION_NORMAL = 3,
    eSYS_ACTION_NOTIFY_RESERVE = 4,
    eSYS_ACTION_TYPE_MAX = 5,
}
