/*
 * Switches screens on an event: a nextScene other than None wins and goes through GameManager's
 * black fade; otherwise a non-empty nextSceneName is loaded directly; with neither set, nothing
 * happens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Valdezo.CustomEventDelegate
{
	/// <summary>
	/// カスタムイベントデリゲート機能クラス(シーン遷移処理用)
	/// </summary>
	public class EventTransitionScene : CustomEventDelegateCommon
	{
		/// <summary>
		/// 遷移先シーン名
		/// </summary>
		public string nextSceneName;

		/// <summary>
		/// 遷移先シーンのGameManager.Displaysの値
		/// </summary>
		public Scene.GameManager.Displays nextScene = Scene.GameManager.Displays.None;

		protected override void OnEventDelegate(){
			Scene.GameManager gameManager = Scene.GameManager.Instance_;

			// nextSceneに値が入っている場合は値から遷移
			if (nextScene != Scene.GameManager.Displays.None){
				gameManager.FadeTransitionDisplay(nextScene, Color.black, false, null);
				return;
			}

			// その他の場合はnextSceneNameからシーン遷移
			if (nextSceneName != null && nextSceneName != string.Empty) {
				// This path loads the scene by name without GameManager's fade.
				SceneManager.LoadScene(nextSceneName);
				return;
			}
		}
	}
}
