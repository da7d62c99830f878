// Stand-in for URLClient's IHTTPResponse: status, headers, progress and body of a response.
using System.Collections.Generic;
using System.Text;

namespace URLClient
{
    public interface IHTTPResponse
    {
        int StatusCode { get; }

        IEnumerable<KeyValuePair<string, string>> Headers { get; }

        /// <summary>
        /// 0 to 1; stays 0 while the length is unknown, 1 when the body is complete.
        /// </summary>
        float Progress { get; }

        /// <summary>
        /// The body length the headers announce (0 when they don't).
        /// </summary>
        ulong ExpectedAcquiredContentLength { get; }

        /// <summary>
        /// The body bytes received so far.
        /// </summary>
        ulong AcquiredContentLength { get; }

        byte[] ContentToBytes();

        string ContentToString(Encoding encoding = null);
    }

    /// <summary>
    /// A response as its headers arrive; the transfer thread fills in the rest.
    /// </summary>
    internal class HTTPResponse : IHTTPResponse
    {
        private readonly HTTPResponseHandler handler_;

        internal HTTPResponse(int statusCode, Dictionary<string, string> headers, ulong expectedLength, HTTPResponseHandler handler)
        {
            StatusCode = statusCode;
            Headers = headers;
            ExpectedAcquiredContentLength = expectedLength;
            handler_ = handler;
        }

        public int StatusCode { get; private set; }

        public IEnumerable<KeyValuePair<string, string>> Headers { get; private set; }

        public ulong ExpectedAcquiredContentLength { get; private set; }

        public ulong AcquiredContentLength { get; internal set; }

        internal bool IsComplete { get; set; }

        public float Progress
        {
            get
            {
                if (IsComplete)
                {
                    return 1f;
                }
                return ExpectedAcquiredContentLength == 0 ? 0f : (float)AcquiredContentLength / ExpectedAcquiredContentLength;
            }
        }

        public byte[] ContentToBytes()
        {
            return handler_.GetBody();
        }

        public string ContentToString(Encoding encoding = null)
        {
            return (encoding ?? Encoding.UTF8).GetString(ContentToBytes());
        }
    }
}
