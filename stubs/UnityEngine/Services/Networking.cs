// Stand-in for UnityEngine.Networking.UnityWebRequest (and WWW.EscapeURL): real HTTP through HttpClient on a background task; the returned operation is done when the response or the error has arrived.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class WWW
    {
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }
}

namespace UnityEngine.Networking
{
    public abstract class UploadHandler
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public abstract class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private volatile bool _finished;
        public override bool isDone => _finished;
        internal void Finish() => _finished = true;
    }

    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        private readonly string _url;
        private readonly string _method;
        private readonly List<KeyValuePair<string, string>> _headers = new List<KeyValuePair<string, string>>();
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();

        public UnityWebRequest(string url, string method)
        {
            _url = url;
            _method = method;
        }

        public static UnityWebRequest Get(string url) => new UnityWebRequest(url, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public int timeout { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => !isNetworkError && responseCode >= 400;

        /// <summary>
        /// Headers are read only when SendWebRequest runs, so a header added after sending is
        /// ignored without error; Unity throws when a header is set on a request that has already
        /// been sent.
        /// </summary>
        public void SetRequestHeader(string name, string value) => _headers.Add(new KeyValuePair<string, string>(name, value));

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation();
            var request = new HttpRequestMessage(new HttpMethod(_method), _url);
            if (uploadHandler != null)
            {
                request.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(uploadHandler.contentType ?? "application/octet-stream");
            }
            foreach (var header in _headers)
            {
                if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
                {
                    request.Content.Headers.Remove(header.Key);
                    request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            if (timeout > 0) _cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            DownloadHandler download = downloadHandler;

            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await Client.SendAsync(request, _cancel.Token))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync(_cancel.Token);
                        if (download != null) download.data = body;
                        responseCode = (long)response.StatusCode;
                        if (responseCode >= 400) error = $"HTTP/1.1 {responseCode} {response.ReasonPhrase}";
                    }
                }
                catch (OperationCanceledException)
                {
                    isNetworkError = true;
                    error = "Request timeout";
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    // Every failure other than a timeout or an abort gets this one text, including
                    // a host name that does not resolve; Unity reports an unresolved host as
                    // "Cannot resolve destination host" instead.
                    error = "Cannot connect to destination host: " + (e.InnerException ?? e).Message;
                }
                finally
                {
                    request.Dispose();
                    operation.Finish();
                }
            });
            return operation;
        }

        // Aborts a request still under way.
        public void Dispose() => _cancel.Cancel();
    }
}
