// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest (GET over the same transport as WWW); the
// namespace is where the game's files look for it.
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        Task<WebResult> m_Task;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
            downloadHandler = new DownloadHandlerBuffer();
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone { get { return m_Task != null && WebTransport.Poll(m_Task) != null && Result() != null; } }
        public bool isNetworkError { get { var r = Result(); return r != null && r.NetworkError; } }
        public bool isHttpError { get { var r = Result(); return r != null && !r.NetworkError && r.ResponseCode >= 400; } }
        public string error { get { var r = Result(); return r == null ? null : r.Error; } }
        public long responseCode { get { var r = Result(); return r == null ? 0 : r.ResponseCode; } }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation(this);
            m_Task = WebTransport.Fetch(url, method, null, m_Cancel.Token);
            m_Task.ContinueWith(t => EngineHost.Post(op.Complete));
            return op;
        }

        public void Dispose() { m_Cancel.Cancel(); }

        WebResult Result()
        {
            var r = m_Task != null && m_Task.IsCompleted ? m_Task.Result : null;
            if (r != null && downloadHandler != null && downloadHandler.m_Data == null) downloadHandler.m_Data = r.Bytes;
            return r;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; private set; }
        public override bool isDone { get { return webRequest.isDone; } }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public string text { get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); } }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }
}
