/// <summary>
/// Both members are failure codes, so 0 here means failure and no member means success.
/// </summary>
public enum eREINFORCEMENTS_RESULTCODE
{
    RC_REINFORCEMENTS_FAILE = 0,
    RC_WeiWangREINFORCEMENTS_FAILE = 1,
}
