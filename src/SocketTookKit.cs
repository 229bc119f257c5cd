/*
 * Owns the TCP connection. SocketConnect tears down any previous link through MessageManager and
 * connects with a two-second limit. It then starts Receive as a coroutine on a SocketConnection
 * component, so incoming bytes reach MessageManager's delegate one at a time on Unity's main
 * thread. SendMessage writes whole packets synchronously and reports partial or failed writes as
 * false. ToolkitDispose stops the coroutine, destroys its GameObject and closes the socket, while
 * OnApplicationExit releases only the socket-side resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;


public class SocketTookKit
{
    #region 单例
    private static SocketTookKit m_instance = null;
    public static SocketTookKit s_instance
    {
        get
        {
            if (m_instance == null)
            {

                m_instance = new SocketTookKit();
            }
            return m_instance;
        }
    }

	#region  通信工具参数
    /// <summary>
    /// 服务器ip端口
    /// </summary>
	public string m_szServerAddress = "192.168.0.21";
    /// <summary>
    /// The parameterless SocketConnect uses these fields; an empty address or a port of 0 makes it
    /// return false at once.
    /// </summary>
    public int m_iServerPort = 5015;

    /// <summary>
    /// 通信工具
    /// </summary>
    TcpClient m_tcpClient;

    /// <summary>
    /// 接受到消息需要执行的代理
    /// </summary>
    MessageReceiveSingleByte m_onMessageReceive;

    /// <summary>
    /// 接受消息的线程
    /// </summary>
    Thread m_threadReceive;

    /// <summary>
    /// 心跳包定时器
    /// </summary>
    System.Threading.Timer m_timerHBSender;

    /// <summary>
    /// 超时总时间
    /// </summary>
    uint m_iTotalTimeoutTime = 0;

    /// <summary>
    /// 心跳发送间隔
    /// </summary>
    const uint m_heartBeatSendTimer = 60;

    /// <summary>
    /// Loop flag for both receive loops; ToolkitDispose clears it, and Receive sets it back to true
    /// when it starts.
    /// </summary>
    bool m_bCanReceive = true;

	/// <summary>
	/// 接受消息  Mono类
	/// </summary>
	GameObject go;
	System.Collections.IEnumerator m_cReceice;
    protected SocketConnection mono = null;
	#endregion
	
	#endregion
	
	public MessageReceiveSingleByte m_OnMessageReceive
    {
        get { return m_onMessageReceive; }
        set { m_onMessageReceive = value; }
    }

    public bool isConnected
    {
        get
        {
            return m_tcpClient != null && m_tcpClient.Connected;
        }
    }

	/// <summary>
    /// 连接服务器
    /// </summary>
    public bool SocketConnect()
    {
        if (string.IsNullOrEmpty(m_szServerAddress) || m_iServerPort == 0)
            return false;

        try
        {
            // Disposing MessageManager first closes any old socket and coroutine and clears
            // half-read packet state. It also creates the MessageManager singleton, which installs
            // m_onMessageReceive.
            MessageManager.s_instance.DisposeSelf();
            m_tcpClient = new TcpClient();
            // Linger enabled with a zero timeout makes Close drop the connection at once instead
            // of waiting to flush unsent data.
            m_tcpClient.LingerState = new LingerOption(true, 0);

			if(go == null)
			{
				go = new GameObject("SocketConnection");
			}
			// After the dispose above, go is normally null, so a fresh object gets one
			// SocketConnection. DontDestroyOnLoad keeps it alive across scene loads so receiving
			// continues.
			mono = go.AddComponent<SocketConnection>();
			GameObject.DontDestroyOnLoad(go);
			
			IAsyncResult ar = m_tcpClient.BeginConnect(m_szServerAddress, m_iServerPort, null, null);
            // WaitOne blocks the calling thread for up to two seconds. On timeout the client is
            // closed and false is returned without calling EndConnect.
            if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(2), false))
            {
                m_tcpClient.Close();
                return false;
            }
            m_tcpClient.EndConnect(ar);
			
			//开启Mono线程
			m_cReceice = Receive();
			mono.StartCoroutine(m_cReceice);
        }
        catch (Exception e)
        {
            MyDebugger.Log(e.Message);
            return false;
        }

        return true;
    }

	/// <summary>
    /// 连接服务器
    /// </summary>
    public bool SocketConnect(string _ip, int _port)
    {
        m_szServerAddress = _ip;
        m_iServerPort = _port;
        return SocketConnect();
    }


    /// <summary>
    /// 心跳包发送体（需要容错）
    /// </summary>
    /// <param name="obj"></param>
    public void HeartBeatSender(object obj)
    {
        if (!SendMessage(null))
        {
            if (++m_iTotalTimeoutTime >= 2)
            {

            }
        }

    }


    /// <param name="msg">消息byte数组</param>
    /// <returns>成功失败</returns>
    public bool SendMessage(byte[] msg)
    {

        try
        {
            // Returns false instead of throwing when there is no connection, and MessageManager
            // turns that into the offline warning.
            if (m_tcpClient == null || !m_tcpClient.Connected)
                return false;
            int result = m_tcpClient.Client.Send(msg, msg.Length, SocketFlags.None);
            // A single Send call must take the whole packet. A shorter count is reported as
            // failure, though those bytes may already have been sent.
            if (result == msg.Length)
                return true;
            else
                return false;
        }
        catch (Exception e)
        {
            MyDebugger.Log(e.Message);
            return false;
        }

    }

	/// <summary>
    /// 接受数据的线程函数
    /// </summary>
    System.Collections.IEnumerator Receive()
    {
		// Because the coroutine first waits for the end of the frame, SocketConnect returns before
		// any byte is processed.
		yield return new WaitForEndOfFrame();
		
		m_bCanReceive = true;
        using (NetworkStream stream = m_tcpClient.GetStream())
        {
            BinaryReader reader = new BinaryReader(stream);
            while (m_bCanReceive)
            {
                //客户端端断开
                if (!m_tcpClient.Connected)
                {
                    MyDebugger.Log("Socket connection broke ,and receive thread quit!");
                    break;
                }

                //有数据时
                if (stream.DataAvailable)
                {
                    //挨个字节发送给Message，保证每次不会阻塞
                    if (m_onMessageReceive != null)
                    {
                        // DataAvailable guarantees at least one byte, so ReadByte does not block
                        // the main thread. The loop keeps reading without yielding while data
                        // remains, so a burst is handed over within one frame.
                        byte byTemp = reader.ReadByte();
                        m_onMessageReceive(byTemp);
                    }
                    else
                    {
                        // With no delegate installed, bytes stay in the socket until one is set.
                        yield return new WaitForFixedUpdate();
                    }
                }
                else
                {
                    yield return new WaitForFixedUpdate();
                }

            }
            reader.Close();
        }
    }


	/// <summary>
    /// 接受数据的线程函数
    /// </summary>
    void StartReceiveMessage()
    {
        // Blocking variant for a dedicated thread: it checks DataAvailable in a loop without
        // sleeping and resets m_bCanReceive to true on exit so a later loop can run.
        using (NetworkStream stream = m_tcpClient.GetStream())
        {
            BinaryReader reader = new BinaryReader(stream);
            while (m_bCanReceive)
            {
                //客户端端断开
                if (!m_tcpClient.Connected)
                {
                    MyDebugger.Log("Socket connection broke ,and receive thread quit!");
                    break;
                }

                //有数据时
                if (stream.DataAvailable && m_onMessageReceive != null)
                {
                    //挨个字节发送给Message，保证每次不会阻塞
                    byte byTemp = reader.ReadByte();
                    m_onMessageReceive(byTemp);
                }
            }

            reader.Close();
        }

        m_bCanReceive = true;
    }

    public void ToolkitDispose()
    {
        try
        {
			if(go != null)
			{
				m_bCanReceive = false;
				if (m_cReceice != null)
	            {
					mono.StopCoroutine(m_cReceice);
					m_cReceice = null;
				}
				mono = null;
				// DestroyImmediate removes the object during this call, so SocketConnect can
				// create a fresh one straight afterwards.
				GameObject.DestroyImmediate(go);
				go = null;
			}
            if (m_tcpClient != null)
            {
                try
                {
                    // Shutdown can throw on a socket that is already broken; that is ignored and
                    // Close still runs in finally.
                    m_tcpClient.Client.Shutdown(SocketShutdown.Both);
                }
                catch
                {

                }
                finally
                {
                    m_tcpClient.Close();
                }
                m_tcpClient = null;
            }

            if (m_timerHBSender != null)
            {
                m_timerHBSender.Dispose();
                m_timerHBSender = null;
            }

            if (m_threadReceive != null)
            {
                m_bCanReceive = false;
                m_threadReceive.Join();
                m_threadReceive = null;
            }

        }
        catch (Exception e)
        {
            throw e;
        }
    }


    /// <summary>
    /// Called from SocketConnection.OnApplicationQuit, so it leaves the GameObject and coroutine
    /// alone and releases only the socket, the heartbeat timer and the thread.
    /// </summary>
    public void OnApplicationExit()
    {
        try
        {
            if (m_tcpClient != null)
            {
                try
                {
                    m_tcpClient.Client.Shutdown(SocketShutdown.Both);
                }
                catch
                {

                }
                finally
                {
                    m_tcpClient.Close();
                    m_tcpClient = null;
                }
            }

            if (m_timerHBSender != null)
            {
                m_timerHBSender.Dispose();
                m_timerHBSender = null;
            }

            if (m_threadReceive != null)
            {
                m_bCanReceive = false;
                m_threadReceive.Join();
                m_threadReceive = null;
            }

        }
        catch (Exception e)
        {
            throw e;
        }
    }
}
