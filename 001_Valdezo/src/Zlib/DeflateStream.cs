/*
 * Wraps another stream in one of .NET's compression streams: the constructor picks ZLibStream for
 * zlib framing or the raw System.IO.Compression.DeflateStream. Every read, write and flush is
 * passed to that inner stream, while seeking, length and position throw NotSupportedException.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Zlib
{
	/// <summary>
	/// Deflate over another stream, in zlib format (header and checksum) or raw.
	/// </summary>
	public class DeflateStream : Stream
	{
		private readonly Stream stream_;

		public DeflateStream(Stream stream, CompressionMode mode, bool leaveOpen, bool zlibFormat)
		{
			// Maps this library's CompressionMode onto the System.IO.Compression value of the same
			// name.
			var systemMode = mode == CompressionMode.Compress ? System.IO.Compression.CompressionMode.Compress : System.IO.Compression.CompressionMode.Decompress;
			// leaveOpen goes to the inner stream, so disposing this wrapper also closes the given
			// stream only when leaveOpen is false.
			stream_ = zlibFormat ? (Stream)new ZLibStream(stream, systemMode, leaveOpen) : new System.IO.Compression.DeflateStream(stream, systemMode, leaveOpen);
		}

		public override bool CanRead { get { return stream_.CanRead; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return stream_.CanWrite; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

		public override void Flush()
		{
			stream_.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return stream_.Read(buffer, offset, count);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			stream_.Write(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		protected override void Dispose(bool disposing)
		{
			// Only an explicit dispose, not a finalizer pass, disposes the inner stream, which is
			// what writes out the final compressed data.
			if (disposing)
			{
				stream_.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
