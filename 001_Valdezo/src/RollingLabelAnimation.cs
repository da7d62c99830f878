/*
 * Shows a number rolling from one value to the next: it sets a current and a next label, plays one
 * Animation clip, waits until the clip stops, then runs an optional callback. Initialize records
 * the two containers' positions on its first call and puts them back on every later call, so a
 * reused row starts from the same layout. With isColor set, the next label is tinted yellow. The
 * first PlayRolling after Initialize leaves the current label's color alone; the second tints it
 * and clears isColor_, so later plays change no colors.
 */
using UnityEngine;
using System.Collections;

using Valdezo.Utility;

/// <summary>
/// 繰り上がりラベル用クラス
/// </summary>
public class RollingLabelAnimation : MonoBehaviour {

	[SerializeField] private Animation rollingAnimation_;
	[SerializeField] private UILabel currentLabel_;
	[SerializeField] private UILabel nextLabel_;
	[SerializeField] private UIWidget firstContainer_;
	[SerializeField] private UIWidget secondContainer_;

	[SerializeField] private Color defaultColor = Color.white;

	private bool isColor_;
	private bool isFirst_;

	private Vector3 firstContainerPos_;
	private Vector3 secondContainerPos_;
	/// <summary>
	/// Set by the first Initialize call; from then on Initialize restores the saved positions
	/// instead of capturing new ones.
	/// </summary>
	private bool initFlag_;

	/// <summary>
	/// アニメーションの再利用が可能でないアバタースペックのスクロールで使用するため初期化処理を作成
	/// </summary>
	public void Initialize(string currentString, bool isColor = false) {

		// 初回時にポジションを保持、次回から初期化時に保持したポジションに移動
		if (!initFlag_) {
			initFlag_ = true;
			firstContainerPos_ = this.firstContainer_.transform.localPosition;
			secondContainerPos_ = this.secondContainer_.transform.localPosition;
		}
		else {
			this.firstContainer_.transform.localPosition = this.firstContainerPos_;
			this.secondContainer_.transform.localPosition = this.secondContainerPos_;
		}

		this.currentLabel_.text = currentString;
		this.nextLabel_.text = currentString;
		this.isColor_ = isColor;

		// カラーが適用されている場合は、カラー適用後に通常カラーに戻るため
		this.currentLabel_.color = this.defaultColor;
		if (isColor) {
			this.nextLabel_.color = ValdezoColor.Faint_Yellow;
			this.isFirst_ = true;
		}
		else {
			this.nextLabel_.color = this.defaultColor;
		}
	}

	/// <summary>
	/// 再生
	/// </summary>
	public void PlayRolling(string currentString, string nextString, System.Action endCallback = null) {
		// The coroutine belongs to this MonoBehaviour, so deactivating or destroying its
		// GameObject stops it before endCallback runs.
		StartCoroutine(this.PlayRollingCoroutine(currentString, nextString, endCallback));
	}

	private IEnumerator PlayRollingCoroutine(string currentString, string nextString, System.Action endCallback = null) {

		// アニメーション実行前のゲージの数値
		this.currentLabel_.text = currentString;

		// アニメーション後のゲージの数値
		this.nextLabel_.text = nextString;

		// ゲージが光りアニメーションする
		if (this.isColor_) {
			// isFirst_ is set only when Initialize gets isColor true, so the tint lands on the
			// second play; isColor_ is then cleared and later plays skip this block.
			if (!this.isFirst_) {
				this.currentLabel_.color = ValdezoColor.Faint_Yellow;
				this.isColor_ = false;
			}
			this.isFirst_ = false;
		}
		rollingAnimation_.Play();

		// The do-while yields at least one frame before checking isPlaying, so endCallback runs no
		// earlier than the next frame even for a clip that ends at once.
		do {
			yield return null;
		}
		while (rollingAnimation_.isPlaying);

		if (endCallback != null) {
			endCallback();
		}
	}
}
