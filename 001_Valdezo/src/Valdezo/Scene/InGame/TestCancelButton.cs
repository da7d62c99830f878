/*
 * Turns the pause button into a cancel action for a test play. A touch plays the popup sound and
 * stops in-game audio. It then waits for the game-end routine to finish with a retire result, sets
 * the tap-timing confirmation popup, and fades to the tap-timing settings screen in black.
 */
using System.Collections;
using Valdezo.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Color = UnityEngine.Color;

namespace Valdezo.Scene.InGame {

	[RequireComponent(typeof(UIWidget))]
	public class TestCancelButton : PauseButton {

		#region ButtonBase メソッド

		/// <summary>
		/// Each touch starts a new coroutine. The base class's isDisable flag is not checked here.
		/// </summary>
		public sealed override void ExecTouchBegan(Vector2 touchPos) {
			StartCoroutine(ExecTouchBeganCoroutine());
		}

		private IEnumerator ExecTouchBeganCoroutine() {
			MainSoundManager.Instance_.PlayStaticSE(SeConst.PopupOpen);
			MainSoundManager.Instance_.InGameStop();
			// Waiting here makes the popup setting and the fade happen only after the end routine
			// has finished.
			yield return StartCoroutine(InGameManager_.OnGameEnd(StageResult.GameRetire));
			DataManager.SettingsBetweenDisplaysData.TapTimingScenePopupType_ = TapTimingSettingScene.TapTimingScenePopupType.SettingTestPlayConfirmPopup;
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TapTimingSettingSelecter, Color.black);
		}

		/// <param name="touchPos">タッチ・クリック位置</param>
		public sealed override void ExecTouchMoved(Vector2 touchPos) { }

		/// <param name="touchPos">タッチ・クリック位置</param>
		public sealed override void ExecTouchEnded(Vector2 touchPos) { }

		#endregion
	}
}
