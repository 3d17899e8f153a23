// Stand-in for Unity's WWW: a download (see WebTransport) that a coroutine can yield until it is done; the
// body as text or bytes, a blank texture or audio clip, or an asset bundle (the plain form in AssetFiles.cs).
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        readonly Task<WebResult> m_Task;
        AssetBundle m_AssetBundle;

        public WWW(string url)
        {
            m_Task = WebTransport.Fetch(url, "GET", null, m_Cancel.Token);
        }

        public override bool keepWaiting { get { return !isDone; } }
        public bool isDone { get { return WebTransport.Poll(m_Task) != null; } }

        public string error { get { return m_Task.IsCompleted ? m_Task.Result.Error : null; } }

        public byte[] bytes { get { return Result().Bytes; } }

        public string text
        {
            get
            {
                var b = Result().Bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        // A new blank texture on each call, as the engine makes one per call.
        public Texture2D texture { get { Result(); return (Texture2D)AssetFiles.Placeholder(typeof(Texture2D), ""); } }

        public AudioClip audioClip { get { Result(); return (AudioClip)AssetFiles.Placeholder(typeof(AudioClip), ""); } }

        public AssetBundle assetBundle
        {
            get
            {
                var r = Result();
                if (m_AssetBundle == null && r.Error == null) m_AssetBundle = AssetBundle.FromDownload(r.Bytes, r.LocalFile);
                return m_AssetBundle;
            }
        }

        public void Dispose()
        {
            m_Cancel.Cancel();
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        WebResult Result()
        {
            if (!m_Task.IsCompleted) throw new UnityException("WWW is not ready downloading yet");
            return m_Task.Result;
        }
    }
}
