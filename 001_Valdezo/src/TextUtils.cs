using System.Text;

/// <summary>
/// Text conversions.
/// </summary>
public static class TextUtils
{
	/// <summary> The UTF-8 bytes of the text. </summary>
	public static byte[] StringToByteArray(string text)
	{
		return Encoding.UTF8.GetBytes(text);
	}
}
