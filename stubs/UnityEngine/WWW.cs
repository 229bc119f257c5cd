// Stand-in for the Unity engine (headless): WWW over HttpClient (GET, or POST of a WWWForm); a host
// name that does not resolve or a failed request sets error.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_lstFields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_lstFields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();
        private readonly Task m_task;
        private byte[] m_arrBytes;
        private string m_szError;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            m_task = Fetch(form);
        }

        async Task Fetch(WWWForm form)
        {
            try
            {
                using (HttpResponseMessage resp = form == null ? await s_client.GetAsync(url)
                    : await s_client.PostAsync(url, new FormUrlEncodedContent(form.m_lstFields)))
                {
                    m_arrBytes = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode) m_szError = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_szError = e.Message;
            }
        }

        public string url { get; private set; }
        public bool isDone { get { return m_task.IsCompleted; } }
        /// <summary>
        /// Progress only ever reads 0 or 1 in this stub, unlike Unity's WWW, which reports
        /// fractions while the download runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? m_szError : null; } }
        public byte[] bytes { get { return isDone && m_arrBytes != null ? m_arrBytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// Dispose does nothing here, while Unity's WWW aborts a download still running.
        /// </summary>
        public void Dispose() { }
    }
}
