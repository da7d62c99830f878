using System.IO;
using System.IO.Compression;

/// <summary>
/// GZip compression of the connection bodies.
/// </summary>
public static class GZipUtil
{
	/// <summary> True when the data starts with the GZip magic number. </summary>
	public static bool IsGZipFile(byte[] data)
	{
		return data != null && data.Length >= 2 && data[0] == 0x1f && data[1] == 0x8b;
	}

	public static byte[] Compress(byte[] data)
	{
		using (var output = new MemoryStream())
		{
			using (var gzip = new GZipStream(output, CompressionMode.Compress))
			{
				gzip.Write(data, 0, data.Length);
			}
			return output.ToArray();
		}
	}

	public static byte[] Decompress(byte[] data)
	{
		using (var input = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
		using (var output = new MemoryStream())
		{
			input.CopyTo(output);
			return output.ToArray();
		}
	}
}
