using UnityEngine;
using System;

namespace Valdezo.Utility
{
	public static class SocialUtility
	{
		/// <summary>
		/// Twitterで呟く
		/// </summary>
		/// <param name="message">Message.</param>
		public static void openTwitterWithBrowser(string message)
		{
			valdezoSocialPlugin.openTwitter(message);
		}

		/// <summary>
		/// メッセンジャー
		/// </summary>
		/// <param name="message">Message.</param>
		public static void openFacebookMessenger(string message)
		{
		}

		/// <summary>
		/// ライン
		/// </summary>
		/// <param name="message">Message.</param>
		public static void openLine(string message)
		{
			valdezoSocialPlugin.openLine(message);
		}


		/// <summary>
		/// メール
		/// </summary>
		/// <param name="address">To.</param>
		/// <param name="subject">Subject.</param>
		/// <param name="body">Body.</param>
		public static void openMailer(string address, string subject, string body)
		{
			// Each part is percent-encoded so spaces, '&' or '?' in the text cannot break the
			// mailto query.
			subject = Uri.EscapeDataString(subject);
			body = Uri.EscapeDataString(body);
			address = Uri.EscapeDataString(address);
			Application.OpenURL("mailto:" + address + "?subject=" + subject + "&body=" + body);
		}
	}
}
