// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest (engine module): called members only, real HTTP.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// The transfer runs on the thread pool over one shared HttpClient; the request completes (result,
    /// response, the operation's completed event) on the main thread at the start of the next frame.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        private sealed class Response
        {
            public long Code;
            public Dictionary<string, string> Headers;
            public byte[] Data;
            public string Error;
            public Result Result;
        }

        // Redirects are followed here rather than by the handler, so redirectLimit applies per request.
        private static readonly HttpClient Client = new HttpClient(new SocketsHttpHandler { AllowAutoRedirect = false })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        private readonly Dictionary<string, string> _requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, string> _responseHeaders;
        private UnityWebRequestAsyncOperation _operation;
        private CancellationTokenSource _cancel;
        private Task<Response> _transfer;

        public UnityWebRequest(string url)
        {
            this.url = url;
            method = "GET";
        }

        public UnityWebRequest(Uri uri, string method)
        {
            url = uri.AbsoluteUri;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        /// <summary>Seconds; 0 means no timeout.</summary>
        public int timeout { get; set; }
        public int redirectLimit { get; set; } = 32;
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        /// <summary>Null unless the request failed or the server answered with an error status.</summary>
        public string error { get; private set; }

        public void SetRequestHeader(string name, string value)
        {
            _requestHeaders[name] = value;
        }

        public string GetResponseHeader(string name)
        {
            return _responseHeaders != null && _responseHeaders.TryGetValue(name, out string value) ? value : null;
        }

        public Dictionary<string, string> GetResponseHeaders()
        {
            return _responseHeaders;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (_operation != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; create a new one.");
            }

            _operation = new UnityWebRequestAsyncOperation(this);
            _cancel = new CancellationTokenSource();
            if (timeout > 0)
            {
                _cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            }

            string requestMethod = method;
            string requestUrl = url;
            byte[] body = uploadHandler?.Data;
            var headers = _requestHeaders.ToArray();
            int redirects = redirectLimit;
            CancellationToken token = _cancel.Token;
            _transfer = Task.Run(() => TransferAsync(requestMethod, requestUrl, headers, body, redirects, token));
            EngineHost.FrameStarted += OnFrameStarted;
            return _operation;
        }

        /// <summary>Stops the transfer; the request completes at once as a connection error.</summary>
        public void Abort()
        {
            if (_operation == null || _operation.isDone)
            {
                return;
            }

            _cancel.Cancel();
            Finish(new Response { Error = "Request aborted", Result = Result.ConnectionError });
        }

        public void Dispose()
        {
            Abort();
            _cancel?.Dispose();
        }

        private void OnFrameStarted()
        {
            if (_transfer.IsCompleted)
            {
                Finish(_transfer.Result);
            }
        }

        private void Finish(Response response)
        {
            EngineHost.FrameStarted -= OnFrameStarted;
            responseCode = response.Code;
            _responseHeaders = response.Headers;
            error = response.Error;
            result = response.Result;
            if (downloadHandler != null)
            {
                downloadHandler.data = response.Data;
            }
            _operation.Complete();
        }

        private static async Task<Response> TransferAsync(string method, string url, KeyValuePair<string, string>[] headers,
            byte[] body, int redirects, CancellationToken token)
        {
            try
            {
                var uri = new Uri(url);
                while (true)
                {
                    using var message = new HttpRequestMessage(new HttpMethod(method), uri);
                    if (body != null)
                    {
                        message.Content = new ByteArrayContent(body);
                    }
                    foreach (var (name, value) in headers)
                    {
                        // Content headers (Content-Type) only go on a request that has a body.
                        if (!message.Headers.TryAddWithoutValidation(name, value))
                        {
                            message.Content?.Headers.TryAddWithoutValidation(name, value);
                        }
                    }

                    using HttpResponseMessage response = await Client.SendAsync(message, token);
                    int code = (int)response.StatusCode;
                    // Once redirectLimit redirects (a limit above zero) have been followed, a
                    // further 3xx answer is returned as the response itself, and it counts as a
                    // Success because its code is under 400. Unity instead halts the request with
                    // a redirect-limit-exceeded error.
                    if (code is 301 or 302 or 303 or 307 or 308 && response.Headers.Location != null && redirects-- > 0)
                    {
                        uri = new Uri(uri, response.Headers.Location);
                        // As browsers do, 301/302/303 continue as a GET without the body.
                        if (code is 301 or 302 or 303 && method != "HEAD")
                        {
                            method = "GET";
                            body = null;
                        }
                        continue;
                    }

                    byte[] data = await response.Content.ReadAsByteArrayAsync(token);
                    return new Response
                    {
                        Code = code,
                        Headers = response.Headers.Concat(response.Content.Headers)
                            .ToDictionary(h => h.Key, h => string.Join(", ", h.Value), StringComparer.OrdinalIgnoreCase),
                        Data = data,
                        Error = code >= 400 ? $"HTTP/1.1 {code} {response.ReasonPhrase}" : null,
                        Result = code >= 400 ? Result.ProtocolError : Result.Success
                    };
                }
            }
            catch (OperationCanceledException) when (token.IsCancellationRequested)
            {
                return new Response { Error = "Request timeout", Result = Result.ConnectionError };
            }
            catch (Exception e) when (e is HttpRequestException or UriFormatException or InvalidOperationException)
            {
                // These errors carry the .NET exception message, so their text differs from
                // Unity's fixed messages such as "Cannot resolve destination host".
                return new Response { Error = e.Message, Result = Result.ConnectionError };
            }
        }
    }
}
