/*
 * Wire header of five bytes, in order: a 16-bit length, then the setting flag, the category and
 * the protocol. It is built for sending and serialized by GetBytes, or parsed from a received byte
 * list through the MSG_BASE constructor and Init.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.Zip.Compression;

using System.Linq;
using System.Net.Sockets;
using UnityEngine;

//通信消息头（5个字节）
public class MessageHeader : MSG_BASE
{
    // 活动操作的主消息号
    public const byte SMSG_ACTIVITY_OPERATE = 87;

    public ushort m_dwDataLen;
    public byte m_byMsgSettingFlag;
    public byte m_byCATEGORY;
    public byte m_byCONNECTION_PROTOCOL;

    public MessageHeader(int _len, MessageSettingFlag _flag, byte _CATEGORY, byte _CONNECTION_PROTOCOL)
    {
        // Convert.ToUInt16 throws OverflowException for a length below 0 or above 65535.
        m_dwDataLen = Convert.ToUInt16(_len);
        m_byMsgSettingFlag = (byte)_flag;
        m_byCATEGORY = _CATEGORY;
        m_byCONNECTION_PROTOCOL = _CONNECTION_PROTOCOL;
    }

    public MessageHeader(List<byte> _bytes) : base(_bytes)
    {
    }

    public override byte[] GetBytes()
    {
        var buffer = new List<byte>();
        buffer.AddRange(GetBytes(m_dwDataLen));
        buffer.Add(m_byMsgSettingFlag);
        buffer.Add(m_byCATEGORY);
        buffer.Add(m_byCONNECTION_PROTOCOL);

        return buffer.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        // Fields are read in the same order that GetBytes writes them.
        m_dwDataLen = GetUInt16(_bytes);
        m_byMsgSettingFlag = GetByte(_bytes);
        m_byCATEGORY = GetByte(_bytes);
        m_byCONNECTION_PROTOCOL = GetByte(_bytes);
    }
}
