/// <summary>
/// Only the failure the server-select NAK reports is named; 0 stays free for success.
/// </summary>
public enum eCLIENT_RESULTCODE
{
    RC_GATE_LOGIN_GAMESERVER_SELECTED_ERROR = 1,
}
