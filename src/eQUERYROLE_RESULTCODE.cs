/// <summary>
/// Results of a role query. 0 is the found case and 2 a database return error.
/// </summary>
public enum eQUERYROLE_RESULTCODE
{
    RC_ROLE_QUERY_FIND_SUCC = 0,
    RC_ROLE_QUERY_NEWPLAYER = 1,
    RC_ROLE_QUERY_DB_RETVALUE_ERROR = 2,
}
