/*
 * Login handshake messages: the client's version triple, the SDK token check, and the session-key
 * login requests. Requests carry their own GetBytes and Init and use fixed-width strings, so every
 * message of one type has the same length. Replies that only report a result derive from
 * CG_RESULT_MSG_BASE and add no fields. Strings are padded with zero bytes to their width when
 * written, and trimmed of padding and whitespace when read.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Three uint parts, 12 bytes on the wire. For example, (1, 2, 3) becomes 01 00 00 00 02 00 00 00
/// 03 00 00 00 on a little-endian machine.
/// </summary>
public class VersionInfo : MSG_BASE
{
    public uint nVerMajor;
    public uint nVersion;
    public uint nVerPatch;

    public VersionInfo(List<byte> _bytes) : base(_bytes) { }

    public VersionInfo(uint _ver1, uint _ver2, uint _ver3)
    {
        nVerMajor = _ver1;
        nVersion = _ver2;
        nVerPatch = _ver3;
    }

    public override byte[] GetBytes()
    {
        List<byte> pMsgBytes = new List<byte>();
        pMsgBytes.AddRange(GetBytes(nVerMajor));
        pMsgBytes.AddRange(GetBytes(nVersion));
        pMsgBytes.AddRange(GetBytes(nVerPatch));
        return pMsgBytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        nVerMajor = GetUInt32(_bytes);
        nVersion = GetUInt32(_bytes);
        nVerPatch = GetUInt32(_bytes);
    }
}

//版本验证同步消息类
public class MSG_CA_VERSION_VERIFY_SYN : MSG_BASE
{
    /// <summary>
    /// The body is exactly the nested VersionInfo bytes, with nothing before or after them.
    /// </summary>
    public VersionInfo m_tagVersionInfo;

    public MSG_CA_VERSION_VERIFY_SYN(uint _ver1, uint _ver2, uint _ver3)
    {
        m_tagVersionInfo = new VersionInfo(_ver1, _ver2, _ver3);
    }

    public MSG_CA_VERSION_VERIFY_SYN(List<byte> _bytes) : base(_bytes) { }

    protected override void Init(List<byte> _bytes)
    {
        // VersionInfo reads its 12 bytes from the front of the same list.
        m_tagVersionInfo = new VersionInfo(_bytes);
    }

    public override byte[] GetBytes()
    {
        List<byte> pMsgBytes = new List<byte>();

        pMsgBytes.AddRange(m_tagVersionInfo.GetBytes());
        return pMsgBytes.ToArray();
    }
}

//版本验证反馈消息类
public class MSG_CA_VERSION_VERIFY_ACK : CG_RESULT_MSG_BASE
{
    public MSG_CA_VERSION_VERIFY_ACK(List<byte> _bytes) : base(_bytes) { }
}

//账号sdk验证请求同步消息类
public class MSG_CA_VERIFY_SDK_TOKEN_SYN : MSG_BASE
{
    /// <summary>
    /// Holds the eToken_Channel value narrowed to a byte by the constructor.
    /// </summary>
    public byte m_byToken_Channel;
    public string m_szToken;
    public string m_szGuid;
    public string m_szAccount;

    public MSG_CA_VERIFY_SDK_TOKEN_SYN(eToken_Channel _Channel, string _token, string _guid, string _account)
    {
        this.m_byToken_Channel = (byte)_Channel;
        this.m_szToken = _token;
        this.m_szGuid = _guid;
        this.m_szAccount = _account;
    }

    public MSG_CA_VERIFY_SDK_TOKEN_SYN(List<byte> _bytes) : base(_bytes) { }

    /// <summary>
    /// Layout: one channel byte, then the token in CONST_DATA.MAX_SDK_TOKEN bytes, then two 40-byte
    /// fields. The 40 is written literally here and in GetBytes, and the two must stay in step.
    /// </summary>
    protected override void Init(List<byte> _bytes)
    {
        this.m_byToken_Channel = GetByte(_bytes);
        this.m_szToken = GetString(_bytes, CONST_DATA.MAX_SDK_TOKEN);
        this.m_szGuid = GetString(_bytes, 40);
        this.m_szAccount = GetString(_bytes, 40);
    }

    /// <summary>
    /// Each string must encode to no more than its width in UTF-8, or the padding helper throws;
    /// shorter strings are zero-filled.
    /// </summary>
    public override byte[] GetBytes()
    {
        List<byte> pMsgBytes = new List<byte>();
        pMsgBytes.Add(m_byToken_Channel);
        pMsgBytes.AddRange(GetBytes(this.m_szToken, CONST_DATA.MAX_SDK_TOKEN));
        pMsgBytes.AddRange(GetBytes(this.m_szGuid, 40));
        pMsgBytes.AddRange(GetBytes(this.m_szAccount, 40));
        return pMsgBytes.ToArray();
    }
}

//账号sdk验证反馈成功消息类
public class MSG_CA_VERIFY_SDK_TOKEN_ACK : MSG_BASE
{
    /// <summary>
    /// Filled from a fixed CONST_DATA.MAX_SESSIONKEY-byte field, the same width the login requests
    /// below use for their session key.
    /// </summary>
    public string m_szSessionKey;

    public MSG_CA_VERIFY_SDK_TOKEN_ACK(List<byte> _bytes) : base(_bytes) { }

    protected override void Init(List<byte> _bytes)
    {
        this.m_szSessionKey = GetString(_bytes, CONST_DATA.MAX_SESSIONKEY);
    }

    public override byte[] GetBytes()
    {
        List<byte> pMsgBytes = new List<byte>();
        pMsgBytes.AddRange(GetBytes(this.m_szSessionKey, CONST_DATA.MAX_SESSIONKEY));
        return pMsgBytes.ToArray();
    }
}

//账号sdk验证反馈失败消息类
public class MSG_CA_VERIFY_SDK_TOKEN_NAK : CG_RESULT_MSG_BASE
{
    public MSG_CA_VERIFY_SDK_TOKEN_NAK(List<byte> _bytes) : base(_bytes) { }
}

//账号验证请求登录、重连请求同步消息
public class MSG_CA_LOGIN_SYN : MSG_BASE
{
    public byte m_byToken_Channel;
    public string m_szSessionKey;

    /// <summary>
    /// The channel defaults to eToken_Channel_Default when the caller gives none.
    /// </summary>
    public MSG_CA_LOGIN_SYN(string _sessionKey, eToken_Channel _channel = eToken_Channel.eToken_Channel_Default)
    {
        this.m_szSessionKey = _sessionKey;
        this.m_byToken_Channel = (byte)_channel;
    }
    public MSG_CA_LOGIN_SYN(List<byte> _bytes) : base(_bytes) { }

    /// <summary>
    /// Channel byte first, then the session key padded to CONST_DATA.MAX_SESSIONKEY bytes. This is
    /// the same layout as MSG_CA_SRP_LOGIN_SYN.
    /// </summary>
    public override byte[] GetBytes()
    {
        List<byte> pMsgBytes = new List<byte>();
        pMsgBytes.Add(m_byToken_Channel);
        pMsgBytes.AddRange(GetBytes(this.m_szSessionKey, CONST_DATA.MAX_SESSIONKEY));
        return pMsgBytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        this.m_byToken_Channel = GetByte(_bytes);
        this.m_szSessionKey = GetString(_bytes, CONST_DATA.MAX_SESSIONKEY);
    }
}

//账号验证请求登录反馈消息
public class MSG_CA_LOGIN_ACK : CG_RESULT_MSG_BASE
{
    public MSG_CA_LOGIN_ACK(List<byte> _bytes) : base(_bytes) { }
}

//账号验证请求登录、重连请求同步消息
public class MSG_CA_SRP_LOGIN_SYN : MSG_BASE
{
    public byte m_byChannel;
    public string m_szSessionKey;
    public MSG_CA_SRP_LOGIN_SYN(string _szSessionKey, eToken_Channel _byChannel = eToken_Channel.eToken_Channel_Default)
    {
        this.m_byChannel = (byte)_byChannel;
        this.m_szSessionKey = _szSessionKey;
    }

    public MSG_CA_SRP_LOGIN_SYN(List<byte> _bytes) : base(_bytes) { }

    /// <summary>
    /// Same wire layout as MSG_CA_LOGIN_SYN: one channel byte followed by the fixed-width session
    /// key.
    /// </summary>
    public override byte[] GetBytes()
    {
        List<byte> pMsgBytes = new List<byte>();
        pMsgBytes.Add(m_byChannel);
        pMsgBytes.AddRange(GetBytes(m_szSessionKey, CONST_DATA.MAX_SESSIONKEY));
        return pMsgBytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        this.m_byChannel = GetByte(_bytes);
        this.m_szSessionKey = GetString(_bytes, CONST_DATA.MAX_SESSIONKEY);
    }
}
