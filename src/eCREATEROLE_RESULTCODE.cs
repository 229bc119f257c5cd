/// <summary>
/// Success is 0 and has no member: the role-create handler acts only on the failures, which count
/// up from 1.
/// </summary>
public enum eCREATEROLE_RESULTCODE
{
    RC_ROLE_CREATE_USER_NOEXIST = 1,
    RC_ROLE_CREATE_CHAR_EXIST = 2,
    RC_ROLE_CREATE_NICKNAME_EXIST = 3,
    RC_ROLE_CREATE_NICKNAME_LENGTH_ERROR = 4,
    RC_ROLE_FILTERWORD_ERROR = 5,
    RC_ROLE_CREATE_DB_ERROR = 6,
    RC_ROLE_CREATE_DB_RETVALUE_ERROR = 7,
}
