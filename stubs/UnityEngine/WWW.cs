// Stand-in for Unity's WWW: fetches an http(s):// address with HttpClient, or a file:// address
// from disk, on a background task so the frame loop never waits. progress follows the bytes
// received when the length is known (else it is 0 until done); error is set on an HTTP failure
// status ("404 Not Found") or when the connection or file fails, and is null on success.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW
    {
        static readonly HttpClient s_client = new HttpClient();

        long m_received;
        long m_total = -1;
        byte[] m_bytes = new byte[0];
        string m_error;
        volatile bool m_isDone;

        public WWW(string url)
        {
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Task.Run(() => FetchHttp(url));
            }
            else if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                Task.Run(() => FetchFile(url));
            }
            else
            {
                Finish(null, url + " malformed");
            }
        }

        public bool isDone
        {
            get { return m_isDone; }
        }

        public float progress
        {
            get
            {
                if (m_isDone)
                {
                    return 1f;
                }
                long total = Interlocked.Read(ref m_total);
                return total > 0 ? Math.Min(1f, (float)Interlocked.Read(ref m_received) / total) : 0f;
            }
        }

        /// <summary>
        /// The data once done; empty before that and on error.
        /// </summary>
        public byte[] bytes
        {
            get { return m_isDone ? m_bytes : new byte[0]; }
        }

        public string error
        {
            get { return m_isDone ? m_error : null; }
        }

        async Task FetchHttp(string address)
        {
            try
            {
                using (HttpResponseMessage response = await s_client.GetAsync(address, HttpCompletionOption.ResponseHeadersRead))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        Finish(null, (int)response.StatusCode + " " + response.ReasonPhrase);
                        return;
                    }
                    Interlocked.Exchange(ref m_total, response.Content.Headers.ContentLength ?? -1);
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    using (MemoryStream data = new MemoryStream())
                    {
                        byte[] buffer = new byte[16384];
                        int read;
                        while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            data.Write(buffer, 0, read);
                            Interlocked.Add(ref m_received, read);
                        }
                        Finish(data.ToArray(), null);
                    }
                }
            }
            catch (Exception e)
            {
                Finish(null, e.Message);
            }
        }

        void FetchFile(string address)
        {
            string path = new Uri(address).LocalPath;
            try
            {
                Finish(File.ReadAllBytes(path), null);
            }
            catch (Exception)
            {
                Finish(null, "Couldn't open file " + path);
            }
        }

        void Finish(byte[] data, string error)
        {
            if (data != null)
            {
                m_bytes = data;
            }
            m_error = error;
            m_isDone = true;
        }
    }
}
