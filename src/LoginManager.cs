/*
 * Sends the client's login-related requests through MessageManager and holds the login endpoint
 * and a few login fields. Each request method builds one message and passes it with two numeric
 * codes to MessageManager.s_instance.SendMessage. It starts MessageManager's timer only when the
 * send reports success, then returns true in every case, so the result never shows whether the
 * send went out. MySDKManager chains these calls, each made from the handler for the previous
 * reply: CheckVersion, Verify_SDK_Token, SRPLogin, LoginProof and finally Login.
 */
using UnityEngine;

public class LoginManager {

    private static LoginManager m_instance = null;
    /// <summary>
    /// Creates the single shared instance on first access and returns that same object on every
    /// later access.
    /// </summary>
    public static LoginManager inatance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LoginManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Read from the GAMECLIENT_LOGIN_HOST environment variable when the class is first
    /// initialized, with a built-in fallback when it is unset; MySDKManager.ConnectServer connects
    /// to this host.
    /// </summary>
    public static readonly string m_szIP = System.Environment.GetEnvironmentVariable("GAMECLIENT_LOGIN_HOST") ?? "game-server.example";
    /// <summary>
    /// Falls back to 5555 when GAMECLIENT_LOGIN_PORT is unset; a set but non-numeric value makes
    /// int.Parse throw during type initialization, so the first use of LoginManager fails.
    /// </summary>
    public static readonly int m_iPort = int.Parse(System.Environment.GetEnvironmentVariable("GAMECLIENT_LOGIN_PORT") ?? "5555");

    public string m_szLastLoginName = string.Empty;

    public ushort server_ID = 0xffff;
    public string server_Name = string.Empty;

    public bool Login(string name)
    {
        // Recorded before the send, so it holds the name even when SendMessage fails.
        m_szLastLoginName = name;
        //发送登陆请求
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CA_LOGIN_SYN(name, eToken_Channel.eToken_Channel_HT),
            10,
            15);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }

    public bool SRPLogin(string name)
    {
        //发送登陆请求
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CA_SRP_LOGIN_SYN(name, eToken_Channel.eToken_Channel_SRP),
            10,
            5);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }


    /// <summary>
    /// uin and acc default to empty; MySDKManager.OnCheckVersion passes its stored SDK user id as
    /// uin and an empty string as acc.
    /// </summary>
    public bool Verify_SDK_Token(string token, string uin = "", string acc = "")
    {
        bool b = false;
        b = MessageManager.s_instance.SendMessage(
            new MSG_CA_VERIFY_SDK_TOKEN_SYN(eToken_Channel.eToken_Channel_HT, token, uin, acc),
            10,
            2);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }

    public bool CreateCharacter(ushort serverId, string nickName)
    {
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CA_ROLE_CREATE_SYN(serverId, nickName),
            10,
            19);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }

    public bool NoviceStep(long noviceStepID)
    {
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CG_OTHER_NOVICESTEP_SYN(noviceStepID),
            89,
            9);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }

    public bool ServerList()
    {
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CA_GAMESERVERLIST_SYN(),
            10,
            17);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }

    public bool SeleteServer(ushort serverId)
    {
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CA_GAMESERVER_SELECTED_SYN(serverId),
            10,
            21);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }

    public bool CheckVersion()
    {
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CA_VERSION_VERIFY_SYN(1u, 0u, 0u),
            10,
            0);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }

    /// <summary>
    /// A and M1 come from MySDKManager.OnSRPLogin, which computes them from the server values in
    /// the reply to SRPLogin.
    /// </summary>
    public bool LoginProof(BigInteger A, BigInteger M1)
    {
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CA_LOGIN_PROOF_SYN(A, M1),
            10,
            8);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }

    // 点击重新连接的时候
    public bool Login_Reconnection(byte[] m_sSessionKeyNumber)
    {
        // Sends only the session key bytes kept from the proof step, while Login_Reconnection2
        // below sends two byte arrays A and M with second code 13.
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CA_LOGIN_RECONNECTION_SYN(m_sSessionKeyNumber),
            10,
            10);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }

    // 点击重新连接的时候
    public bool Login_Reconnection2(byte[] A, byte[] M)
    {
        bool b = MessageManager.s_instance.SendMessage(
            new MSG_CA_LOGIN_RECONNECTION2_SYN(A, M),
            10,
            13);
        if (b)
            MessageManager.s_instance.StartTimer();
        return true;
    }
}
