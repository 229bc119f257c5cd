/// <summary>
/// Results of the PVP ranking list request, where 0 alone means success.
/// </summary>
public enum ePVP_SELECT_LIST_RESULTCODE
{
    RC_DB_CLEINT_PVP_RANKING_PVP_LIST_SUCCESS = 0,
    RC_DB_CLEINT_PVP_RANKING_PVP_LIST_FAILED = 1,
    RC_DB_CLEINT_PVP_RANKING_PVP_LIST_UNKNOW_ERROR = 2,
}
