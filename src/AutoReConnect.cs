/*
 * Drives reconnection after a dropped link. ReLogin tears down the old socket, reconnects and
 * sends Login_Reconnection with m_sSessionKeyNumber. The reply keyed MakeWord(10, 11) runs
 * OnLoginReconnection, which answers with Login_Reconnection2, and the reply keyed MakeWord(10,
 * 14) makes MessageManager resend its cached message. The singleton also holds
 * m_sSessionKeyNumber, which MessageManager uses as the RC4 key for every encrypted packet.
 */
#define WebTool
using System;
using UnityEngine;

public class AutoReConnect 
{
    public byte[] m_sSessionKeyNumber = new byte[0];
	
	#region  单例
    private static AutoReConnect m_instance = null;
    public static AutoReConnect instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new AutoReConnect();
            }
            return m_instance;
        }
    }
    #endregion
	
	/// <summary>
	/// 断线重连
	/// </summary>
    public void ReLogin()
    {
        // Handlers are registered before connecting so they are in place when the replies arrive.
        // Assignment replaces any earlier handler for the key; MakeWord(10, 11) is 0x0A0B, 2571.
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(10, 11)] = OnLoginReconnection;
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(10, 14)] = OnLoginReconnection2;
        MessageManager.s_instance.DisposeSelf();
        MessageManager.s_instance.ShowFenghuolun();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MessageManager.s_instance.HideFenghuolun();
            // Each failure path hides FengHuoLun and offers a button whose callback calls ReLogin
            // again, so every press retries from the start.
            WarnManager.instance.ShowUp(Localization.Get("110011"), Localization.Get("btn_ok"), () => { ReLogin(); });
        }
        else
        {
            if (SocketTookKit.s_instance.SocketConnect())
            {
                LoginManager.inatance.Login_Reconnection(m_sSessionKeyNumber);
            }
            else
            {
                MessageManager.s_instance.HideFenghuolun();
                WarnManager.instance.ShowUp(Localization.Get("110002"), Localization.Get("btn_ok"), () => { ReLogin(); });
            }
        }        
    }
	
	/// <summary>
	/// 重连1
	/// </summary>
    private void OnLoginReconnection(object sender, EventArgs e)
    {
        SRP_LOGIN_ACK_CallBack ack = e as SRP_LOGIN_ACK_CallBack;
        BigInteger A;
        BigInteger M;
        byte[] KDF;
        // SSLManager is built from the server's B, g, N and s, and A and M are derived from the
        // SDK session key and token before being sent back as byte arrays.
        SSLManager ssl = new SSLManager(ack.B, ack.g, ack.N, ack.s);
        ssl.GetAAndM(MySDKManager.instance.m_szSessionKey, MySDKManager.instance.m_szToken, out A, out M, out KDF);
        LoginManager.inatance.Login_Reconnection2((byte[])A, (byte[])M);
    }
	
	/// <summary>
	/// 重连2
	/// </summary>
    private void OnLoginReconnection2(object sender, EventArgs e)
    {
        MessageManager.s_instance.ReSentCachedMessage();
    }

}
