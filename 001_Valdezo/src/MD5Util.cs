using System.Security.Cryptography;

/// <summary>
/// MD5 digests.
/// </summary>
public static class MD5Util
{
	/// <summary> The 16-byte MD5 digest of the data. </summary>
	public static byte[] HashBytes(byte[] data)
	{
		return MD5.HashData(data);
	}
}
