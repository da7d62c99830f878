/*
 * Returns to the previous screen with a black fade to GameManager's OneAgoDisplay_; when that
 * value is None, the event does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Valdezo.CustomEventDelegate
{
	/// <summary>
	/// カスタムイベントデリゲート機能クラス(一つ前にいた画面のDisplaysで遷移する場合用)
	/// </summary>
	public class EventTransitionSceneBack : CustomEventDelegateCommon
	{
		protected override void OnEventDelegate(){
			Scene.GameManager gameManager = Scene.GameManager.Instance_;

			// OneAgoDisplayで遷移
			Scene.GameManager.Displays nextDisplay = gameManager.OneAgoDisplay_;
			if (nextDisplay != Scene.GameManager.Displays.None){
				gameManager.FadeTransitionDisplay(nextDisplay, Color.black, false, null);
			}
		}
	}
}
