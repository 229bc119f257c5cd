/// <summary>
/// Nickname-change result codes: 0 is success, and four other outcomes count up from 1.
/// </summary>
public enum eCLIENT_CHANGE_NICK_NAME
{
    RC_CLIENT_CHANGE_NICK_NAME_SUCCESS = 0,
    RC_CLIENT_CHANGE_NICK_NAME_FAILED = 1,
    RC_CLIENT_CHANGE_NICK_NAME_ILLEGAL = 2,
    RC_CLIENT_CHANGE_NICK_NAME_OVERLAP = 3,
    RC_CLIENT_CHANGE_NICK_NAME_UNKNOW = 4,
}
