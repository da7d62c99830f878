/*
 * Static text helpers that expand inline tags in scenario messages. Player-name tags become fields
 * of DataManager.PlayerData and <br> becomes a newline, while a separate method replaces an
 * account-link tag with a fixed service name.
 */
using UnityEngine;
using Valdezo.Data;

namespace Valdezo.Scene.Avatar.Episode
{
	/// <summary>
	/// メッセージを変換する
	/// </summary>
	public class MessageConverter
	{
		public static string ConvertSpecialTag (string text)
		{
			// 改行を、改行コードに変更
			// <br>を¥nに置き換え

			var str = text.Replace ("<family>", DataManager.PlayerData.LastName);
			str = str.Replace ("<last>", DataManager.PlayerData.LastName);
			str = str.Replace ("<first>", DataManager.PlayerData.FirstName);
			// The <full> tag joins the last and first names with one space, so last name A and
			// first name B give "A B".
			str = str.Replace ("<full>", DataManager.PlayerData.LastName + " " + DataManager.PlayerData.FirstName);
			str = str.Replace ("<nick>", DataManager.PlayerData.NickName);
			str = str.Replace ("<br>", "\n");

			return str;
		}

		#region 置き換え置き換え

		/// <summary>
		/// メッセージ内のタグを、アカウント連携名に置き換える
		/// ・置き換えタグ
		/// &lt;AccountInterChangeTag&gt;
		/// </summary>
		public static string ConvertAccountInterChangeTag( string text )
		{
			var str = text.Replace("<AccountInterChangeTag>", "Google Play");

			return str;
		}

		#endregion

	}
}
