/// <summary>
/// Results of querying the PVP list, where 0 alone means success.
/// </summary>
public enum ePVP_QUERY_LIST_RESULTCODE
{
    RC_DB_CLEINT_QUERY_PVP_LIST_SUCCESS = 0,
    RC_DB_CLEINT_QUERY_PVP_LIST_FAILED = 1,
    RC_DB_CLEINT_QUERY_PVP_LIST_UNKNOW_ERROR = 2,
}
