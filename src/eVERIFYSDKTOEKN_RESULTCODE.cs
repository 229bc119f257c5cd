/// <summary>
/// Result codes for checking a login token with a channel's service. 0 means no result, 1 an error
/// common to all channels, and 43, the MAX member, is one past the last code. Codes 2 to 42 come in
/// groups, one group per channel, and each group has its own success code: 2, 11, 17, 22, 26, 31,
/// 32, 34, 37, 39 and 41. Success therefore cannot be tested against a single value. Order inside a
/// group varies too, since groups 10–16 and 30–31 list a failure before their success code.
/// </summary>
public enum eVERIFYSDKTOEKN_RESULTCODE
{
    RC_LOGIN_VERIFYSDKTOEKN_RESULTCODE_NONE = 0,
    RC_LOGIN_SDK_TOKEN_CHCEK_RESULT_TOKEN_UNKNOW_ERROR = 1,
    RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_TOKEN_SUCCESS = 2,
    RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_PARAM_ERROR = 3,
    RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_TOKEN_INVALID = 4,
    RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_SERVER_BUSY = 5,
    RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_APP_INVALID = 6,
    RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_SIGN_INVALID = 7,
    RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_ACCOUNT_UNEXIST = 8,
    RC_LOGIN_KUAIYONG_TOKEN_CHCEK_RESULT_UNKNOW_ERROR = 9,
    RC_LOGIN_Token_Check_Result_91_Failed = 10,
    RC_LOGIN_Token_Check_Result_91_Token_Success = 11,
    RC_LOGIN_Token_Check_Result_91_AppId_Invalid = 12,
    RC_LOGIN_Token_Check_Result_91_Act_Invalid = 13,
    RC_LOGIN_Token_Check_Result_91_Param_Invalid = 14,
    RC_LOGIN_Token_Check_Result_91_Sign_Invalid = 15,
    RC_LOGIN_Token_Check_Result_91_SessionId_Invalid = 16,
    RC_LOGIN_Token_Check_Result_XY_Success = 17,
    RC_LOGIN_Token_Check_Result_XY_Uid_NotNull = 18,
    RC_LOGIN_Token_Check_Result_XY_Less_Appid = 19,
    RC_LOGIN_Token_Check_Result_XY_Token_TimeOut = 20,
    RC_LOGIN_Token_Check_Result_XY_Check_Faild = 21,
    RC_LOGIN_Token_Check_Result_I4_Success = 22,
    RC_LOGIN_Token_Check_Result_I4_Token_Invalid = 23,
    RC_LOGIN_Token_Check_Result_I4_User_NotExist = 24,
    RC_LOGIN_Token_Check_Result_I4_Session_Timeout = 25,
    RC_LOGIN_Token_Check_Result_PP_Success = 26,
    RC_LOGIN_Token_Check_Result_PP_Param_Error = 27,
    RC_LOGIN_Token_Check_Result_PP_User_NotLogin = 28,
    RC_LOGIN_Token_Check_Result_PP_Net_Busy = 29,
    RC_LOGIN_Token_Check_Result_HaiMa_Failed = 30,
    RC_LOGIN_Token_Check_Result_HaiMa_Success = 31,
    RC_LOGIN_Token_Check_Result_KuaiFa_Success = 32,
    RC_LOGIN_Token_Check_Result_KuaiFa_Failed = 33,
    RC_LOGIN_Token_Check_Result_TB_Success = 34,
    RC_LOGIN_Token_Check_Result_TB_Timeout = 35,
    RC_LOGIN_Token_Check_Result_TB_Failed = 36,
    RC_LOGIN_Token_Check_Result_ITOOLS_Success = 37,
    RC_LOGIN_Token_Check_Result_ITOOLS_Failed = 38,
    RC_LOGIN_Token_Check_Result_HT_Success = 39,
    RC_LOGIN_Token_Check_Result_HT_Failed = 40,
    RC_LOGIN_Token_Check_Result_PJ_Success = 41,
    RC_LOGIN_Token_Check_Result_PJ_Failed = 42,
    RC_LOGIN_VERIFYSDKTOEKN_RESULTCODE_MAX = 43,
}
