// Stand-in for URLClient's HTTPClient: runs one request over System.Net.Http on a worker thread while the caller polls it each frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace URLClient
{
    public enum ConnectionState
    {
        Ready,
        Connecting,
        Receiving,
        Done,
    }

    /// <summary>
    /// One transfer. It starts on Start() or on the first look at its state, so settings made right
    /// after construction (ConnectionTimeout) still apply.
    /// </summary>
    public class HTTPClient : IDisposable
    {
        public enum URLClientError
        {
            CONNECTION_FAILED = 1,
            CANCELLED = 2,
            FILE_WRITE_FAILED = 10,
            CONNECTED_TIMEOUT = 14,
        }

        private const string ErrorDomain = "URLClient";

        // The server stand-in (HttpListener) drops a kept-alive connection idle for 15 s; one idle 10 s is not reused, so no request goes out on it as it closes.
        private static readonly HttpClient Http = new HttpClient(new SocketsHttpHandler { PooledConnectionIdleTimeout = TimeSpan.FromSeconds(10) }) { Timeout = Timeout.InfiniteTimeSpan };
        private static readonly HttpClient HttpAnyCertificate = new HttpClient(
            new HttpClientHandler { ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator })
            { Timeout = Timeout.InfiniteTimeSpan };
        private static int lastConnectionId_;

        private readonly HTTPResponseHandler handler_;
        private readonly CancellationTokenSource cancel_ = new CancellationTokenSource();
        private readonly object lock_ = new object();
        private volatile HTTPResponse response_;
        private volatile Error error_;
        private volatile int state_ = (int)ConnectionState.Ready;

        public HTTPClient(HTTPRequest request, HTTPResponseHandler handler)
        {
            Request = request;
            handler_ = handler ?? new HTTPResponseMemoryStreamHandler();
            ConnectionTimeout = 60f;
            ConnectionID = (uint)Interlocked.Increment(ref lastConnectionId_);
        }

        public HTTPClient(string url)
            : this(new HTTPRequest().SetURL(url).Get(), null)
        {
        }

        public HTTPClient(string url, string destinationPath)
            : this(new HTTPRequest().SetURL(url).Get(), new HTTPResponseDownloadHandler(destinationPath, false))
        {
        }

        public HTTPRequest Request { get; private set; }

        /// <summary>
        /// Seconds allowed for connecting and receiving the response headers.
        /// </summary>
        public float ConnectionTimeout { get; set; }

        public uint ConnectionID { get; private set; }

        public ConnectionState State
        {
            get
            {
                Start();
                return (ConnectionState)state_;
            }
        }

        public bool IsDone
        {
            get { return State == ConnectionState.Done; }
        }

        /// <summary>
        /// Null until the response headers have arrived.
        /// </summary>
        public IHTTPResponse Response
        {
            get
            {
                Start();
                return response_;
            }
        }

        /// <summary>
        /// Null unless the transfer failed (an HTTP error status is not a transfer failure).
        /// </summary>
        public Error Error
        {
            get { return error_; }
        }

        public void Start()
        {
            lock (lock_)
            {
                if (state_ != (int)ConnectionState.Ready)
                {
                    return;
                }
                state_ = (int)ConnectionState.Connecting;
            }
            Task.Run(Run);
        }

        /// <summary>
        /// Stops a running transfer; false when it had already finished.
        /// </summary>
        public bool Cancel()
        {
            if (state_ == (int)ConnectionState.Done)
            {
                return false;
            }
            lock (lock_)
            {
                if (state_ == (int)ConnectionState.Ready)
                {
                    error_ = new Error(ErrorDomain, (long)URLClientError.CANCELLED, "Cancelled");
                    state_ = (int)ConnectionState.Done;
                    return true;
                }
            }
            cancel_.Cancel();
            return true;
        }

        public void Dispose()
        {
            if (state_ != (int)ConnectionState.Done)
            {
                cancel_.Cancel();
            }
        }

        private async Task Run()
        {
            try
            {
                using (HttpRequestMessage message = BuildMessage())
                using (var connect = CancellationTokenSource.CreateLinkedTokenSource(cancel_.Token))
                {
                    if (ConnectionTimeout > 0f)
                    {
                        connect.CancelAfter(TimeSpan.FromSeconds(ConnectionTimeout));
                    }
                    HttpClient http = handler_.AllowInvalidSSLCertificates ? HttpAnyCertificate : Http;
                    HttpResponseMessage received;
                    try
                    {
                        received = await http.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, connect.Token);
                    }
                    catch (OperationCanceledException) when (!cancel_.IsCancellationRequested)
                    {
                        Fail(URLClientError.CONNECTED_TIMEOUT, "Connection timed out");
                        return;
                    }
                    using (received)
                    {
                        await Receive(received);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                Fail(URLClientError.CANCELLED, "Cancelled");
            }
            catch (HttpRequestException e)
            {
                Fail(URLClientError.CONNECTION_FAILED, e.Message);
            }
            catch (IOException e)
            {
                Fail(cancel_.IsCancellationRequested ? URLClientError.CANCELLED : URLClientError.FILE_WRITE_FAILED, e.Message);
            }
            catch (Exception e)
            {
                Fail(URLClientError.CONNECTION_FAILED, e.Message);
            }
            finally
            {
                state_ = (int)ConnectionState.Done;
            }
        }

        private HttpRequestMessage BuildMessage()
        {
            var message = new HttpRequestMessage(new HttpMethod(Request.Method), Request.url.RawString);
            if (Request.Content != null)
            {
                message.Content = new ByteArrayContent(Request.Content);
            }
            foreach (KeyValuePair<string, string> header in Request.Headers)
            {
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    if (message.Content == null)
                    {
                        message.Content = new ByteArrayContent(new byte[0]);
                    }
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            return message;
        }

        /// <summary>
        /// Publishes the status and headers, then streams the body into the handler.
        /// </summary>
        private async Task Receive(HttpResponseMessage received)
        {
            var headers = new Dictionary<string, string>();
            foreach (var header in received.Headers.NonValidated.Concat(received.Content.Headers.NonValidated))
            {
                headers[header.Key] = string.Join(", ", header.Value);
            }
            long? length = received.Content.Headers.ContentLength;
            var response = new HTTPResponse((int)received.StatusCode, headers, length.HasValue ? (ulong)length.Value : 0UL, handler_);
            response_ = response;
            state_ = (int)ConnectionState.Receiving;

            Stream body = handler_.OpenBody();
            try
            {
                using (Stream input = await received.Content.ReadAsStreamAsync(cancel_.Token))
                {
                    byte[] buffer = new byte[81920];
                    int read;
                    while ((read = await input.ReadAsync(buffer, 0, buffer.Length, cancel_.Token)) > 0)
                    {
                        await body.WriteAsync(buffer, 0, read, cancel_.Token);
                        response.AcquiredContentLength += (ulong)read;
                    }
                }
            }
            finally
            {
                if (body is FileStream)
                {
                    body.Dispose();
                }
            }
            response.IsComplete = true;
        }

        private void Fail(URLClientError code, string description)
        {
            error_ = new Error(ErrorDomain, (long)code, description);
        }
    }
}
