// Stands in for the engine's UnityEngine.WWW: a download started by the constructor, from a file
// (file://; a missing .bundle file in a folder that is there is a blank bundle) or over real HTTP
// (System.Net.Http), polled with isDone/progress, usable as a coroutine yield; error, bytes and assetBundle
// when done. As in the engine, a request is seen done from the frame after the one that made it on.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's WWW, this stub has no text property and no Dispose, so a download once
    /// started can't be stopped.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient s_http = new HttpClient();

        readonly string m_url;
        readonly int m_frame = Time.frameCount;
        volatile bool m_done;
        long m_received;
        long m_total = -1;
        string m_error;
        byte[] m_bytes;
        AssetBundle m_bundle;

        public WWW(string url)
        {
            m_url = url;
            Task.Run(Download);
        }

        public string url
        {
            get { return m_url; }
        }

        public bool isDone
        {
            get { return m_done && Time.frameCount > m_frame; }
        }

        public float progress
        {
            get
            {
                if (isDone)
                {
                    return 1f;
                }
                long total = Interlocked.Read(ref m_total);
                return total > 0 ? Mathf.Clamp01((float)Interlocked.Read(ref m_received) / total) : 0f;
            }
        }

        // Null when the download worked.
        public string error
        {
            get { return isDone ? m_error : null; }
        }

        public byte[] bytes
        {
            get
            {
                CheckDone();
                return m_bytes ?? Array.Empty<byte>();
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                CheckDone();
                if (m_bundle == null && m_error == null && m_bytes != null)
                {
                    m_bundle = new AssetBundle(m_bytes) { name = AssetFiles.LastName(m_url) };
                }
                return m_bundle;
            }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        void CheckDone()
        {
            if (!isDone)
            {
                throw new UnityException("WWW is not ready downloading yet");
            }
        }

        async Task Download()
        {
            try
            {
                Uri uri;
                if (!Uri.TryCreate(m_url, UriKind.Absolute, out uri))
                {
                    m_error = "Invalid URL: " + m_url;
                }
                else if (uri.IsFile && !File.Exists(uri.LocalPath) && uri.LocalPath.EndsWith(".bundle")
                    && Directory.Exists(Path.GetDirectoryName(uri.LocalPath)))
                {
                    // Missing art: a blank bundle, whose loads give placeholders.
                    m_bytes = Array.Empty<byte>();
                }
                else if (uri.IsFile)
                {
                    m_bytes = await File.ReadAllBytesAsync(uri.LocalPath);
                    Interlocked.Exchange(ref m_received, m_bytes.Length);
                }
                else
                {
                    using (HttpResponseMessage response = await s_http.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead))
                    {
                        Interlocked.Exchange(ref m_total, response.Content.Headers.ContentLength ?? -1);
                        MemoryStream body = new MemoryStream();
                        using (Stream stream = await response.Content.ReadAsStreamAsync())
                        {
                            byte[] buffer = new byte[16384];
                            int n;
                            while ((n = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                            {
                                body.Write(buffer, 0, n);
                                Interlocked.Add(ref m_received, n);
                            }
                        }
                        m_bytes = body.ToArray();
                        if (!response.IsSuccessStatusCode)
                        {
                            m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
            m_done = true;
        }
    }
}
