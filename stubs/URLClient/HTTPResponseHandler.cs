// Stand-in for URLClient's response handlers: where a response body goes (memory or a file).
using System.IO;

namespace URLClient
{
    public abstract class HTTPResponseHandler
    {
        internal bool AllowInvalidSSLCertificates { get; private set; }

        public void SetAllowInvalidSSLCertificates(bool allow)
        {
            AllowInvalidSSLCertificates = allow;
        }

        /// <summary>
        /// The stream the body is written to.
        /// </summary>
        internal abstract Stream OpenBody();

        /// <summary>
        /// The body received so far.
        /// </summary>
        internal abstract byte[] GetBody();
    }

    /// <summary>
    /// Keeps the body in memory.
    /// </summary>
    public class HTTPResponseMemoryStreamHandler : HTTPResponseHandler
    {
        private readonly MemoryStream body_ = new MemoryStream();

        internal override Stream OpenBody()
        {
            return body_;
        }

        internal override byte[] GetBody()
        {
            return body_.ToArray();
        }
    }

    /// <summary>
    /// Writes the body to a file, replacing it unless append is set.
    /// </summary>
    public class HTTPResponseDownloadHandler : HTTPResponseHandler
    {
        private readonly string path_;
        private readonly bool append_;

        public HTTPResponseDownloadHandler(string path, bool append)
        {
            path_ = path;
            append_ = append;
        }

        internal override Stream OpenBody()
        {
            return new FileStream(path_, append_ ? FileMode.Append : FileMode.Create, FileAccess.Write);
        }

        internal override byte[] GetBody()
        {
            return File.Exists(path_) ? File.ReadAllBytes(path_) : new byte[0];
        }
    }
}
