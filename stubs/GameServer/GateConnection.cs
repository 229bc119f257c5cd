// Stand-in for the game server (stubs/GameServer): one client connection to the gate. Reads the
// client's frames (u16 len, u8 flags, u8 main, u8 sub, payload; RC4 with the session key when flag
// bit 2 is set; u32 serial first), answers each request as the client's handler expects, and sends
// the keep-alive (10,25). Replies go out plain (flags 0, serial 0). SRP-6 is done for real on the
// server side with the client's mClient.Crypt classes.
// Pushes the system notice (89,7) on entering the game, and (10,26) to a connection whose account
// signs in again on another.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using mClient.Crypt;

namespace GameServer
{
    public partial class GateConnection
    {
        // N: the usual SRP-6 32-byte prime (both end bytes >= 0x80), given big-endian and turned into
        // the client's little-endian order.
        private static readonly BigInteger s_N = new BigInteger(LittleEndian("894B645E89E1535BBDAD5B8B290650530801B18EBFBF5E8FAB3C82872A3E9BB7"));
        private static readonly BigInteger s_g = new BigInteger(new byte[] { 7 });

        private readonly GameServerStandIn m_server;
        private readonly TcpClient m_client;
        private readonly NetworkStream m_stream;
        private readonly Timer m_timerKeepAlive;

        /// <summary>RC4 key of this connection: the 20 bytes last sent in (10,9) or (10,14).</summary>
        private byte[] m_arrKey = new byte[0];
        private string m_szSessionKey;
        private string m_szToken;
        private bool m_bLoggedIn;
        /// <summary>The signed-in account's player (null before sign-in).</summary>
        internal PlayerState m_player;
        // SRP-6 challenge of the current (10,5) or (10,10).
        private BigInteger m_s;
        private BigInteger m_v;
        private BigInteger m_b;
        private BigInteger m_B;

        private static byte[] LittleEndian(string szHex)
        {
            byte[] arrBytes = Convert.FromHexString(szHex);
            Array.Reverse(arrBytes);
            return arrBytes;
        }

        public GateConnection(GameServerStandIn server, TcpClient client)
        {
            m_server = server;
            m_client = client;
            m_stream = client.GetStream();
            int iPeriod = server.m_iKeepAliveSeconds * 1000;
            m_timerKeepAlive = new Timer(delegate { Send(10, 25, new MSG_CA_LOGIN_GATEPING_ACK(new List<byte>()).GetBytes()); }, null, iPeriod, iPeriod);
        }

        public void Close()
        {
            m_timerKeepAlive.Dispose();
            m_client.Close();
        }

        /// <summary>Reads and answers frames until the client closes the connection.</summary>
        public void Run()
        {
            try
            {
                while (true)
                {
                    byte[] arrLen = ReadExact(2);
                    byte[] arrFrame = ReadExact(BitConverter.ToUInt16(arrLen, 0));
                    byte byFlags = arrFrame[0];
                    byte[] arrPayload = arrFrame.Skip(3).ToArray();
                    if ((byFlags & (byte)MessageSettingFlag.ISENCRYPTED) != 0)
                    {
                        arrPayload = RC4.Encrypt(m_arrKey, arrPayload);
                    }
                    m_server.Log(string.Format("gate <- ({0},{1}) flags {2}, {3} bytes", arrFrame[1], arrFrame[2], byFlags, arrPayload.Length - 4));
                    Handle(arrFrame[1], arrFrame[2], new List<byte>(arrPayload.Skip(4)));
                }
            }
            catch (Exception e)
            {
                // A closed connection ends the loop quietly; anything else is logged, and the
                // connection is dropped.
                if (!(e is IOException || e is ObjectDisposedException))
                {
                    m_server.Log("gate: " + e);
                }
            }
            finally
            {
                m_server.Remove(this);
                Close();
            }
        }

        private byte[] ReadExact(int iCount)
        {
            byte[] arrBuffer = new byte[iCount];
            m_stream.ReadExactly(arrBuffer, 0, iCount);
            return arrBuffer;
        }

        /// <summary>One S→C frame: flags 0, and the serial 0 before the body unless main is 30.</summary>
        public static byte[] Frame(byte byMain, byte bySub, byte[] arrBody)
        {
            List<byte> lstPayload = new List<byte>();
            if (byMain != 30)
            {
                lstPayload.AddRange(BitConverter.GetBytes(0u));
            }
            lstPayload.AddRange(arrBody);
            List<byte> lstFrame = new List<byte>(new MessageHeader(lstPayload.Count + 3, MessageSettingFlag.NONE, byMain, bySub).GetBytes());
            lstFrame.AddRange(lstPayload);
            return lstFrame.ToArray();
        }

        public void Send(byte byMain, byte bySub, byte[] arrBody)
        {
            byte[] arrFrame = Frame(byMain, bySub, arrBody);
            try
            {
                lock (m_stream)
                {
                    m_stream.Write(arrFrame, 0, arrFrame.Length);
                }
                m_server.Log(string.Format("gate -> ({0},{1}) {2} bytes", byMain, bySub, arrBody.Length));
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }

        private static byte[] Result(int iResult, byte[] arrKey = null)
        {
            return BitConverter.GetBytes(iResult).Concat(arrKey ?? new byte[0]).ToArray();
        }

        // The answers of each group of jobs, in their own files (GateConnection.<Jobs>.cs); one that
        // answers sets bHandled.
        partial void HandleCards(int iKey, List<byte> lstBody, ref bool bHandled);
        partial void HandleItems(int iKey, List<byte> lstBody, ref bool bHandled);
        partial void HandleSocial(int iKey, List<byte> lstBody, ref bool bHandled);
        partial void HandleBattle(int iKey, List<byte> lstBody, ref bool bHandled);
        partial void HandleArena(int iKey, List<byte> lstBody, ref bool bHandled);

        private void Handle(byte byMain, byte bySub, List<byte> lstBody)
        {
            PlayerState player = m_player;
            if (player != null)
            {
                player.RegainEnergy();
            }
            bool bHandled = false;
            HandleCards((byMain << 8) | bySub, lstBody, ref bHandled);
            HandleItems((byMain << 8) | bySub, lstBody, ref bHandled);
            HandleSocial((byMain << 8) | bySub, lstBody, ref bHandled);
            HandleBattle((byMain << 8) | bySub, lstBody, ref bHandled);
            HandleArena((byMain << 8) | bySub, lstBody, ref bHandled);
            if (bHandled)
            {
                return;
            }
            switch ((byMain << 8) | bySub)
            {
                case (10 << 8) | 0:
                    {
                        MSG_CA_VERSION_VERIFY_SYN msg = new MSG_CA_VERSION_VERIFY_SYN(lstBody);
                        Send(10, 1, Result(msg.m_tagVersionInfo.nVerMajor == 1 ? (int)EVERSION_RESULTCODE.RC_GATE_SERVERCLIENT_VERSION_SUCCESS : (int)EVERSION_RESULTCODE.RC_GATE_SERVERCLIENT_VERSION_FAILED));
                        break;
                    }
                case (10 << 8) | 2:
                    {
                        // The platform's token for the account (uid = guid) is checked, or the account
                        // itself as the test-account login sends it; the session key fills the 40-byte
                        // slot exactly.
                        MSG_CA_VERIFY_SDK_TOKEN_SYN msg = new MSG_CA_VERIFY_SDK_TOKEN_SYN(lstBody);
                        string szToken = msg.m_szToken.TrimEnd('\0');
                        string szGuid = msg.m_szGuid.TrimEnd('\0');
                        if (szToken != PlatformSDK.HTSDKPlatform.TokenFor(szGuid) && szToken != szGuid)
                        {
                            Send(10, 4, Result((int)eVERIFYSDKTOEKN_RESULTCODE.RC_LOGIN_Token_Check_Result_HT_Failed));
                            break;
                        }
                        m_player = m_server.Player(szGuid);
                        m_player.m_szAccount = szGuid;
                        m_szToken = szToken;
                        m_szSessionKey = Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(20));
                        MSG_CA_VERIFY_SDK_TOKEN_ACK ack = PlayerState.Blank<MSG_CA_VERIFY_SDK_TOKEN_ACK>();
                        ack.m_szSessionKey = m_szSessionKey;
                        Send(10, 3, ack.GetBytes());
                        break;
                    }
                case (10 << 8) | 5:
                    {
                        MSG_CA_SRP_LOGIN_SYN msg = new MSG_CA_SRP_LOGIN_SYN(lstBody);
                        if (m_szSessionKey == null || msg.m_szSessionKey.TrimEnd('\0') != m_szSessionKey)
                        {
                            Send(10, 7, Result((int)eSRP6_RESULTCODE.RC_GATE_SRP6VERIFY_FAILED));
                            break;
                        }
                        MSG_CA_SRP_LOGIN_ACK ack = PlayerState.Blank<MSG_CA_SRP_LOGIN_ACK>();
                        Challenge(out ack.B_len, out ack.B, out ack.g_len, out ack.g, out ack.N_len, out ack.N, out ack.s_len, out ack.s);
                        Send(10, 6, ack.GetBytes());
                        break;
                    }
                case (10 << 8) | 8:
                    {
                        // The reply is built here in MSG_CA_LOGIN_PROOF_ACK's layout: i32 result,
                        // u8[20] key.
                        MSG_CA_LOGIN_PROOF_SYN msg = new MSG_CA_LOGIN_PROOF_SYN(lstBody);
                        if (!CheckProof(msg.A, msg.M1))
                        {
                            Send(10, 9, Result((int)eSRP6_RESULTCODE.RC_GATE_SRP6VERIFY_FAILED, new byte[CONST_DATA.SPR6_sessionkey_Len]));
                            break;
                        }
                        m_bLoggedIn = true;
                        Send(10, 9, Result((int)eSRP6_RESULTCODE.RC_GATE_SRP6VERIFY_SUCCESS, NewKey()));
                        SignedInElsewhere();
                        break;
                    }
                case (10 << 8) | 10:
                    {
                        MSG_CA_LOGIN_RECONNECTION_SYN msg = new MSG_CA_LOGIN_RECONNECTION_SYN(lstBody);
                        string[] arrSession;
                        if (!m_server.m_dicSessions.TryGetValue(Convert.ToHexString(msg.m_sSessionKeyNumber), out arrSession))
                        {
                            Send(10, 12, Result((int)eSRP6_RESULTCODE.RC_GATE_RECONNECTION_SRP6VERIFY_FAILED));
                            break;
                        }
                        m_arrKey = msg.m_sSessionKeyNumber;
                        m_szSessionKey = arrSession[0];
                        m_szToken = arrSession[1];
                        m_player = m_server.Player(arrSession[2]);
                        MSG_CA_LOGIN_RECONNECTION_ACK ack = PlayerState.Blank<MSG_CA_LOGIN_RECONNECTION_ACK>();
                        Challenge(out ack.B_len, out ack.B, out ack.g_len, out ack.g, out ack.N_len, out ack.N, out ack.s_len, out ack.s);
                        Send(10, 11, ack.GetBytes());
                        break;
                    }
                case (10 << 8) | 13:
                    {
                        MSG_CA_LOGIN_RECONNECTION2_SYN msg = new MSG_CA_LOGIN_RECONNECTION2_SYN(lstBody);
                        MSG_CA_LOGIN_RECONNECTION2_ACK ack = PlayerState.Blank<MSG_CA_LOGIN_RECONNECTION2_ACK>();
                        if (m_szSessionKey == null || m_B == null || !CheckProof(msg.A, msg.M1))
                        {
                            ack.m_iResultCode = (int)eSRP6_RESULTCODE.RC_GATE_RECONNECTION_SRP6VERIFY_PROOF_FAILED;
                        }
                        else
                        {
                            m_server.m_dicSessions.TryRemove(Convert.ToHexString(m_arrKey), out _);
                            m_bLoggedIn = true;
                            ack.m_iResultCode = (int)eSRP6_RESULTCODE.RC_GATE_RECONNECTION_SRP6VERIFY_PROOF_SUCCESS;
                            ack.m_sSessionKeyNumber = NewKey();
                        }
                        Send(10, 14, ack.GetBytes());
                        break;
                    }
                case (10 << 8) | 15:
                    {
                        MSG_CA_LOGIN_SYN msg = new MSG_CA_LOGIN_SYN(lstBody);
                        bool bOk = m_bLoggedIn && msg.m_szSessionKey.TrimEnd('\0') == m_szSessionKey;
                        Send(10, 16, Result((int)(bOk ? eLOGIN_RESULTCODE.RC_LOGIN_SUCC : eLOGIN_RESULTCODE.RC_LOGIN_UNKOWN_FAILED)));
                        break;
                    }
                case (10 << 8) | 17:
                    {
                        MSG_CA_GAMESERVERLIST_ACK ack = PlayerState.Blank<MSG_CA_GAMESERVERLIST_ACK>();
                        ack.m_arrServers = new GameServerInfo[m_server.m_arrServerNames.Length];
                        for (int i = 0; i < ack.m_arrServers.Length; i++)
                        {
                            ack.m_arrServers[i] = PlayerState.Blank<GameServerInfo>();
                            ack.m_arrServers[i].m_wGameServerID = (ushort)(i + 1);
                            ack.m_arrServers[i].m_dwCurrLoad = (uint)m_server.m_lstConnections.Count;
                            ack.m_arrServers[i].m_szServerName = PlayerState.Pad(m_server.m_arrServerNames[i], CONST_DATA.MAX_SERVERNAME);
                        }
                        ack.m_wServerCount = (ushort)ack.m_arrServers.Length;
                        Send(10, 18, ack.GetBytes());
                        break;
                    }
                case (10 << 8) | 21:
                    {
                        MSG_CA_GAMESERVER_SELECTED_SYN msg = new MSG_CA_GAMESERVER_SELECTED_SYN(lstBody);
                        if (!m_bLoggedIn || msg.m_wServerID < 1 || msg.m_wServerID > m_server.m_arrServerNames.Length)
                        {
                            Send(10, 23, Result(1));
                            break;
                        }
                        player.m_wServerID = msg.m_wServerID;
                        if (player.m_bNewAccount)
                        {
                            Send(10, 22, Result((int)eQUERYROLE_RESULTCODE.RC_ROLE_QUERY_NEWPLAYER));
                            break;
                        }
                        Send(10, 22, Result((int)eQUERYROLE_RESULTCODE.RC_ROLE_QUERY_FIND_SUCC));
                        Send(80, 0, player.BaseInfo());
                        Send(80, 2, player.CardInfo());
                        Send(80, 3, player.ItemInfo());
                        Send(80, 4, player.BattleStates());
                        Send(80, 1, player.TakenPrizes());
                        Send(87, 4, player.ActivityRecords());
                        Send(87, 5, player.BattleActivities());
                        Send(89, 14, PlayerState.Blank<MSG_CG_OTHER_PLAYERINITOVER_CMD>().GetBytes());
                        // The system notice scrolls three times, at least 10 seconds apart.
                        MSG_CG_OTHER_SSYSNOTIFY_CMD notify = PlayerState.Blank<MSG_CG_OTHER_SSYSNOTIFY_CMD>();
                        notify.m_sNotify = new ClientNotify(1, 3, (byte)eSysSubActionType.eSYS_ACTION_NOTIFY, (byte)eSysNotifyShowType.eSNS_TYPE_RUN, 10, PlayerState.Pad(m_server.m_szSysNotify, CONST_DATA.MAX_NOTIFY_LENGTH));
                        Send(89, 7, notify.GetBytes());
                        break;
                    }
                case (10 << 8) | 24:
                    break;
                // The loading chain after (89,14): each answered with an empty list.
                case (87 << 8) | 2:
                    Send(87, 3, PlayerState.Blank<MSG_CG_ACTIVITY_INIT_ACTIVITY_ACK>().GetBytes());
                    break;
                case (82 << 8) | 12:
                    Send(82, 13, PlayerState.Blank<MSG_CG_FRIEND_APPLYFRIENDLIST_ACK>().GetBytes());
                    break;
                case (82 << 8) | 10:
                    Send(82, 11, PlayerState.Blank<MSG_CG_FRIEND_FRIENDLIST_ACK>().GetBytes());
                    break;
                case (89 << 8) | 5:
                    Send(89, 6, PlayerState.Blank<MSG_CG_OTHER_RANKINGLIST_ACK>().GetBytes());
                    break;
                case (91 << 8) | 0:
                    Send(91, 1, PlayerState.Blank<MSG_CG_ACHIEVEMENT_INIT_ACK>().GetBytes());
                    break;
                case (84 << 8) | 0:
                    Send(84, 1, PlayerState.Blank<MSG_CG_TASK_INITTASKINFO_ACK>().GetBytes());
                    break;
                case (86 << 8) | 0:
                    Send(86, 1, PlayerState.Blank<MSG_CG_MAIL_TITLELIST_QUERY_ACK>().GetBytes());
                    break;
                case (100 << 8) | 2:
                    {
                        // An empty name, or too few diamonds for the price, is refused with the
                        // client's failure code; a good one is charged and taken.
                        MSG_CW_CONNECTION_CHANGE_NICK_NAME_SYN msg = new MSG_CW_CONNECTION_CHANGE_NICK_NAME_SYN(lstBody);
                        string szName = msg.m_szNickName.TrimEnd('\0').Trim();
                        bool bOk = szName.Length > 0 && player.m_dwDiamond >= PlayerState.c_dwNickNamePrice;
                        MSG_CW_CONNECTION_CHANGE_NICK_NAME_ACK ack = PlayerState.Blank<MSG_CW_CONNECTION_CHANGE_NICK_NAME_ACK>();
                        ack.m_iResultCode = (int)(bOk ? eCLIENT_CHANGE_NICK_NAME.RC_CLIENT_CHANGE_NICK_NAME_SUCCESS : eCLIENT_CHANGE_NICK_NAME.RC_CLIENT_CHANGE_NICK_NAME_FAILED);
                        // The new name (100,4) goes before the answer (100,3): the client's (100,4)
                        // handler hides any warning, so the success warning has to come last.
                        if (bOk)
                        {
                            player.m_szNickName = szName;
                            player.m_dwDiamond -= PlayerState.c_dwNickNamePrice;
                            MSG_CG_CHARINFO_CHANGEDIAMOND_CMD diamond = PlayerState.Blank<MSG_CG_CHARINFO_CHANGEDIAMOND_CMD>();
                            diamond.m_dwDiamond = PlayerState.c_dwNickNamePrice;
                            Send(80, 9, diamond.GetBytes());
                            MSG_CW_CONNECTION_CHANGE_NICK_NAME_CMD cmd = PlayerState.Blank<MSG_CW_CONNECTION_CHANGE_NICK_NAME_CMD>();
                            cmd.m_szNickName = PlayerState.Pad(szName, CONST_DATA.MAX_NICKNAME);
                            Send(100, 4, cmd.GetBytes());
                        }
                        Send(100, 3, ack.GetBytes());
                        break;
                    }
                default:
                    m_server.Log(string.Format("gate: no answer for ({0},{1})", byMain, bySub));
                    break;
            }
        }

        /// <summary>
        /// A fresh SRP-6 challenge for the connection's account: salt s (a full 32 bytes), verifier
        /// v = g^x from the account's password md5hex(token), B = 3v + g^b. Filled into the (10,6)
        /// and (10,11) layout: B in a 32-byte slot, g in 1, N and s in 32.
        /// </summary>
        private void Challenge(out byte B_len, out byte[] B, out byte g_len, out byte[] g, out byte N_len, out byte[] N, out byte s_len, out byte[] s)
        {
            string szPassword = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(m_szToken)));
            do
            {
                m_s = BigInteger.Random(256);
            }
            while (m_s.getBytes().Length != CONST_DATA.SPR6_s_Len);
            BigInteger x = Srp6.Getx(m_s, Srp6.GetLogonHash(m_szSessionKey, szPassword));
            m_v = s_g.ModPow(x, s_N);
            m_b = BigInteger.Random(256);
            m_B = (3 * m_v + s_g.ModPow(m_b, s_N)) % s_N;
            byte[] arrB = m_B.getBytes();
            B_len = (byte)arrB.Length;
            B = new byte[CONST_DATA.SPR6_B_LEN];
            Array.Copy(arrB, B, arrB.Length);
            g = s_g.getBytes();
            g_len = (byte)g.Length;
            N = s_N.getBytes();
            N_len = (byte)N.Length;
            s = m_s.getBytes();
            s_len = (byte)s.Length;
        }

        /// <summary>
        /// (10,26) to each other connection signed in with this one's token (the same account by the
        /// same sign-in): it is signed out.
        /// </summary>
        private void SignedInElsewhere()
        {
            lock (m_server.m_lstConnections)
            {
                foreach (GateConnection other in m_server.m_lstConnections)
                {
                    if (other != this && other.m_bLoggedIn && other.m_szToken == m_szToken)
                    {
                        other.m_bLoggedIn = false;
                        other.Send(10, 26, Result((int)eLOGIN_RESULTCODE.RC_LOGIN_FIND_REPETITIONLOGIN));
                    }
                }
            }
        }

        /// <summary>Checks the client's proof M1 for its A against the current challenge.</summary>
        private bool CheckProof(byte[] arrA, byte[] arrM1)
        {
            if (m_B == null)
            {
                return false;
            }
            BigInteger A = new BigInteger(arrA);
            if (!(A % s_N > 0))
            {
                return false;
            }
            BigInteger u = Srp6.Getu(A, m_B);
            BigInteger S = (A * m_v.ModPow(u, s_N)).ModPow(m_b, s_N);
            BigInteger K = new BigInteger(Srp6.ShaInterleave(S));
            byte[] arrExpected = new Srp6(s_N, s_g).GetM(m_szSessionKey, m_s, A, m_B, K).getBytes();
            m_B = null;
            return arrExpected.Concat(new byte[CONST_DATA.SPR6_M_Len - arrExpected.Length]).SequenceEqual(arrM1);
        }

        /// <summary>A new 20-byte RC4 key for this connection, remembered for reconnects.</summary>
        private byte[] NewKey()
        {
            m_arrKey = RandomNumberGenerator.GetBytes(CONST_DATA.SPR6_sessionkey_Len);
            m_server.m_dicSessions[Convert.ToHexString(m_arrKey)] = new string[] { m_szSessionKey, m_szToken, m_player.m_szAccount };
            return m_arrKey;
        }
    }
}
