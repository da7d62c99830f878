/*
 * Clears a profile value label on awake and lets other code set its text; while editing, when not
 * playing and the object is active, it logs an error if the value label is unassigned.
 */
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Dialog.Avatar.Profile
{
	/// <summary>
	/// ラベル表示のデータを提供。
	/// </summary>
	[DisallowMultipleComponent]
	public class ProfileLabelContainer : MonoBehaviour
	{
		[SerializeField] private UILabel labelItem;// ラベルのタイトル
		[SerializeField] private UILabel labelValue;// ラベルの値

		/// <summary>
		/// 初期化チェック
		/// </summary>
		private bool Valid()
		{
			if(labelValue == null) {
				Log.Error("labelValue is not set.");
				return false;
			}
			return true;
		}
			
		private void OnValidate()
		{
			if(!UnityEngine.Application.isPlaying && NGUITools.GetActive(this)) {
				this.Valid();
			}
		}
		
		// Use this for initialization
		void Awake ()
		{
			// Blanks the value on awake, so any text set in the editor is gone before SetValue is
			// first called.
			SetValue(string.Empty);
		}
		
		/// <summary>
		/// ラベル文字列を設定。
		/// </summary>
		public void SetValue(string labelText)
		{
			labelValue.text = labelText;
		}
	}
	
}
