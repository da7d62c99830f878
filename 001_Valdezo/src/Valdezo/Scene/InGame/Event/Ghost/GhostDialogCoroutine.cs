/*
 * Adapts the dialog coroutine for the ghost event. Retiring returns to the ghost event top
 * display. A retire from pause first sends the ghost game over request for the current event and
 * waits for it, then runs the base retire steps.
 */
using System.Collections;
using System.Collections.Generic;
using Valdezo.Debug;

namespace Valdezo.Scene.InGame.Event.Ghost
{
	/// <summary>
	/// ダイアログコルーチンクラス
	/// </summary>
	public class GhostDialogCoroutine : DialogCoroutine
	{
		/// <summary>ゴーストイベントマネージャー</summary>
		private GhostEventManager ghostEventManager_;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="inGameManager">インゲームマネージャー</param>
		protected override void OnInitialize(InGameManagerBase inGameManager)
		{
			ghostEventManager_ = inGameManager as GhostEventManager ;
			if(ghostEventManager_ == null)
			{
				Log.Error("キャストエラー");
			}
		}
	 
		/// <summary>
		/// リタイア時の次表示を取得
		/// </summary>
		/// <returns>リタイア時の次表示</returns>
		protected override GameManager.Displays GetRetireAfterDisplay()
		{
			return GameManager.Displays.EventGhostTop ;
		}
	 
		/// <summary>
		/// ゲームポーズ中のリタイア処理を実行
		/// </summary>
		/// <returns>コルーチン</returns>
		protected override IEnumerator ExecGamePauseRetire()
		{
			// ゴーストリタイアコール
			yield return StartCoroutine( GhostInGameUtility.SendEventGhostGameOverRequest(ghostEventManager_.MasterEvent_.Id) ) ;
			
			// The base retire runs as its own coroutine, so this one ends right after starting it.
			StartCoroutine( base.ExecGamePauseRetire() );
		}
	}
}
