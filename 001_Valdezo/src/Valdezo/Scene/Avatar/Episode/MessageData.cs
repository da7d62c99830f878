using Valdezo.Data;

/// <summary>
/// メッセージデータ
/// </summary>
namespace Valdezo.Scene.Avatar.Episode
{
	/// <summary>
	/// One line of dialogue. The message is tag-converted once on construction, so the log and the
	/// display share the converted text.
	/// </summary>
	public sealed class MessageData
	{

		/// <summary>
		/// 名前
		/// </summary>
		public string name = null;

		/// <summary>
		/// メッセージ
		/// </summary>
		public string message = null;


		/// <summary>
		/// A null messageStr fails in ConvertSpecialTag. The name is stored unconverted.
		/// </summary>
		public MessageData (string nameStr, string messageStr)
		{
			this.name = nameStr;
			// Conversion reads PlayerData at construction time, so a later name change does not
			// alter messages already built.
			this.message = MessageConverter.ConvertSpecialTag (messageStr);
		}
	}

}
