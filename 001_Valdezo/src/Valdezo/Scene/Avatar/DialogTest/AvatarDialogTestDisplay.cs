using UnityEngine;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.Avatar.ScrollView;

namespace Valdezo.Scene.Avatar.DialogTest {
	/// <summary>
	/// アバターシーンデバッグ画面のディスプレイ
	/// </summary>
	public class AvatarDialogTestDisplay : MonoBehaviour {
		/// <summary>
		/// ダイアログ用親パネル
		/// </summary>
		[SerializeField]
		UIPanel dialogParentPanel;
	}
}
