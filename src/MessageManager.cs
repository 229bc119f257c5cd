/*
 * Frames, encrypts and sends game packets, and reassembles incoming ones byte by byte. Outgoing
 * bodies get a 4-byte serial prefix and a 5-byte MessageHeader; categories 80 and above are
 * RC4-encrypted with AutoReConnect's key and cached so ReSentCachedMessage can replay them after a
 * reconnect. SocketTookKit feeds each received byte to OnByteReceived, which parses the header
 * after five bytes and then collects the body. StoreMessage then decrypts and inflates it, strips
 * the serial and dispatches by MakeWord(category, protocol). StartTimer arms a two-stage timeout
 * that shows FengHuoLun and then offers reconnection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.Zip.Compression;

using System.Linq;
using System.Text;
using System.Net.Sockets;
using UnityEngine;

public class MessageManager
{
	/// <summary>
	/// 消息头字节长度
	/// </summary>
    private const int c_iMsgHeaderLength = 5;

	#region 常量
	/// <summary>
	/// 风火轮出现的时间
	/// </summary>
    private const int c_iFenghuolunTimer = 2;
	/// <summary>
	/// 弹出游戏中断的时间
	/// </summary>
    private const int c_iOfflineTimer = 13;
	#endregion

	/// <summary>
	/// 命令的流水号
	/// </summary>
	public static uint s_dwMsgSerial;
	
	/// <summary>
	/// 剩余需要读取的字节
	/// </summary>
    private int m_iMsgByteLeft = 0;
    /// <summary>
    /// Holds the bytes of the current header or body; it is cleared once the header is parsed and
    /// again after dispatch.
    /// </summary>
    private List<byte> m_listReceivedMessage = new List<byte>();
    private CacheMessage m_messageReceiving;

	/// <summary>
	/// 缓存用来断线重连的包
	/// </summary>
    private byte[] m_arrCachedLastMsg;
    /// <summary>
    /// Header of the last category 80+ send. ReSentCachedMessage reuses and flags this same object,
    /// and it stays null until such a send happens.
    /// </summary>
    private MessageHeader m_cCachedHeader;

	/// <summary>
	/// 超时计时器 双计时器
	/// </summary>
    private MyTwoTimesTimer m_timer = null;


	/// <summary>
	/// 当服务器回复时的事件
	/// </summary>
    public Dictionary<UInt16, System.Action<CacheMessage>> m_onMessageReceived = new Dictionary<ushort, Action<CacheMessage>>();

    public Dictionary<UInt16, System.Action> m_onGuideMessage = new Dictionary<ushort, Action>();
    #region 单例
    private static MessageManager m_instance = null;
    public static MessageManager s_instance
    {
        get
        {
            if (m_instance == null)
            {
                // Creating the singleton also hooks OnByteReceived into SocketTookKit, so no bytes
                // are consumed until this property has been read once; SocketConnect reads it
                // before opening the socket.
                m_instance = new MessageManager();
                //并绑定处理消息的代理
                SocketTookKit.s_instance.m_OnMessageReceive = m_instance.OnByteReceived;
            }
            return m_instance;
        }
    }

    public bool m_bWaiting 
    {
        get { return m_timer != null && m_timer.IsRunning; }
    }

    public bool m_bReceiving 
    {
        // Nonzero while a packet is partly read: negative during the header and positive during
        // the body.
        get { return m_iMsgByteLeft != 0; }
    }

    #endregion

    /// <summary>
    /// 发送消息
    /// </summary>
    public bool SendMessage(MSG_BASE msgObject, byte _CATEGORY, byte _CONNECTION_PROTOCOL)
    {
        var buffer = new List<byte>();
        buffer.AddRange(BitConverter.GetBytes(s_dwMsgSerial));
        buffer.AddRange(msgObject.GetBytes());
        var arrMsg = buffer.ToArray();
        // Categories 80 and above are flagged encrypted and cached for resend; GetMessageBytes
        // sets the real length.
        MessageHeader header = new MessageHeader(0, _CATEGORY >= 80 ? MessageSettingFlag.ISENCRYPTED : MessageSettingFlag.NONE, _CATEGORY, _CONNECTION_PROTOCOL);
        if (_CATEGORY >= 80)
        {
            m_arrCachedLastMsg = arrMsg;
            m_cCachedHeader = header;
        }

        return SendMessage(GetMessageBytes(header, arrMsg));
    }

    public bool SendMessage(byte[] bytes)
    {
        bool ret = SocketTookKit.s_instance.SendMessage(bytes);
        if (!ret)
        {
            ClientOffLine();
        }
        return ret;
    }

    //获取消息的byte数组
    private byte[] GetMessageBytes(MessageHeader _header,byte[] _msg)
    {

        byte[] encryptedMsg;

        if ((_header.m_byMsgSettingFlag & 2) == 2)
        {
            encryptedMsg = MessageEncryptAndDecrypt(_msg);
        }
        else
        {
            encryptedMsg = _msg;
        }
        
        //设置包头的包长，除去包长本身的两个字节
        _header.m_dwDataLen = (ushort)((encryptedMsg.Length) + 5 - 2);

        // The header length set just above counts everything after the two length bytes, so a
        // 20-byte body gives 20 + 5 - 2 = 23.
        var buffer = new List<byte>();
        buffer.AddRange(_header.GetBytes());
        buffer.AddRange(encryptedMsg);
        return buffer.ToArray();

    }

    //消息加密解密
    private byte[] MessageEncryptAndDecrypt(byte[] msg)
    {
        // The same call serves both directions, since RC4 encryption and decryption apply the same
        // keystream. The key is read on each call, so it follows the latest m_sSessionKeyNumber.
        byte[] key = AutoReConnect.instance.m_sSessionKeyNumber;

        return RC4.Encrypt(key, msg);
    }

    /// <summary>
    /// 每次有字节非阻塞地传入
    /// </summary>
    /// <param name="_byTemp"></param>
    private void OnByteReceived(byte _byTemp)
    {
        m_listReceivedMessage.Add(_byTemp);
        m_iMsgByteLeft--;

        //如果读完了前五个字节,读取包头
        if (m_iMsgByteLeft == -c_iMsgHeaderLength)
        {
            CheckMessageHeader();
        }
        //如果读完了所有，客户端解析包体
        if (m_iMsgByteLeft == 0)
        {
            // Runs when the body count from CheckMessageHeader reaches zero; for an empty body it
            // runs in the same call that parsed the header.
            StoreMessage();
        }
    }

    void CheckMessageHeader()
    {
        try
        {
            var header = new MessageHeader(m_listReceivedMessage);
            m_messageReceiving = new CacheMessage(header);
            m_listReceivedMessage.Clear();
            // m_dwDataLen counts from after its own two bytes, so a header value of 23 leaves 23 +
            // 2 - 5 = 20 body bytes to read.
            m_iMsgByteLeft = header.m_dwDataLen + 2 - c_iMsgHeaderLength;
        }
        catch (System.Exception e)
        {
            MyDebugger.Log(e.Message);
        }
    }

    private void StoreMessage()
    {
        if (m_messageReceiving == null)
            return;
        List<byte> bytes;
        //解密
        if ((m_messageReceiving.m_byMsgSettingFlag & 2) == 2)
        {
            bytes = new List<byte>(MessageEncryptAndDecrypt(m_listReceivedMessage.ToArray()));
        }
        else
        {
            // Here bytes is the receive list itself, so a handler that keeps msgBuffer past its
            // call sees it emptied by the Clear below unless it copies it.
            bytes = m_listReceivedMessage;
        }


        //解压
        if ((m_messageReceiving.m_byMsgSettingFlag & 1) == 1)
        {
            // Bit 1 marks a deflate-compressed body. It is inflated after any decryption, reading
            // 1024 bytes at a time until Read returns 0.
            using (var streamIn = new MemoryStream(bytes.ToArray()))
            {
                InflaterInputStream zipIs = new InflaterInputStream(streamIn);
                int size = 1024;
                byte[] writeData = new byte[size];
                MemoryStream streamOut = new MemoryStream();
                while (true)
                {
                    size = zipIs.Read(writeData, 0, writeData.Length);
                    if (size > 0)
                    {
                        streamOut.Write(writeData, 0, size);
                    }
                    else
                    {
                        break;
                    }
                }               
                bytes = new List<byte>(streamOut.ToArray());
                streamOut.Close();
                zipIs.Close();
                streamIn.Close();
            }
        }
        // Category 30 bodies carry no serial prefix. All others start with a 4-byte serial that is
        // stripped, and only categories 80 and above adopt it as the next outgoing s_dwMsgSerial.
        if (m_messageReceiving.m_byCATEGORY != 30)
        {
            uint tempMsgSerial = BitConverter.ToUInt32(bytes.ToArray(), 0); 
            bytes.RemoveRange(0, 4);
            if (m_messageReceiving.m_byCATEGORY >= 80)
            {
                s_dwMsgSerial = tempMsgSerial;
            }
        }

        m_messageReceiving.msgBuffer = bytes;

        // The category goes in the high byte of the key: category 87 with protocol 3 gives 0x5703.
        UInt16 wCmd = SocketMessageConverter.MakeWord(m_messageReceiving.m_byCATEGORY, m_messageReceiving.m_byCONNECTION_PROTOCOL);
        if (m_onMessageReceived.ContainsKey(wCmd))
        {
            m_onMessageReceived[wCmd](m_messageReceiving);
        }
        if (m_onGuideMessage.ContainsKey(wCmd))
        {
            m_onGuideMessage[wCmd]();
        }
        //清空包缓存
        m_listReceivedMessage.Clear();
        m_messageReceiving = null;
        m_iMsgByteLeft = 0;
    }


    #region 处理超时
    /// <summary>
    /// 开始计时器开始超时过程
    /// </summary>
    public void StartTimer()
    {
        // DisposeTimer stops any running timer and hides FengHuoLun, so each wait starts clean.
        // The timer object is created once and only restarted after that.
        DisposeTimer();

        if (m_timer == null)
        {
            m_timer = new MyTwoTimesTimer(c_iFenghuolunTimer, c_iOfflineTimer, OnFenghuolunTimer, OnOffLineTimer);
        }
        else
        {
            m_timer.ReStartTimer();
        }
    }
    //显示风火轮
    void OnFenghuolunTimer()
    {
        ShowFenghuolun();
    }

    //请求超时
    void OnOffLineTimer()
    {
        // A packet still arriving counts as a live server, so the wait restarts instead of
        // failing.
        if (m_bReceiving)
        {
            //如果服务器正在回复，让计时器继续等待
            m_timer.ReStartTimer();
        }
        else
        {
            //如果服务器没回复。终止当前计时器，转到断线情况处理
            DisposeSelf();
            WarnManager.instance.ShowUp(Localization.Get("23102"), Localization.Get("btn_ok"),OnOffLineWarnClick);
        }
    }

    void OnOffLineWarnClick()
    {
        if (UIManager.instance.m_eUIState == GameUIState.LoginScene)
        {
            UIManager.instance.InstanceLoginScene();
        }
        else
        { 
            AutoReConnect.instance.ReLogin();
        }
    }

    /// <summary>
    /// 停止计时器和超时情况处理
    /// </summary>
    public void DisposeTimer()
    {
        if (m_timer != null)
            m_timer.StopTimer();

        HideFenghuolun();
    }

    public void ShowFenghuolun()
    {
        FengHuoLunUIView.instance.ShowUp();
    }

    public void HideFenghuolun()
    {
        FengHuoLunUIView.instance.Hide();
    }

    /// <summary>
    /// 重发最后一条
    /// </summary>
    public void ReSentCachedMessage()
    { 
        // Requires an earlier category 80+ send, because m_cCachedHeader starts null. The resent
        // flag stays set on the cached header, and GetMessageBytes re-encrypts the body with the
        // current key and recomputes the length.
        m_cCachedHeader.m_byMsgSettingFlag = (byte)(m_cCachedHeader.m_byMsgSettingFlag|(byte)MessageSettingFlag.ISRESENTED);
        SendMessage(GetMessageBytes(m_cCachedHeader, m_arrCachedLastMsg));
        StartTimer();
    }

    private void ClientOffLine()
    { 
        WarnManager.instance.ShowUp(Localization.Get("110001"),Localization.Get("btn_ok"),OnOffLineWarnClick);
    }
    #endregion

    public void DisposeSelf()
    { 
        // Clearing the parse state here means bytes from the closed socket cannot leak into the
        // next connection's first packet.
        DisposeTimer();
        SocketTookKit.s_instance.ToolkitDispose();
        m_listReceivedMessage.Clear();
        m_iMsgByteLeft = 0;
        m_messageReceiving = null;
    }

}
