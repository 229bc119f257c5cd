/*
 * Drives the login handshake that follows an SDK login: it connects the socket, then answers each
 * server reply by sending the next request through LoginManager. The constructor registers the
 * reply handlers, so instance must exist before replies arrive, and calling OnSDKLogin through
 * instance ensures this. The chain runs: notice (30,0) to CheckVersion, reply (10,1) to
 * Verify_SDK_Token, (10,3) to SRPLogin, (10,6) to LoginProof, and (10,9) to Login. The token and
 * user id stored by OnSDKLogin, and the session key stored in VerifyTokenCallBack, are read by
 * later steps.
 */
using UnityEngine;
using System;
public class MySDKManager
{
    private static MySDKManager m_instance = null;
    public static MySDKManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MySDKManager();
            }
            return m_instance;
        }
    }

    public MySDKManager()
    {
        //验证SDK登录Token callbak
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(10, 3)] = new EventHandler(VerifyTokenCallBack);
        //收到服务器SRP登陆校验回应
        //e == SRP_LOGIN_ACK_CallBack
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(10, 6)] = new EventHandler(OnSRPLogin);

        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(10, 9)] = new EventHandler(OnLoginProof);
        //资源下载完成通知事件
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(30, 0)] = new EventHandler(OnMinLoad);
        //收到服务器版本验证回应
        SocketMessageEvent.instance[SocketMessageConverter.MakeWord(10, 1)] = new EventHandler(OnCheckVersion);
    }
    public string m_szToken = string.Empty;
    string m_szUID = string.Empty;
    public string m_szSessionKey = string.Empty;

    void VerifyTokenCallBack(object sender, EventArgs e)
    {
        VerifySDKTokenCallBack msg = e as VerifySDKTokenCallBack;
        // NUL characters are stripped before storing, and this stored copy is what OnSRPLogin and
        // OnLoginProof use.
        m_szSessionKey = msg.m_szSessionKey.Replace("\0",string.Empty);
        LoginManager.inatance.SRPLogin(msg.m_szSessionKey);
    }

    void OnSRPLogin(object sender, EventArgs e)
    {
        SRP_LOGIN_ACK_CallBack msg = e as SRP_LOGIN_ACK_CallBack;
        BigInteger A;
        BigInteger M;
        byte[] KEY;
        SSLManager SRP = new SSLManager(msg.B, msg.g, msg.N, msg.s);
        // Combines the stored session key and SDK token with the server values B, g, N and s to
        // produce A and M for LoginProof.
        SRP.GetAAndM(m_szSessionKey, m_szToken, out A, out M, out KEY);
        LoginManager.inatance.LoginProof(A, M);
    }

    void OnLoginProof(object sender, EventArgs e)
    {
        LOGIN_PROOF_CallBack msg = e as LOGIN_PROOF_CallBack;
        // Stored on AutoReConnect before Login is sent, so a later reconnect can use it.
        AutoReConnect.instance.m_sSessionKeyNumber = msg.m_sSessionKeyNumber;
        LoginManager.inatance.Login(m_szSessionKey);
    }

    public void OnSDKLogin(string param_1, string param_2 = "")
    {
        this.m_szToken = param_1;
        this.m_szUID = param_2;
        ConnectServer();
    }


    void OnCheckVersion(object sender, EventArgs e)
    {
        LoginManager.inatance.Verify_SDK_Token(this.m_szToken, this.m_szUID, string.Empty);
    }

    void OnMinLoad(object sender, EventArgs e)
    {
        LoginManager.inatance.CheckVersion();
    }

    void ConnectServer()
    {
        // On success only the timer starts and no request is sent; the chain continues from the
        // (30,0) handler.
        if (SocketTookKit.s_instance.SocketConnect(LoginManager.m_szIP, LoginManager.m_iPort))
        {
            MyDebugger.Log("connection is OK!");
            MessageManager.s_instance.StartTimer();
        }
        else
        {
            WarnManager.instance.ShowUp(Localization.Get("tips_disconnection"), Localization.Get("btn_ok"), null);
            FirstUIViewManager.instance.m_bCanStart = true;
        }
    }
    public void SDKLogout()
    {
        MessageManager.s_instance.DisposeSelf();
    }
}
