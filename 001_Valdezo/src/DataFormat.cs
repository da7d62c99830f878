/// <summary>
/// The encoding of the API request bodies: MessagePack, or JSON.
/// </summary>
public enum DataFormat
{
	MsgPack = 0,
	Json = 1,
}
