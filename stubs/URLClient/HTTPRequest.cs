// Stand-in for URLClient's HTTPRequest: URL, method, headers and body of one request.
using System.Collections.Generic;
using System.Text;

namespace URLClient
{
    /// <summary>
    /// A request built by chained setters, each returning the request itself.
    /// </summary>
    public class HTTPRequest
    {
        public HTTPRequest()
        {
            url = new URL(null);
            Method = "GET";
            Headers = new List<KeyValuePair<string, string>>();
        }

        public URL url { get; private set; }

        internal string Method { get; private set; }

        internal List<KeyValuePair<string, string>> Headers { get; private set; }

        internal byte[] Content { get; private set; }

        public HTTPRequest SetURL(string value)
        {
            url = new URL(value);
            return this;
        }

        /// <summary>
        /// Sets a header, replacing one of the same name.
        /// </summary>
        public HTTPRequest SetHeader(string name, string value)
        {
            Headers.RemoveAll(h => string.Equals(h.Key, name, System.StringComparison.OrdinalIgnoreCase));
            Headers.Add(new KeyValuePair<string, string>(name, value));
            return this;
        }

        public HTTPRequest Get()
        {
            Method = "GET";
            return this;
        }

        public HTTPRequest Post()
        {
            Method = "POST";
            return this;
        }

        /// <summary>
        /// Sets the body as text (UTF-8 when no encoding is given); a content type, if given, is set
        /// as the Content-Type header.
        /// </summary>
        public HTTPRequest SetContentString(string content, string contentType, Encoding encoding)
        {
            Content = (encoding ?? Encoding.UTF8).GetBytes(content ?? string.Empty);
            if (contentType != null)
            {
                SetHeader("Content-Type", contentType);
            }
            return this;
        }
    }

    /// <summary>
    /// The URL of a request as it was given.
    /// </summary>
    public class URL
    {
        public URL(string rawString)
        {
            RawString = rawString;
        }

        public string RawString { get; private set; }

        public override string ToString()
        {
            return RawString;
        }
    }
}
