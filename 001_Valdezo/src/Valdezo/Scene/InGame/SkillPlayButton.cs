using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using Valdezo.Utility;

namespace Valdezo.Scene.InGame {
	/// <summary>
	/// 演奏スキルボタンのクラス
	/// </summary>
	public class SkillPlayButton : SkillButtonBase {

		#region 継承オーバーライドメソッド
		/// <summary>
		/// フリック開始時の処理を実行する
		/// </summary>
		/// <param name="inputPos">タッチ・クリック位置</param>
		public override void ExecTouchBegan(Vector2 inputPos) {
			// The skill fires on touch-down; moving or lifting the finger does nothing.
			ExecBlow();
		}
		/// <summary>
		/// フリック中の処理を実行する
		/// </summary>
		/// <param name="inputPos">タッチ・クリック位置</param>
		public override void ExecTouchMoved(Vector2 inputPos) { }
		/// <summary>
		/// フリック終了時の処理を実行する
		/// </summary>
		/// <param name="inputPos">タッチ・クリック位置</param>
		public override void ExecTouchEnded(Vector2 inputPos) { }
		/// <summary>
		/// 実際にスキル発動したかの処理を実行する
		/// </summary>
		protected override void OnExecBlow() {
			// Logs the blow at the current song time with the Running state so a replay can fire
			// the same skill at the same moment.
			ReplayLog_.blowList.Add(new BlowGhostData(InGameManager_.GetSoundSec(), ButtonType_, GhostBlowState.Running));
		}
		#endregion
	}
}
