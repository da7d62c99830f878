/*
 * Chooses whether a Zlib.DeflateStream compresses or decompresses its stream.
 */
namespace Zlib
{
	public enum CompressionMode
	{
		Compress,
		Decompress,
	}
}
