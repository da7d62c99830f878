/*
 * Sets a navigation label's text from a localization key, optionally filling format placeholders
 * with the given arguments.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Common;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.Home.MyPage
{
	public class Navigation : MonoBehaviour
	{
		//--------------------------------------------
		//メンバ変数
		//--------------------------------------------
		[SerializeField] private UILabel naviText_ = null;

		/// <summary>
		/// ナビゲーションのテキスト文字列を切り替える
		/// </summary>
		/// <param name="key"></param>
		public void SetText(string key)
		{
			naviText_.text = Localization.Get(key);
		}

		/// <summary>
		/// ナビゲーションのテキスト文字列を切り替える（プレイヤー名挿入含む）
		/// </summary>
		/// <param name="key"></param>
		public void SetText(string key,params object[] strs)
		{
			// The arguments fill the localized string's numbered placeholders through
			// string.Format, so they must cover every index the string uses.
			naviText_.text = string.Format(Localization.Get(key), strs);
		}
	}
}
