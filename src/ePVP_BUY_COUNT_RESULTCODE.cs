/// <summary>
/// Results of buying PVP counts: 0 is success, 1 a general failure, and 2 to 5 specific reasons.
/// </summary>
public enum ePVP_BUY_COUNT_RESULTCODE
{
    RC_DB_CLEINT_PVPBuyCount_SUCCESS = 0,
    RC_DB_CLEINT_PVPBuyCount_FAILED = 1,
    RC_DB_CLEINT_PVPBuyCount_MAX = 2,
    RC_DB_CLEINT_PVPBuyCount_PVPCountMore = 3,
    RC_DB_CLEINT_PVPBuyCount_DiamondLess = 4,
    RC_DB_CLEINT_PVPBuyCount_UNKNOW_ERROR = 5,
}
