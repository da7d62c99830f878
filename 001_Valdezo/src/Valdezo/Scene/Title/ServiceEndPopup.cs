/*
 * Shows a popup after the service-end notice; closing it plays the close sound and, once the close
 * finishes, fades to black into the title top display.
 */
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Dialog;
using Valdezo.Scene;

namespace Valdezo.Scene.Title {

/// <summary>
/// サービス終了のお知らせした後のポップアップ.
/// </summary>
public class ServiceEndPopup : BaseDialog {

	/// <summary>
	/// サービス終了のお知らせの画面を表示します.
	/// </summary>
	/// <param name="complete">表示が終わった時に呼ばれるので終了したい時はここに終了処理を登録する.</param>
	public void OpenPopup(System.Action complete = null) {
		OpenDialog(() => {
			Utility.Utility.ExecuteAction(complete);
		});
	}

	public virtual void OnClickClose () {
		CloseDialog(CloseComplete, null, true);
	}

	/// <summary>
	/// 閉じた後にタイトル画面に飛ぶ.
	/// </summary>
	private void CloseComplete() {
		GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TitleTop, UnityEngine.Color.black);
	}
}
}
