/*
 * Holds a received packet's header fields, copied from a MessageHeader, and later its body in
 * msgBuffer, which MessageManager fills after decryption, decompression and serial removal.
 */
using System.Collections.Generic;
using System.Net.Sockets;

public class CacheMessage
{
    //通信头
    public ushort m_dwDataLen;
    public byte m_byMsgSettingFlag;
    public byte m_byCATEGORY;
    public byte m_byCONNECTION_PROTOCOL;

    public List<byte> msgBuffer;

    public CacheMessage(MessageHeader _header)
    {
        m_dwDataLen = _header.m_dwDataLen;
        m_byMsgSettingFlag = _header.m_byMsgSettingFlag;
        m_byCATEGORY = _header.m_byCATEGORY;
        m_byCONNECTION_PROTOCOL = _header.m_byCONNECTION_PROTOCOL;
    }
}
