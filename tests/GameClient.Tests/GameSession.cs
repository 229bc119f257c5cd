using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameServer;
using Xunit;

/// <summary>
/// The game as a person plays it: the player program (its first scene, the start component)
/// started in a process of its own, pointed by its settings at a game-server stand-in in this
/// process, and driven with the typed touch commands.
/// </summary>
public sealed class GameSession : IDisposable
{
    public readonly GameServerStandIn m_server;
    public readonly string m_szDataFolder = Path.Combine(Path.GetTempPath(), "gameclient-" + Guid.NewGuid().ToString("N"));
    public readonly Process m_process;
    private readonly int m_iFirstHop, m_iHttp;
    private readonly bool m_bOwnServer;
    private readonly StringBuilder m_sbOutput = new StringBuilder();

    /// <summary>A game with its own server stand-in, or a second game against the first's; settings are extra environment variables.</summary>
    public GameSession(Action<GameServerStandIn> setUp = null, GameSession first = null, params string[] arrSettings)
    {
        m_bOwnServer = first == null;
        m_server = m_bOwnServer ? new GameServerStandIn() : first.m_server;
        if (setUp != null)
        {
            setUp(m_server);
        }
        m_iFirstHop = m_bOwnServer ? FreePort() : first.m_iFirstHop;
        m_iHttp = m_bOwnServer ? FreePort() : first.m_iHttp;
        if (m_bOwnServer)
        {
            m_server.Start(m_iFirstHop, FreePort(), m_iHttp);
        }

        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + typeof(GameStart).Assembly.Location + "\"");
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        info.UseShellExecute = false;
        info.Environment["GAMECLIENT_LOGIN_HOST"] = "127.0.0.1";
        info.Environment["GAMECLIENT_LOGIN_PORT"] = m_iFirstHop.ToString();
        info.Environment["GAMECLIENT_UPDATE_URL"] = "http://127.0.0.1:" + m_iHttp + "/Official/";
        info.Environment["GAMECLIENT_NOTICE_URL"] = "http://127.0.0.1:" + m_iHttp + "/Official/notice.txt";
        info.Environment["GAMECLIENT_DATA"] = m_szDataFolder;
        info.Environment["GAMECLIENT_TOUCH_PAUSE"] = "0.2";
        foreach (string szSetting in arrSettings)
        {
            info.Environment[szSetting.Split('=')[0]] = szSetting.Substring(szSetting.IndexOf('=') + 1);
        }
        m_process = Process.Start(info);
        m_process.OutputDataReceived += (sender, e) => { lock (m_sbOutput) { m_sbOutput.Append(e.Data).Append('\n'); } };
        m_process.ErrorDataReceived += (sender, e) => { lock (m_sbOutput) { m_sbOutput.Append(e.Data).Append('\n'); } };
        m_process.BeginOutputReadLine();
        m_process.BeginErrorReadLine();
    }

    internal static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return iPort;
    }

    /// <summary>All that the program has printed so far.</summary>
    public string Output
    {
        get { lock (m_sbOutput) { return m_sbOutput.ToString(); } }
    }

    public void Touch(string szCommand)
    {
        m_process.StandardInput.WriteLine(szCommand);
        m_process.StandardInput.Flush();
    }

    /// <summary>The active views as `screen` prints them.</summary>
    public string Screen()
    {
        int iStart = Output.Length;
        Touch("screen");
        Stopwatch watch = Stopwatch.StartNew();
        while (watch.Elapsed.TotalSeconds < 10)
        {
            string szNew = Output.Substring(iStart);
            int iRoot = szNew.IndexOf("UI Root\n");
            int iEnd = iRoot < 0 ? -1 : szNew.IndexOf("\n\n", iRoot);
            if (iEnd >= 0)
            {
                return szNew.Substring(iRoot, iEnd - iRoot + 1);
            }
            Thread.Sleep(50);
        }
        return "";
    }

    /// <summary>Looks at the screen until it shows the text; fails the test after the timeout.</summary>
    public string WaitFor(string szText, float fSeconds = 20)
    {
        Stopwatch watch = Stopwatch.StartNew();
        string szScreen = "";
        while (watch.Elapsed.TotalSeconds < fSeconds)
        {
            szScreen = Screen();
            if (szScreen.Contains(szText))
            {
                return szScreen;
            }
            Thread.Sleep(200);
        }
        Assert.Fail("the screen never showed " + szText + "\n--- last screen:\n" + szScreen + "\n--- output:\n" + Output);
        return null;
    }

    /// <summary>
    /// Start, sign in and choose the first server: the main menu shows, and its loading mask goes
    /// when the menu's loads are done (a tap before that can come between them).
    /// </summary>
    public string SignIn()
    {
        WaitFor("onclick_Start");
        Touch("click onclick_Start");
        WaitFor("SingleServer(Clone)");
        Touch("click SingleServer(Clone)");
        WaitFor("MainPageButtom(Clone)");
        return LookUntil(szScreen => !szScreen.Contains("LoadingPage(Clone)"), 20);
    }

    /// <summary>
    /// Looks at the screen again at once, without WaitFor's rest, until it holds or the time is up
    /// (only as fast as the session's touch pause lets the game answer); returns the last screen.
    /// </summary>
    public string LookUntil(Func<string, bool> holds, float fSeconds)
    {
        Stopwatch watch = Stopwatch.StartNew();
        string szScreen = Screen();
        while (!holds(szScreen) && watch.Elapsed.TotalSeconds < fSeconds)
        {
            szScreen = Screen();
        }
        return szScreen;
    }

    /// <summary>
    /// From the main menu: the diamond shop's 300-diamond pay goods (30 RMB) ordered; the serial the
    /// server issued for it, which only a test's own call may confirm.
    /// </summary>
    public string OrderThirty()
    {
        Touch("click onclick_Market");
        Touch("click onclick_BuyDiamond");
        WaitFor("label_ItemName  \"60 diamonds\"");
        Touch("click 1/obj_GetBtn");
        for (int i = 0; i < 100 && m_server.m_player.m_dicUnpaidOrders.Count == 0; i++)
        {
            Thread.Sleep(100);
        }
        return m_server.m_player.m_dicUnpaidOrders.Keys.Single();
    }

    public void Dispose()
    {
        try
        {
            Touch("quit");
            if (!m_process.WaitForExit(5000))
            {
                m_process.Kill(true);
            }
        }
        catch (Exception)
        {
        }
        if (m_bOwnServer)
        {
            m_server.Stop();
        }
        if (Directory.Exists(m_szDataFolder))
        {
            Directory.Delete(m_szDataFolder, true);
        }
    }
}
