// Stand-in for the game server (stubs/GameServer): the console program. Reads the settings (ports from
// the arguments --first-hop-port/--gate-port/--http-port/--keepalive-seconds or the environment
// variables GAMESERVER_FIRST_HOP_PORT/GAMESERVER_GATE_PORT/GAMESERVER_HTTP_PORT/
// GAMESERVER_KEEPALIVE_SECONDS; defaults 5555, 5556, 8080, 30), runs GameServerStandIn on 127.0.0.1
// and stops on Ctrl+C.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        private static int Setting(string[] args, string szArg, string szEnv, int iDefault)
        {
            int iIndex = Array.IndexOf(args, szArg);
            string szValue = iIndex >= 0 && iIndex + 1 < args.Length ? args[iIndex + 1] : Environment.GetEnvironmentVariable(szEnv);
            return string.IsNullOrEmpty(szValue) ? iDefault : int.Parse(szValue);
        }

        public static void Main(string[] args)
        {
            int iFirstHopPort = Setting(args, "--first-hop-port", "GAMESERVER_FIRST_HOP_PORT", 5555);
            int iGatePort = Setting(args, "--gate-port", "GAMESERVER_GATE_PORT", 5556);
            int iHttpPort = Setting(args, "--http-port", "GAMESERVER_HTTP_PORT", 8080);
            GameServerStandIn server = new GameServerStandIn();
            server.m_iKeepAliveSeconds = Setting(args, "--keepalive-seconds", "GAMESERVER_KEEPALIVE_SECONDS", 30);
            server.m_onLog = Console.WriteLine;
            server.Start(iFirstHopPort, iGatePort, iHttpPort);
            Console.WriteLine("Game server stand-in on 127.0.0.1: first hop {0}, gate {1}, http {2} (Ctrl+C stops)", iFirstHopPort, iGatePort, iHttpPort);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
        }
    }
}
