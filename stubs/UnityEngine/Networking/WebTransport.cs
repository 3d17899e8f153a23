// Stand-in for the engine's download transport behind WWW: http and https through
// HttpClient (which honours the standard http_proxy/https_proxy/no_proxy variables), file:// URLs and plain
// paths read from disk. Runs in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class WebResult
    {
        public byte[] Bytes = new byte[0];
        public string Error;
        public string LocalFile;
    }

    internal static class WebTransport
    {
        static readonly HttpClient s_Client = new HttpClient();

        // The file a file:// URL or plain path names, or null for a web URL.
        internal static string LocalPath(string url)
        {
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) return null;
            if (!url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) return url;
            var path = Uri.UnescapeDataString(url.Substring(5));
            if (path.StartsWith("//")) path = "/" + path.TrimStart('/');
            return path;
        }

        // The result once the download is done. While it is not, the caller (polling once a frame) waits up to
        // a frame's length of real time for it, as time passes during an engine frame; so a frame loop that runs
        // frames back to back still sees downloads finish within a bounded number of frames.
        internal static WebResult Poll(Task<WebResult> task)
        {
            if (!task.IsCompleted) task.Wait(FrameMilliseconds);
            return task.IsCompleted ? task.Result : null;
        }

        const int FrameMilliseconds = 33;

        internal static Task<WebResult> Fetch(string url, string method, byte[] body, CancellationToken cancel)
        {
            return Task.Run(async () =>
            {
                var result = new WebResult();
                var local = LocalPath(url);
                try
                {
                    if (local != null)
                    {
                        if (!File.Exists(local))
                        {
                            result.Error = "Couldn't open file " + local;
                            return result;
                        }
                        result.Bytes = File.ReadAllBytes(local);
                        result.LocalFile = Path.GetFullPath(local);
                        return result;
                    }
                    using (var request = new HttpRequestMessage(new HttpMethod(method), url))
                    {
                        if (body != null) request.Content = new ByteArrayContent(body);
                        using (var response = await s_Client.SendAsync(request, cancel).ConfigureAwait(false))
                        {
                            result.Bytes = await response.Content.ReadAsByteArrayAsync(cancel).ConfigureAwait(false);
                            if (!response.IsSuccessStatusCode) result.Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    result.Error = "Request aborted";
                }
                catch (Exception e) when (e is HttpRequestException || e is IOException || e is UnauthorizedAccessException || e is InvalidOperationException || e is UriFormatException)
                {
                    result.Error = e.Message;
                }
                return result;
            });
        }
    }
}
