/*
 * Base behaviour for one card cell in the reorder screen: it holds the cell's current order index
 * and card id, loads the card texture, and tweens the cell's position and texture scale with
 * DOTween. SetUp records the cell's local position, texture scale and order index as defaults, and
 * Reset restores them through three virtual steps that subclasses may replace. DoAnimation stores
 * one completion callback that fires when the move tween ends. Update counts elapsed time and
 * replays a shake state on the animator every two seconds unless animStop is set. Subclasses set
 * cellType_ in their OnAwake override and replace the depth handling and the dim and bright
 * animations.
 */
using UnityEngine;
using System;
using DG.Tweening;

namespace Valdezo.Scene.FormUnit.ChangeOrder {
/// <summary>
/// カード表示中のMonoBehaviour
/// </summary>
[Serializable]
public class OrderCellBase:Valdezo.Scene.Common.UI.ScrollView.TouchWidget {
	//
	//************************************************************
	// Definition
	//************************************************************
	//

    /// <summary>
    /// 対象カードの表示タイプ
    /// </summary>
    public enum OrderCellType : int {
        /// <summary>
        /// None is -1, outside the valid range; LeaderGirl is 0, the following types count up from
        /// it, and Max comes after the last real type.
        /// </summary>
        None = -1,
        LeaderGirl = 0, // リーダー編成
        Girl,  // それ以外の編成
        Support, // サポートスロット
        MirrorBall, // ミラーボール
        Max,
    }

	//
	//************************************************************
	// Field
	//************************************************************
	//

    /// <summary>
    /// カードの順番
    /// </summary>
    [SerializeField]
    protected int orderIndex_;

    /// <summary>
    /// ユニークIDを保持
    /// </summary>
    [SerializeField]
    protected string playerCardId_;

    /// <summary>
    /// カードの画像
    /// </summary>
    [SerializeField]
    protected Valdezo.Common.UITextureCacher cellTexture_;

    /// <summary>
    /// キャッシュされたテクスチャのトランスフォーム
    /// </summary>
    private Transform texTransform_;

    /// <summary>
    /// テクスチャのウィジェット
    /// </summary>
    private UIWidget widget_;

    /// <summary>
    /// デフォルトの位置情報
    /// </summary>
    private Vector3 defaultPos_;

    /// <summary>
    /// デフォルトの大きさ情報
    /// </summary>
    private Vector3 defaultScale_;

    /// <summary>
    /// デフォルトのインデックス情報
    /// </summary>
    private int defaultOrderIndex_;

    /// <summary>
    /// カードの振動
    /// </summary>
    [SerializeField]
    protected Animator animator_;

    /// <summary>
    /// カードの種類
    /// </summary>
    protected OrderCellType cellType_;

    /// <summary>
    /// ドラッグ化の入れ替えアニメーションが終了した際の処理
    /// </summary>
    private Action CompleteCallback_;

    protected Vector2 cellSize_;

    /// <summary>
    /// When true, Update resets its timer without replaying the shake; the reorder widget sets it
    /// on press and clears it when a tween completes.
    /// </summary>
    public bool animStop;

    /// <summary>
    /// Seconds since the last replay or skipped replay, reset to 0 each time it reaches 2.
    /// </summary>
    float animWait = 0.0f;

    /// <summary>
    /// Length in seconds of both the move tween and the scale tween in DoAnimation.
    /// </summary>
    private readonly float animDuration = 0.25f; // Visibleを変更するアニメーションの長さ

	//
	//************************************************************
	// Property
	//************************************************************
	//

    /// <summary>
    /// 注文順を設定/取得する
    /// </summary>
    public int OrderIndex_ {
        get { return this.orderIndex_; }
        // The setter writes the field without any range check; the reorder widget swaps values
        // between cells through it.
        set {
            orderIndex_ = value;
        }
    }

	/// <summary>
	/// テクスチャを取得する.
	/// </summary>
	public Valdezo.Common.UITextureCacher CellTexture_ {
		get { return this.cellTexture_; }
	}

    /// <summary>
    /// キャッシュされたテクスチャトランスフォームを取得する
    /// </summary>
    private Transform CachedTexTransform_ {
        get {
            // Looks up the texture's Transform on first use and caches it; this needs cellTexture_
            // to be assigned.
            if(texTransform_ == null) {
				texTransform_ = cellTexture_.GetComponent<Transform>();
			}

            return texTransform_;
		}
    }

    /// <summary>
    /// キャッシュされたウィジェットの取得
    /// </summary>
	protected UIWidget CachedWidget_ {
		get { 
			// Looks up the UIWidget on this GameObject on first use and caches it.
			if(widget_ == null) {
				widget_ = GetComponent<UIWidget>();
			}

			return widget_;
		}
	}

    /// <summary>
    /// 振動アニメーターを取得する
    /// </summary>
    public Animator ShakeAnimator_ {
        get { return this.animator_; }
    }

    /// <summary>
    /// カードの種類
    /// </summary>
    public OrderCellType CellType_ {
        get { return this.cellType_; }
    }

	//
	//************************************************************
	// mono
	//************************************************************
	//

    /// <summary>
    /// 検証ロジック
    /// </summary>
	private bool Valid() {
		// Logs with a stack trace and returns false at the first missing reference, so a second
		// missing reference is reported only after the first is set.
		if(cellTexture_ == null) {
			Valdezo.Debug.Log.WithStack("cellTexture_ have not been set");

			return false;
		}

        if(animator_ == null) {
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
		if(!Application.isPlaying && NGUITools.GetActive(this)) {
			// Unity calls OnValidate in the editor when the script loads or an inspector value
			// changes.
			Valid();
		}
    }

    /// <summary>
    /// 継承先で処理を行うための仮想メソッド
    /// </summary>
	protected virtual void OnAwake() {
	}

    /// <summary>
    /// カードを更新する
    /// </summary>
    public void UpdateCellPosition(Vector3 pos) {
        // Moves the cell at once, with no tween and no completion callback, unlike DoAnimation.
        this.CachedTransform_.localPosition = pos;
    }

	//
	//************************************************************
	// Util
	//************************************************************
	//

    /// <summary>
    /// カードの初期化
    /// </summary>
	public virtual void SetUp(int orderIndex, string PlayerCardId) {
        // These defaults are what Reset restores, so SetUp has to run while the cell sits at its
        // slot position and its normal texture scale.
        defaultPos_ = CachedTransform_.localPosition;
        defaultScale_ = CachedTexTransform_.localScale;
        defaultOrderIndex_ = orderIndex;

        OrderIndex_ = orderIndex;
		this.SetPlayerCardId(PlayerCardId);
	}

    /// <summary>
    /// カードのプレイヤーカードIDを更新する
    /// </summary>
    /// <param name="playerCardId">新しいプレイヤーID</param>
    public virtual void SetPlayerCardId(string playerCardId) {
        // A null id makes string.Copy throw, so callers must pass a non-null id.
        playerCardId_ = string.Copy(playerCardId);

        // When the id resolves to card info, the texture is loaded by the string form of
        // CardInfo.CardId and shown; otherwise the texture object is hidden and the slot shows no
        // card.
        var playerCardInfo = Valdezo.Utility.FindData.GetPlayerCardInfo(playerCardId_);
        if(playerCardInfo != null) {
            cellTexture_.LoadTexture(playerCardInfo.CardInfo.CardId.ToString());
			cellTexture_.gameObject.SetActive(true);
        } else {
			cellTexture_.gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// 内部データをリセットする
    /// </summary>
    public virtual void Reset() {
        // Before any SetUp the defaults are still zero, so Reset would move the cell to the
        // origin, set the texture scale to zero and set order index 0.
        ResetPosition();
        ResetScale();
        ResetOrderIndex();
    }

    /// <summary>
    /// プロパティーリセット
    /// </summary>
    protected virtual void ResetPosition() {
        CachedTransform_.localPosition = defaultPos_;
    }

    protected virtual void ResetScale() {
        CachedTexTransform_.localScale = defaultScale_;
    }

    protected virtual void ResetOrderIndex() {
        orderIndex_ = defaultOrderIndex_;
    }

    /// <summary>
    /// プレイヤーカード情報を取得する
    /// </summary>
    public PlayerCardInfo GetPlayerCardInfo() {
        // A null or empty id returns null without a lookup; otherwise the lookup's result is
        // returned, which can itself be null.
        if(!String.IsNullOrEmpty(playerCardId_)) {
            return Valdezo.Utility.FindData.GetPlayerCardInfo(playerCardId_);
        }

        return null;
    }

    /// <summary>
    /// 各カードのデフォルトのデプスを設定する
    /// </summary>
    public virtual void SetDefaultDepth() {
        // Depth 0 is set on the cell's widget; the frame-bearing subclasses replace this with
        // fixed texture and frame depths.
        this.CachedUIWidget_.depth = 0;
    }

    /// <summary>
    /// 各カードのデプスを設定する
    /// </summary>
    public virtual void SetDepth(int depth) {
        // Only the texture depth changes here; subclasses also place their frame sprite one above
        // it.
        this.cellTexture_.depth = depth;
    }

    /// <summary>
    /// アニメーションを実施する
    ///  <param name="destination">移動先</param>
    /// </summary>
    public virtual void DoAnimation(Vector3 destination, float scale, Action completeAction = null) {
        // A second call before the first move tween ends replaces the stored callback, so the
        // first tween's completion runs the newer callback and clears it, and the second
        // completion then finds nothing to run.
        this.CompleteCallback_ = completeAction;

        // Ease.OutBack overshoots slightly past the destination before settling.
        CachedTransform_.DOLocalMove(destination, animDuration)
            .SetEase(Ease.OutBack)
            .OnComplete(() => {
                CompleteAnimation();
            });

        // z stays 1 so only x and y are scaled; the scale tween has no completion hook, so the
        // callback depends only on the move tween.
        Vector3 endValue = new Vector3(scale, scale, 1);
        CachedTexTransform_.DOScale(endValue, animDuration)
            .SetEase(Ease.OutBack);
    }

    /// <summary>
    /// アニメーションの完了時に呼ばれる処理
    /// </summary>
    private void CompleteAnimation() {
        if (CompleteCallback_ != null) {
            // The callback is cleared after it is called, so each stored callback runs at most
            // once.
            CompleteCallback_();
        }
        CompleteCallback_ = null;
    }

    public void Update(){
        // Example: at 60 frames per second the timer reaches 2.0 after about 120 frames; it then
        // resets and, unless animStop is set, restarts the shake state on layer 0 from normalized
        // time 0.
        animWait += Time.deltaTime;
        if (animWait >= 2.0f) {
            if (animStop) {
                animWait = 0;
            } else {
                animWait = 0;

                if (animator_ != null) {
                    animator_.Play("ChangePossible10Anim", 0, 0f);
                }
            }
        }
    }

    /// <summary>
    /// Both are empty here; the support cell overrides them to tint its icon.
    /// </summary>
    public virtual void DarkAnimation() {
    }
    public virtual void BrightAnimation() {
    }

    private void ctu() {
        CompleteAnimation();
    }
}

}
