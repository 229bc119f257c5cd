// Stand-in for the game server (stubs/GameServer), usable in-process by tests: listens on 127.0.0.1
// only. The first hop pushes (30,0) with the gate's address on every connection; the gate answers the
// client (GateConnection); the HTTP side serves the update list, the package and the notice
// (GameServerHttp). Keeps each account's player state (PlayerState) and the reconnect sessions in memory.
// A test confirms a paid order with ConfirmPayment.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public class GameServerStandIn
    {
        /// <summary>The ready-made player, the start account's (player1).</summary>
        public PlayerState m_player = new PlayerState();
        /// <summary>The players of the other accounts, by account.</summary>
        public ConcurrentDictionary<string, PlayerState> m_dicPlayers = new ConcurrentDictionary<string, PlayerState>();
        public string[] m_arrServerNames = { "Server 1", "Server 2" };
        public int m_iKeepAliveSeconds = 30;
        public string m_szNotice = "Welcome! The servers are open.";
        /// <summary>The system notice pushed (89,7) after a sign-in, scrolled over the main page.</summary>
        public string m_szSysNotify = "Maintenance tonight at 23:00.";
        public uint m_dwPackageVer = 1;
        public string m_szPackageName = "Package1";
        public string m_szPackageTable = "Tips";
        /// <summary>The package's table: the Tips table with one loading tip more than the shipped one.</summary>
        public string m_szPackageTableText = "GAME_TIP_LOADING\ttip_loading_1\nGAME_TIP_LOADING\ttip_loading_2\nGAME_TIP_LOADING\ttip_loading_3\nGAME_TIP_WIN\ttip_win_1\nGAME_TIP_FAILED\ttip_failed_1\n";
        /// <summary>Receives one line per frame and HTTP request; null = quiet.</summary>
        public Action<string> m_onLog;

        /// <summary>Reconnect sessions: hex of the 20-byte key → { session key, token, account }.</summary>
        public ConcurrentDictionary<string, string[]> m_dicSessions = new ConcurrentDictionary<string, string[]>();
        public List<GateConnection> m_lstConnections = new List<GateConnection>();

        private TcpListener m_listenerFirstHop;
        private TcpListener m_listenerGate;
        private GameServerHttp m_http;
        private int m_iGatePort;

        public void Start(int iFirstHopPort, int iGatePort, int iHttpPort)
        {
            m_iGatePort = iGatePort;
            m_listenerFirstHop = new TcpListener(IPAddress.Loopback, iFirstHopPort);
            m_listenerGate = new TcpListener(IPAddress.Loopback, iGatePort);
            m_listenerFirstHop.Start();
            m_listenerGate.Start();
            m_http = new GameServerHttp(this);
            m_http.Start(iHttpPort);
            Task.Run(() => Accept(m_listenerFirstHop, OnFirstHop));
            Task.Run(() => Accept(m_listenerGate, OnGate));
        }

        public void Stop()
        {
            m_listenerFirstHop.Stop();
            m_listenerGate.Stop();
            m_http.Stop();
            DropConnections();
        }

        /// <summary>Closes every gate connection (the client goes offline); the sessions stay for a reconnect.</summary>
        public void DropConnections()
        {
            GateConnection[] arrConnections;
            lock (m_lstConnections)
            {
                arrConnections = m_lstConnections.ToArray();
            }
            foreach (GateConnection connection in arrConnections)
            {
                connection.Close();
            }
        }

        /// <summary>
        /// The player of an account: player1's is the ready-made one; an account not seen before
        /// starts as a new player of its own (level 1, no role until it names one).
        /// </summary>
        public PlayerState Player(string szAccount)
        {
            if (szAccount == "player1")
            {
                return m_player;
            }
            return m_dicPlayers.GetOrAdd(szAccount, delegate
            {
                PlayerState player = new PlayerState();
                player.m_bNewAccount = true;
                player.m_szNickName = string.Empty;
                player.m_dwCharID = m_player.m_dwCharID + 1 + (uint)m_dicPlayers.Count;
                player.m_dwUserNumber = m_player.m_dwUserNumber + 1 + (uint)m_dicPlayers.Count;
                player.m_byLevel = 1;
                player.m_dwExp = 0;
                return player;
            });
        }

        /// <summary>
        /// The payment platform's report that an order is paid; only a test calls it (the game and
        /// the platform SDK stand-in confirm nothing). The order must be one the gate issued at
        /// (100,0) and not yet paid (its serial is a key of that player's m_dicUnpaidOrders). The pay
        /// goods' reward goes to the player, its price (whole RMB) to the recharge total in
        /// hundredths, which the VIP level follows; the client gets the delivery (90,0) with the new
        /// totals and the recharge total (89,1). False for any other serial.
        /// </summary>
        public bool ConfirmPayment(string szOrderSerial)
        {
            ushort wGoods;
            PlayerState player = m_dicPlayers.Values.Append(m_player).FirstOrDefault(one => one.m_dicUnpaidOrders.ContainsKey(szOrderSerial));
            if (player == null || !player.m_dicUnpaidOrders.Remove(szOrderSerial, out wGoods))
            {
                return false;
            }
            StaticMarketInfo info = PlayerState.Goods(wGoods);
            List<CARDSLOTEX> lstCards = new List<CARDSLOTEX>();
            List<ITEMSLOTEX> lstItems = new List<ITEMSLOTEX>();
            player.Give(info.m_reward, lstCards, lstItems);
            player.Recharge(info.m_cost.m_dwRMB * 100);
            MSG_CG_PAY_PAYDELIVERGOODS_CMD deliver = PlayerState.Blank<MSG_CG_PAY_PAYDELIVERGOODS_CMD>();
            deliver.m_szPayOrderSerial = PlayerState.Pad(szOrderSerial, 64);
            player.Totals(deliver.m_sGiveItemPacket_Immediately, lstCards, lstItems);
            deliver.m_sGiveItemPacket_Immediately.m_dwPVPPoint = player.m_dwPVPPoint;
            MSG_CG_OTHER_RECHARGE_ACK recharge = PlayerState.Blank<MSG_CG_OTHER_RECHARGE_ACK>();
            recharge.m_dwRMB = player.m_dwRMB;
            GateConnection[] arrConnections;
            lock (m_lstConnections)
            {
                arrConnections = m_lstConnections.Where(connection => connection.m_player == player).ToArray();
            }
            foreach (GateConnection connection in arrConnections)
            {
                connection.Send(90, 0, deliver.GetBytes());
                connection.Send(89, 1, recharge.GetBytes());
                // The cumulative recharge's tiers reached move with the total.
                foreach (sActivityNoBattle_ForClient activity in player.Activities().Values.Where(PlayerState.IsRecharge))
                {
                    connection.SendActivityParam(activity);
                }
            }
            return true;
        }

        public void Log(string szLine)
        {
            if (m_onLog != null)
            {
                m_onLog(szLine);
            }
        }

        public void Remove(GateConnection connection)
        {
            lock (m_lstConnections)
            {
                m_lstConnections.Remove(connection);
            }
        }

        private async Task Accept(TcpListener listener, Action<TcpClient> onClient)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                new Thread(() => onClient(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// First hop: pushes (30,0) MSG_CB_GATE_MINLOAD_CMD (no serial) with the gate's address,
        /// 127.0.0.1 space-padded to 32 bytes, then waits until the client closes.
        /// </summary>
        private void OnFirstHop(TcpClient client)
        {
            Log("first hop: client connected");
            using (client)
            {
                MSG_CB_GATE_MINLOAD_CMD msg = PlayerState.Blank<MSG_CB_GATE_MINLOAD_CMD>();
                msg.m_szIP = PlayerState.Pad("127.0.0.1", 32);
                msg.m_szProt = m_iGatePort;
                try
                {
                    NetworkStream stream = client.GetStream();
                    byte[] arrFrame = GateConnection.Frame(30, 0, msg.GetBytes());
                    stream.Write(arrFrame, 0, arrFrame.Length);
                    while (stream.Read(new byte[256], 0, 256) > 0)
                    {
                    }
                }
                catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                }
            }
        }

        private void OnGate(TcpClient client)
        {
            Log("gate: client connected");
            GateConnection connection = new GateConnection(this, client);
            lock (m_lstConnections)
            {
                m_lstConnections.Add(connection);
            }
            connection.Run();
        }
    }
}
