/*
 * A regular member card cell: it marks itself as the Girl type and draws a frame sprite one depth
 * above the card texture. Whenever the card id changes, it tints that frame by the card's category
 * colour, and hides the frame when no card info or master data is found.
 */
using UnityEngine;

namespace Valdezo.Scene.FormUnit.ChangeOrder {
/// <summary>
/// 通常の編成の時のセル
/// </summary>
public class OrderCellGirl:OrderCellBase {
    /// <summary>
    /// フレームスプライト
    /// </summary>
    [SerializeField]
    private UISprite frameSprite_;

    /// <summary>
    /// デフォルトのドローコール深度
    /// </summary>
    private static readonly int orderCellGirlDefaultDepth = 3;

	/// <summary>
	/// 継承先で処理を行うための仮想メソッド
	/// </summary>
	protected override void OnAwake() {
        // Setting the type here lets the reorder widget treat this cell as a non-support cell when
        // dimming or relighting the support slot.
        this.cellType_ = OrderCellBase.OrderCellType.Girl;
    }

	/// <summary>
	/// デフォルトのデプスを設定する
	/// </summary>
    public override void SetDefaultDepth () {
		// Default depths put the texture at 3 and the frame at 4.
		cellTexture_.depth = OrderCellGirl.orderCellGirlDefaultDepth;
        frameSprite_.depth = OrderCellGirl.orderCellGirlDefaultDepth + 1;
	}

	/// <summary>
	/// デプスを設定する
    /// <param name="depth">設定する値</param>
	/// </summary>
    public override void SetDepth(int depth) {
        this.cellTexture_.depth = depth;
        // The frame stays one above the texture; for example, the drag depth of 10 puts the frame
        // at 11.
        frameSprite_.depth = depth + 1;
    }

    /// <summary>
    /// プレイヤーカードIDを更新する
    /// </summary>
    public override void SetPlayerCardId (string playerCardId) {
        // The base runs first so the new card id is stored before the frame reads it through
        // GetPlayerCardInfo.
        base.SetPlayerCardId(playerCardId);

        this.SetFrameSpriteName();
    }

    /// <summary>
    /// フレームスプライト名を表示する
    /// </summary>
    private void SetFrameSpriteName(){
        var playerCardInfo = this.GetPlayerCardInfo();
        // The frame stays hidden unless both the card info and its master data are found, so an
        // empty slot shows no frame.
        bool setupFrame = false;

        if(playerCardInfo != null) {
            var master = this.GetPlayerCardInfo().MasterCard;
            if(master != null) {
                setupFrame = true;

                Color faintColor = Valdezo.Utility.ValdezoColor.GetFaintColorByValdezoAttribute(master.Category);
                frameSprite_.color = faintColor;
            }
        }

        frameSprite_.gameObject.SetActive(setupFrame);

    }
}

}
