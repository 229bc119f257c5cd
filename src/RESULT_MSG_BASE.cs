/*
 * Three abstract result bases with the same body: one four-byte int result code, written by
 * GetBytes and read by Init. Replies such as MSG_CA_LOGIN_ACK derive from one of them and add
 * nothing, so their whole body is those four bytes. These bases have only the list constructor, so
 * they are built from received data.
 */
using UnityEngine;
using System.Collections.Generic;

//通用返回结果消息
public abstract class RESULT_MSG_BASE : MSG_BASE
{
    /// <summary>
    /// Read from the first four bytes of the body, in the platform's byte order.
    /// </summary>
    public int m_iResultCode;
    public RESULT_MSG_BASE(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> pMsgBytes = new List<byte>();
        pMsgBytes.AddRange(GetBytes(this.m_iResultCode));

        return pMsgBytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        this.m_iResultCode = GetInt32(_bytes);
    }
}

//任何CG消息通用返回结果消息
public abstract class CG_RESULT_MSG_BASE : MSG_BASE
{
    public int m_iResultCode;
    public CG_RESULT_MSG_BASE(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> pMsgBytes = new List<byte>();
        pMsgBytes.AddRange(GetBytes(this.m_iResultCode));

        return pMsgBytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        this.m_iResultCode = GetInt32(_bytes);
    }
}

//任何CG客户端同步服务端反馈消息通用返回结果消息
public abstract class CG_ACK_RESULT_MSG_BASE : MSG_BASE
{
    public int m_iResultCode;
    public CG_ACK_RESULT_MSG_BASE(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> pMsgBytes = new List<byte>();
        pMsgBytes.AddRange(GetBytes(this.m_iResultCode));

        return pMsgBytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        this.m_iResultCode = GetInt32(_bytes);
    }
}
