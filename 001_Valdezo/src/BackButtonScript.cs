/**
 * @class BackButtonScript
 * @brief 戻るボタンのスクリプトクラス
 */
using UnityEngine;
using Valdezo.Scene;

public class BackButtonScript : MonoBehaviour {

	/**
	 * @brief クリック時にマイページへフェード遷移する
	 */
	public void OnClick()
	{
		// Fades to black while moving to the my page top display.
		GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, UnityEngine.Color.black);
	}
}
