/*
 * The support-slot cell: it marks itself as the Support type and turns all three reset steps into
 * no-ops, so Reset leaves it where it is. When the reorder widget dims or relights it, it tints
 * its icon grey or back to white over 0.2 seconds.
 */
using UnityEngine;

namespace Valdezo.Scene.FormUnit.ChangeOrder {

/// <summary>
/// サポートの時のセル
/// </summary>
public class OrderCellSupport:OrderCellBase {
    /// <summary>
    /// サポートアイコンスプライト
    /// </summary>
    [SerializeField]
    private UISprite supportIcon_;

	/// <summary>
	/// 継承先で処理を行うための仮想メソッド
	/// </summary>
	protected override void OnAwake() {
        // The Support type is what makes the reorder widget skip dimming when this cell itself is
        // touched.
        this.cellType_ = OrderCellBase.OrderCellType.Support;
	}

	/// <summary>
	/// プロパティーリセット
	/// </summary>
    protected override void ResetPosition() {

    }

    protected override void ResetScale() {

    }

    protected override void ResetOrderIndex() {

    }

    /// <summary>
    /// 暗くするアニメーション
    /// 指定色をもとに引き伸ばして変化
    /// </summary>
    public override void DarkAnimation () {
        // Each channel is 128/255, a mid grey; TweenColor eases the icon's colour to it over 0.2
        // seconds.
        Color color = new Color (128/255.0f, 128/255.0f, 128/255.0f);
        TweenColor.Begin(supportIcon_.cachedGameObject, 0.2f, color);
    }
    /// <summary>
    /// 明るくするアニメーション
    /// 指定色をもとに引き伸ばして変化
    /// </summary>
    public override void BrightAnimation () {
        // Full white returns the icon to its untinted look over the same 0.2 seconds.
        Color color = new Color (1f, 1f, 1f);
        TweenColor.Begin(supportIcon_.cachedGameObject, 0.2f, color);
    }
}
}
