// Stand-in for the game server (stubs/GameServer): the HTTP side on 127.0.0.1 (HttpListener). Serves
// by file name whatever the path before it: "update.txt", the hot-update list in the form
// AssetsManager reads with DataTable (version, package name, md5 of the zip, state; tab-separated),
// "<package>.zip", one package built in memory with SharpZipLib holding one table .txt, and
// "notice.txt", the notice text GetGonggao shows.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;

namespace GameServer
{
    public class GameServerHttp
    {
        private readonly GameServerStandIn m_server;
        private readonly HttpListener m_listener = new HttpListener();
        private byte[] m_arrPackage;

        public GameServerHttp(GameServerStandIn server)
        {
            m_server = server;
        }

        public void Start(int iPort)
        {
            m_arrPackage = BuildPackage();
            m_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", iPort));
            m_listener.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            m_listener.Close();
        }

        /// <summary>The update list: one row, package version m_dwPackageVer, state ADD.</summary>
        public string UpdateList()
        {
            return string.Format("{0}\t{1}\t{2}\tADD\n", m_server.m_dwPackageVer, m_server.m_szPackageName, Convert.ToHexStringLower(MD5.HashData(m_arrPackage)));
        }

        /// <summary>The package zip: the entry "<table>.txt", which the client unpacks and reads instead of its built-in table.</summary>
        private byte[] BuildPackage()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (ZipOutputStream zip = new ZipOutputStream(stream))
                {
                    zip.UseZip64 = UseZip64.Off;
                    byte[] arrTable = Encoding.UTF8.GetBytes(m_server.m_szPackageTableText);
                    zip.PutNextEntry(new ZipEntry(m_server.m_szPackageTable + ".txt") { Size = arrTable.Length });
                    zip.Write(arrTable, 0, arrTable.Length);
                    zip.CloseEntry();
                }
                return stream.ToArray();
            }
        }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await m_listener.GetContextAsync();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                string szName = Path.GetFileName(context.Request.Url.AbsolutePath);
                byte[] arrBody = null;
                if (szName == "update.txt")
                {
                    arrBody = Encoding.UTF8.GetBytes(UpdateList());
                }
                else if (szName == m_server.m_szPackageName + ".zip")
                {
                    arrBody = m_arrPackage;
                }
                else if (szName == "notice.txt")
                {
                    arrBody = Encoding.UTF8.GetBytes(m_server.m_szNotice);
                }
                m_server.Log(string.Format("http {0} -> {1}", context.Request.Url.AbsolutePath, arrBody == null ? "404" : arrBody.Length + " bytes"));
                try
                {
                    context.Response.StatusCode = arrBody == null ? 404 : 200;
                    arrBody = arrBody ?? new byte[0];
                    context.Response.ContentLength64 = arrBody.Length;
                    context.Response.OutputStream.Write(arrBody, 0, arrBody.Length);
                    context.Response.Close();
                }
                catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException)
                {
                }
            }
        }
    }
}
