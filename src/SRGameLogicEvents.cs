using System;
using LitJson;

/// <summary>
/// 获取SDK服务器列表返回数据包
/// </summary>
public class ServersListCallBack : EventArgs
{
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="_serverInfos"></param>
    public ServersListCallBack(GameServerInfo[] _serverInfos)
    {
        serverInfos = _serverInfos;
    }
    /// <summary>
    /// 服务器列表
    /// </summary>
    public GameServerInfo[] serverInfos;
}

/// <summary>
/// 返回登录SDK验证TOKEN
/// </summary>
public class VerifySDKTokenCallBack : EventArgs
{
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="_sessionKey"></param>
    public VerifySDKTokenCallBack(string _sessionKey)
    {
        m_szSessionKey = _sessionKey;
    }

    /// <summary>
    /// SessionKey
    /// </summary>
    public string m_szSessionKey;
}

/// <summary>
/// SRP登录结果返回
/// </summary>
public class SRP_LOGIN_ACK_CallBack : EventArgs
{
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="result"></param>
    public SRP_LOGIN_ACK_CallBack(MSG_CA_SRP_LOGIN_ACK result)
    {
        B = result.B;
        g_len = result.g_len;
        g = result.g;
        N_len = result.N_len;
        N = result.N;
        s = result.s;
    }
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="result"></param>
    public SRP_LOGIN_ACK_CallBack(MSG_CA_LOGIN_RECONNECTION_ACK result)
    {
        B = result.B;
        g_len = result.g_len;
        g = result.g;
        N_len = result.N_len;
        N = result.N;
        s = result.s;
    }
    /// <summary>
    /// g_len and N_len are carried beside g and N. Nothing here checks them against the array
    /// lengths.
    /// </summary>
    public byte[] B;
    public byte   g_len;
    public byte[] g;
    public byte   N_len;
    public byte[] N; 
    public byte[] s;
    /// <summary>
    /// Neither constructor sets this field, so it stays null.
    /// </summary>
    public byte[] unk;
}

/// <summary>
/// 第二步登陆
/// </summary>
public class LOGIN_PROOF_CallBack : EventArgs
{
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="_sSessionKeyNumber"></param>
    public LOGIN_PROOF_CallBack(byte[] _sSessionKeyNumber)
    {
        m_sSessionKeyNumber = _sSessionKeyNumber;
    }
    
    /// <summary>
    /// SessionKey
    /// </summary>
    public byte[] m_sSessionKeyNumber;
}
