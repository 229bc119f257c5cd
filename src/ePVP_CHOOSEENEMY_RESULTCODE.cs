/// <summary>
/// Results of choosing a PVP enemy: 0 is success, and 1 to 4 are failure reasons.
/// </summary>
public enum ePVP_CHOOSEENEMY_RESULTCODE
{
    RC_DB_CLEINT_ChooseEnemy_SUCCESS = 0,
    RC_DB_CLEINT_ChooseEnemy_FAILED = 1,
    RC_DB_CLEINT_ChooseEnemy_PVPCountLess = 2,
    RC_DB_CLEINT_ChooseEnemy_Your_Ranking_LOW = 3,
    RC_DB_CLEINT_ChooseEnemy_UNKNOW_ERROR = 4,
}
