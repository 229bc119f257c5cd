/// <summary>
/// CDK and prize-gain results share one range. CDK success is 0; the prize-gain codes (10 on) are
/// all failures, since their success comes as an ACK.
/// </summary>
public enum eGAME_GAIN_PRIZE_RESULTCODE
{
    RC_CDKEY_SUCCESS = 0,
    RC_CDKEY_FAILE = 1,
    RC_CDKEY_NOEXIST = 2,
    RC_CDKEY_ALREADYUSED = 3,
    RC_CDKEY_OVERDUE = 4,
    RC_CDKEY_TIME_NOT_YET = 5,
    RC_CDKEY_BATCH_ERROR = 6,
    RC_CDKEY_BATCH_ONLY_ONCE = 7,
    RC_CDKEY_PRIZEID_ERROR = 8,
    RC_CDKEY_UNKNOW_ERROR = 9,
    RC_GAME_GAIN_PRIZE_FAILED = 10,
    RC_GAME_GAIN_PRIZE_EXIST = 11,
    RC_GAME_GAIN_PRIZE_TIMEOUT = 12,
    RC_GAME_GAIN_PRIZE_EARLY = 13,
    RC_GAME_GAIN_PRIZE_CHECK_FAILED = 14,
    RC_GAME_GAIN_PRIZE_VIP_UNABLE = 15,
    RC_GAME_GAIN_PRIZE_VIP_EARLY = 16,
    RC_GAME_GAIN_PRIZE_VIP_TIMEOUT = 17,
}
