/// <summary>
/// The form of the API request bodies: MessagePack encrypted with CryptUtility (the default),
/// or plain JSON.
/// </summary>
public enum DataFormat
{
	CryptRijndael = 0,
	Json = 1,
}
