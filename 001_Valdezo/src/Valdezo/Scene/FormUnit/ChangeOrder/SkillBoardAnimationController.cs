using Valdezo.Utility;
using System;
using UnityEngine;

namespace Valdezo.Scene.FormUnit.ChangeOrder {
/// <summary>
/// スキルボードのアニメーション
/// </summary>
public class SkillBoardAnimationController : MonoBehaviour {
    /// <summary>
    /// アニメーター
    /// </summary>
    [SerializeField]
    private Animator animator_;

    /// <summary>
    /// 更新するラベルのアクション
    /// </summary>
    private Action labelUpdateAction_;

    /// <summary>
    /// アニメーション
    /// </summary>
    private bool isAnimation;

    /// <summary>
    /// 検証ロジック
    /// </summary>
	private bool Valid() {
        if (animator_ == null) {
            Valdezo.Debug.Log.WithStack("animator_ have not been set");

            return false;
        }

        return true;
	}

    /// <summary>
    /// バリデーションが変更された時の処理
    /// </summary>
    private void OnValidate() {
        // プレイモードではない且つ、有効な状態である.
        if (!Application.isPlaying && NGUITools.GetActive(this)) {
            Valid();
        }
    }

    /// <summary>
    /// 初期化する
    /// </summary>
    /// <param name="labelUpdateAction">ラベルの更新メソッド</param>
    public void SetUp(Action labelUpdateAction) {
        isAnimation = false;
        labelUpdateAction_ = labelUpdateAction;
    }

    /// <summary>
    /// アニメ一ションを開始
    /// </summary>
    public void StartAnimation() {
        if (isAnimation) {
            animator_.SetInteger("isChange", 0);
        }
        isAnimation = true;
        animator_.SetInteger("isChange", 1);
    }

    /// <summary>
    /// アニメーションの完了
    /// アニメ状態の変更の変更
    /// </summary>
    public void CompleteAnimation() {
        animator_.SetInteger("isChange", 0);
        isAnimation = false;
    }

	/// <summary>
	/// ラベルを更新する
	/// </summary>
    public void UpdateLabel() {
        if(labelUpdateAction_ != null) {
            labelUpdateAction_();
        }
    }
}
}
