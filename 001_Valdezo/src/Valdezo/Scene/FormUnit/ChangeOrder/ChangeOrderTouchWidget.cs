/*
 * Drives drag-and-drop reordering of a deck's card cells. SetUp stores the callback, clears the
 * drag state and, through UpdateCellInfo, binds each cell to its card id and records each slot's
 * local position, which later serves as the home position for an order index. A press lifts the
 * touched cell and arms long-tap detection. A drag disarms it, makes the cell follow the pointer,
 * and when the pointer enters another eligible cell, animates that cell into the dragged cell's
 * slot, notifies the callback and swaps the two order indices. nowMoving_ blocks a further swap
 * until that tween's completion clears it, and the tap and long-tap handlers that Start registers
 * send the dragged cell back to its stored slot and clear the drag references.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.FormUnit.ChangeOrder {
/// <summary>
/// 編成並び変え画面
/// </summary>
[Serializable]
public sealed class ChangeOrderTouchWidget : Valdezo.Scene.Common.UI.TouchWidgetBase<OrderCellBase>
{
    //
    //************************************************************
    // Definition
	//************************************************************
    //

    /// <summary>
    /// 対象カードの更新アクション
    /// </summary>
    public delegate void UpdateOrderAction (OrderCellBase dragCell, OrderCellBase targetCell, bool changedLeader);

    //
    //************************************************************
    // Field
    //************************************************************
    //

    /// <summary>
    /// リーダー用の注文IDX
    /// </summary>
    private readonly int leaderCellIndex = 0;

    /// <summary>
    /// サポーター用の注文IDX
    /// </summary>
    private readonly int supportCellIndex = 7;

    /// <summary>
    /// ドラッグ中のカードの奥行き
    /// </summary>
    private readonly int dragCellDepth = 10;

    /// <summary>
    /// リーダー・メンバーのカードのサイズ
    /// </summary>
    private readonly float leaderScale = 1.0f;
    /// <summary>
    /// Target texture scale for a cell tweened into any slot other than the leader slot;
    /// DoAnimation applies it as (s, s, 1), so a member slot ends at (0.858, 0.858, 1).
    /// </summary>
    private readonly float memberScale = 0.858f;

	/// <summary>
	/// 各カードのリスト
	/// </summary>
	[SerializeField]
	private List<OrderCellBase> orderCellList_ = null;

    /// <summary>
    /// 並べ替えの判定ドラッグ開始
    /// </summary>
    private bool isRecognizeLongTap_ = false;

    /// <summary>
    /// 対象カードの更新アクションクラス
    /// </summary>
    private UpdateOrderAction updateOrderAction_ = null;

    /// <summary>
    /// ドラッグ中のセルの元の位置
    /// </summary>
    private Vector3 beganTouchedCellDefaultLocalPos_;

    /// <summary>
    /// 入れ替え対象のセルの元の位置
    /// </summary>
    private Vector3 ReplacableCellDefaultLocalPos_;

    /// <summary>
    /// 入れ替えアニメーション中か
    /// </summary>
    private bool nowMoving_;

    /// <summary>
    /// 各並び順のセルの位置
    /// </summary>
    private List<Vector3> orderCellIndexPosition_;

    //
    //************************************************************
    // Property
    //************************************************************
    //

    /// <summary>
    /// 各カードのリスト
    /// </summary>
    protected override List<OrderCellBase> CellList_ {
        // Hands the serialized cell list to the base class, or null when no list is assigned.
        get {
            if(orderCellList_ != null) {
                return orderCellList_;
            }

            return null;
        }
    }

	//
	//************************************************************
	// mono
    //************************************************************
	//

    protected override void Awake(){
        base.Awake();
    }

    protected override void Start() {
        base.Start();

        // The base class invokes these delegates for a short tap and a long tap; both handlers
        // return the dragged cell to its slot and clear the drag references.
        NormalTapAction_ = this.OrderCellNormalTap;
        LongTapAction_ = this.OrderCellLongTap;
    }

	//
	//************************************************************
	// Util
	//************************************************************
	//

    /// <summary>
    /// 表示情報を更新する
    /// </summary>
    private void UpdateCellInfo(DeckInfo deckInfo) {
        // Rebuilt on every SetUp, so entry i is the local position cell i has at setup time;
        // because cells and slots start aligned, this list maps an order index to its slot
        // position even after cells have been swapped.
        orderCellIndexPosition_ = new List<Vector3>();

        // Only the first PlayerCardIdList.Count cells are set up, so the cell list must hold at
        // least that many cells or indexing throws; any further cells are left untouched.
        for(int i = 0; i < deckInfo.PlayerCardIdList.Count; i++) {
            orderCellList_[i].SetUp(i, deckInfo.PlayerCardIdList[i]);
            orderCellIndexPosition_.Add(orderCellList_[i].CachedTransform_.localPosition);
        }
    }

    /// <summary>
    /// 現在の並びを考慮したセルの正しい位置情報を取得する
    /// </summary>
    private Vector3 GetCellOrderIndexPosition(int orderIndex) {
        // Returns the recorded slot position for an order index, not any cell's current position;
        // an index at or beyond the number of cards set up throws.
        return orderCellIndexPosition_[orderIndex];
    }

    /// <summary>
    /// 初期化する
    /// </summary>
    public void SetUp(DeckInfo deckInfo, UpdateOrderAction callback) {
        // Must run before touch handling starts, since the press and drag handlers read the slot
        // table that UpdateCellInfo builds here.
        updateOrderAction_ = callback;
        this.beganTouchedCellDefaultLocalPos_ = new Vector3();
        this.ReplacableCellDefaultLocalPos_ = new Vector3();
        isRecognizeLongTap_ = false;

        this.nowMoving_ = false;
        this.UpdateCellInfo(deckInfo);
    }

    /// <summary>
    /// 非アクティブになった時に呼ばれる
    /// カードをリセットさせる
    /// </summary>
    public void Deactivate() {
        // Each cell's Reset restores the position, texture scale and order index captured at its
        // SetUp, undoing on-screen swaps; the support cell overrides those steps to do nothing,
        // and the slot table is left as is.
        foreach(var cell in orderCellList_) {
            cell.Reset();
        }
    }

    //
    //************************************************************
	// callback
    //************************************************************
    //

    /// <summary>
    /// プレスした時の処理
    /// </summary>
    protected override void OnPress(bool isTouched) {
        base.OnPress(isTouched);
        // 流れ星はドラッグ対象からはずす
        if (beganTouchedCell_ != null && beganTouchedCell_.OrderIndex_ == supportCellIndex) {
            // Clearing the touched cell here also makes OnDrag and the tap handlers find no cell,
            // so the support slot (order index 7) can never be lifted or moved.
            beganTouchedCell_ = null;
            return;
        }

        if(beganTouchedCell_ != null) {
            // プレスした時
            if(isTouched) {
                // The home position comes from the slot table, not from the cell's transform, so
                // pressing a cell that is still mid-tween records its final slot position.
                var orderPos = GetCellOrderIndexPosition(beganTouchedCell_.OrderIndex_);

                Vector3 z = new Vector3 (orderPos.x, orderPos.y, orderPos.z);
                beganTouchedCellDefaultLocalPos_ = z;

                // Depthを最前面に行かせる
                beganTouchedCell_.SetDepth(dragCellDepth);
                // 少し拡大
                beganTouchedCell_.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

                // Arms long-tap detection: Update runs the base update only while this is true,
                // and the first OnDrag clears it.
                isRecognizeLongTap_ = true;
                // ドラッグ中ではないセルは暗くする
                this.ToDarkOtherCells(beganTouchedCell_);
                // Suppresses the cell's periodic shake while it is held; the completion handler of
                // its return tween clears the flag again.
                beganTouchedCell_.animStop = true;
            }
        }
    }

    /// <summary>
    /// ドラッグした時の処理
    /// <param name="delta">移動量</param>
    /// </summary>
    protected override void OnDrag(Vector2 delta) {
        // ドラッグが反応した場合、長押し無効
        this.isRecognizeLongTap_ = false;

        if(beganTouchedCell_ != null) {
            // ドラッグしているカードをドラッグしている座標に追従させる
            Vector3 vec = this.ConvertPosOnDragPanel(Input.mousePosition);
            // The cell follows the pointer, converted into the drag panel's local space, on every
            // drag event, including while a swap tween is running.
            beganTouchedCell_.CachedTransform_.localPosition = vec;

            // Only one swap runs at a time; CompleteFoundCellAnimation clears nowMoving_ when the
            // target cell's tween finishes.
            if (! this.nowMoving_) {
                OrderCellBase targetCell = this.FindReplacableCell(beganTouchedCell_, CachedCamera_.ScreenToWorldPoint(Input.mousePosition));
                if(targetCell != null) {
                    this.nowMoving_ = true;
                    // The target's slot position is saved before the indices swap, because after
                    // the swap the dragged cell owns that slot and must return there on release.
                    var orderPos = GetCellOrderIndexPosition(targetCell.OrderIndex_);

                    Vector3 z = new Vector3 (orderPos.x, orderPos.y, orderPos.z);
                    ReplacableCellDefaultLocalPos_ = z;

                    // Example: dragging the cell in slot 3 onto the cell in slot 0 sets changed to
                    // true, tweens the target to slot 3's position at scale 0.858, swaps the
                    // indices to 0 and 3, and stores slot 0's position as the dragged cell's new
                    // home.
                    bool changed = false;
                    if (targetCell.OrderIndex_ == this.leaderCellIndex) {
                        changed = true;
                    } else if(beganTouchedCell_.OrderIndex_ == this.leaderCellIndex) {
                        changed = true;
                    }

                    // The target moves into the dragged cell's current slot, so it takes the
                    // leader scale 1.0 only when that slot is 0, and the member scale otherwise.
                    float orgScale = this.memberScale;
                    if (beganTouchedCell_.OrderIndex_ == this.leaderCellIndex) {
                        orgScale = this.leaderScale;
                    }

                    // The tween starts before the indices are swapped, but the destination and
                    // scale were already taken from the pre-swap slot of the dragged cell.
                    targetCell.DoAnimation(this.beganTouchedCellDefaultLocalPos_, orgScale, () => { CompleteFoundCellAnimation(targetCell);});
                    this.ExchangeOrderCell(beganTouchedCell_, targetCell, changed);

                    // 参照渡しにしないことで、ドラッグ中のセルの元の位置に反映しない
                    beganTouchedCellDefaultLocalPos_ = ReplacableCellDefaultLocalPos_;
                }
            }
        }
    }

    /// <summary>
    /// Update時の処理
    /// </summary>
    protected override void Update() {
        // ドラッグが反応しない場合は、長押しをチェックする
        if(this.isRecognizeLongTap_) {
            // Skipping base.Update means none of the base class's per-frame work runs before a
            // press arms it or after a drag has started.
            base.Update();
        }
    }

    /// <summary>
    /// カードをタップした時の処理
    /// </summary>
    private void OrderCellNormalTap(OrderCellBase cell) {
        // Sends the cell to beganTouchedCellDefaultLocalPos_, which after any swaps holds the slot
        // of the last swap target.
        this.BackAnimationForDragCell(cell);
        this.ToBrightOtherCells(cell);
        // Clearing has to come after the return tween is started, because BackAnimationForDragCell
        // reads beganTouchedCell_ and the stored home position.
        this.ResetDragCell();
    }

    /// <summary>
    /// カードを長押しした時の処理
    /// </summary>
    private void OrderCellLongTap(OrderCellBase cell) {
        // The detail popup gets the card info looked up from the cell's card id; after that the
        // cell is returned to its slot exactly as for a normal tap.
        CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup(
            cell.GetPlayerCardInfo(),
            null,
            false
            );

        this.BackAnimationForDragCell(cell);
        this.ToBrightOtherCells(cell);
        this.ResetDragCell();
    }

    /// <summary>
    /// ドラッグアンドドロップ用の変数をリセットする
    /// </summary>
    private void ResetDragCell() {
        // Both stored positions are zeroed and the dragged-cell reference dropped, so the next
        // press starts from a clean state.
        beganTouchedCellDefaultLocalPos_.x = 0.0f;
        beganTouchedCellDefaultLocalPos_.y = 0.0f;
        beganTouchedCellDefaultLocalPos_.z = 0.0f;

        ReplacableCellDefaultLocalPos_.x = 0.0f;
        ReplacableCellDefaultLocalPos_.y = 0.0f;
        ReplacableCellDefaultLocalPos_.z = 0.0f;

        beganTouchedCell_ = null;
    }

    /// <summary>
    /// 対象の入れ替え
    /// </summary>
    private void ExchangeOrderCell(OrderCellBase dragCell, OrderCellBase targetCell, bool isChanged) {
        // 一度対象のカードの情報を変更する.
        if(updateOrderAction_ != null) {
            // The callback runs while both cells still hold their pre-swap order indices, so it
            // can read the old slots.
            updateOrderAction_(dragCell, targetCell, isChanged);
        }

        // Swapping order indices, not list positions, is what decides each cell's slot in later
        // lookups and hit tests.
        int targetIndex = beganTouchedCell_.OrderIndex_;

        beganTouchedCell_.OrderIndex_ = targetCell.OrderIndex_;
        targetCell.OrderIndex_ = targetIndex;
    }

    /// <summary>
    /// ドラッグ中のセルを元の位置にもどすアニメーション
    /// </summary>
    private void BackAnimationForDragCell(OrderCellBase cell) {
        // The final texture scale depends on the cell's current order index: 1.0 in slot 0, 0.858
        // otherwise.
        float orgScale = this.memberScale;

        if (cell.OrderIndex_ == this.leaderCellIndex) {
            beganTouchedCell_.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            orgScale = this.leaderScale;
        }
        // Undoes the 1.1 lift that OnPress applied to the whole cell; the slot-dependent size is
        // tweened separately on the texture by DoAnimation.
        beganTouchedCell_.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // When this tween finishes, its completion handler clears nowMoving_, restores the default
        // depth and lets the shake resume.
        cell.DoAnimation(this.beganTouchedCellDefaultLocalPos_, orgScale, () => { CompleteDraggedCellAnimation(cell);});
    }

    /// <summary>
    /// 指定セル以外を暗くする
    /// </summary>
    private void ToDarkOtherCells(OrderCellBase cell) {
        // Only the cell at order index 7 is dimmed, and only when the touched cell is not itself a
        // support cell; DarkAnimation is empty unless a subclass overrides it.
        if (cell.CellType_ != OrderCellBase.OrderCellType.Support) {
            var otherCell = CellList_.Find(x => x.OrderIndex_ == this.supportCellIndex);
            if (otherCell != null) {
                otherCell.DarkAnimation();
            }
        }
    }

    /// <summary>
    /// 指定セル以外を明るくする
    /// </summary>
    private void ToBrightOtherCells(OrderCellBase cell) {
        if (cell.CellType_ != OrderCellBase.OrderCellType.Support) {
            // The same lookup as in ToDarkOtherCells, so the cell that was dimmed on press is the
            // one relit here.
            var otherCell = CellList_.Find(x => x.OrderIndex_ == this.supportCellIndex);
            if (otherCell != null) {
                otherCell.BrightAnimation();
            }
        }
    }

    /// <summary>
    /// アニメーションが終わった時の処理
    /// </summary>
    private void CompleteFoundCellAnimation(OrderCellBase cell) {
        // Handles completion of the swap target's tween; releasing the lock here lets the next
        // drag event pick another target.
        this.nowMoving_ = false;

        cell.SetDefaultDepth();
        cell.animStop = false;
    }

    /// <summary>
    /// アニメーションが終わった時の処理
    /// </summary>
    private void CompleteDraggedCellAnimation(OrderCellBase cell) {
        // Handles completion of the dragged cell's return tween with the same steps, so either
        // tween's end releases the swap lock.
        this.nowMoving_ = false;

        cell.SetDefaultDepth();
        cell.animStop = false;
    }

    /// <summary>
    /// 入れ替え対象となるカードを検索する
    /// </summary>
    private OrderCellBase FindReplacableCell (OrderCellBase dragCell, Vector3 worldPosition) {
        // Returns the first cell in list order that is active, is not the dragged cell, is not in
        // slot 7 and contains the pointer in x/y; returns null when no cell qualifies.
        Vector3 vPoint = worldPosition;

        OrderCellBase targetCell = null;
        foreach (var cell in CellList_) {
            if (!cell.CachedGameObject_.activeSelf) {
                continue;
            }
            if (cell == dragCell) {
                continue;
            }

            var localCorners = cell.LocalCorners_;

            Vector2[] result = new Vector2[localCorners.Length];

            for(int i = 0; i < localCorners.Length; ++i) {
                // Each local corner is mapped through the cell's transform, so the test uses the
                // cell's actual on-screen outline after moves and scaling.
                Vector3 worldPositionCenter = cell.CachedTransform_.TransformPoint(localCorners[i]);

                result[i] = new Vector2(worldPositionCenter.x, worldPositionCenter.y);
            }

            Vector2 position = new Vector2(vPoint.x, vPoint.y);
            // A pointer over the support cell fails this check, so the scan moves on to the next
            // cell instead of choosing it.
            if (Valdezo.Common.VectorMisc.CointainPoint2D(result, position) && cell.OrderIndex_ != this.supportCellIndex) {
                targetCell = cell;
                break;
            }
        }

        return targetCell;
    }
}

}
