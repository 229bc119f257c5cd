/// <summary>
/// Unlike the PVP result codes, failure is 0 here and success is 1.
/// </summary>
public enum eTASKPRIZE_RESULTCODE
{
    RC_TASKPRIZE_FAILE = 0,
    RC_TASKPRIZE_SUCCESS = 1,
    RC_TASKPRIZE_NOEXIST = 2,
    RC_TASKPRIZE_NOGAINPRIZE = 3,
}
