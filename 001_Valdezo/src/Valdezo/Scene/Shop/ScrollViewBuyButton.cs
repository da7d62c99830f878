/*
 * Scroll view of stone purchase buttons that fills each ShopBuyLuckStoneObject cell from a
 * BuyLuckStoneButtonStatus, keeping the list order unchanged. Taps go to NormalTap, which blocks
 * further taps for two seconds and then calls the cell's PurcahseJudgment. A delayed RelaseTap
 * lifts the block.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Data;

namespace Valdezo.Scene.Shop {
    public class ScrollViewBuyButton : ScrollViewWrapper<ShopStoneList.ShopBuyLuckStoneObject, BuyLuckStoneButtonStatus> {

        private Boolean avoidMultipleTap = false;

        /// <summary>
        /// オーバーライド
        /// コンポネントの初期化
        /// </summary>			
        protected override void OnStart() {

            base.OnStart();

            avoidMultipleTap = false;
            // Routes the base's normal tap action to NormalTap.
            NormalTapAction_ = new Action<Valdezo.Scene.Shop.ShopStoneList.ShopBuyLuckStoneObject>(NormalTap);

            //ResizeColliderのための処理
            //スクロールビューの画面サイズが間違っている…のでResizeColliderする
            var self = GetComponent<UIWidget>();
            // Without a UIWidget, collider resizing is skipped; the tap handler has already been
            // set by this point.
            if (self == null) {
                return;
            }
            self.ResizeCollider();
        }


        /// <summary>
        /// オーバーライド
        /// スクロールビュー生成時に対応するデータを返す
        /// 必ず実装してください
        /// ここで、データ規約に合致したデータにしておく
        /// </summary>	
        protected override List<BuyLuckStoneButtonStatus> SortData(List<BuyLuckStoneButtonStatus> dataOriginalCopyList) {
            //並び替えなし：そのまま Shop.csv から取得したパラメーターを入れる
            return dataOriginalCopyList;
        }

        /// <summary>
        /// オーバーライド
        /// スクロールビューのセルにフォーマットしたデータをセット
        /// 必ず実装してください
        /// </summary>	
        protected override void SetTheContents(Valdezo.Scene.Shop.ShopStoneList.ShopBuyLuckStoneObject cell, int index, BuyLuckStoneButtonStatus data) {

            cell.status_ = DataSortList_[index];
            cell.SetData();
            // Clears the touch position so a reused cell does not carry over an earlier touch.
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.isDialog = data.is_dialog;
            cell.CachedGameObject_.SetActive(true);
        }


        #region 旧フレームワークのメソッド

        /// <summary>
        /// スクロールビュー　クリップポジションの変更
        /// </summary>
        public void SetClipPosition(Vector2 position) {
            scrollAbsoluteByClipPosition(position);
        }


        #endregion

        #region

        //ここから個別実装部分

        /// <summary>
        /// 汎用のタップ処理。
        /// </summary>
        private void NormalTap(Valdezo.Scene.Shop.ShopStoneList.ShopBuyLuckStoneObject obj) {

            //タップを連続連打させない
            if (avoidMultipleTap) {
                return;
            }
            // データがなければボタンないと思われるので何もしない
            if (DataManager.ResponseShopList.ProductList.Count == 0){
                return;
            }

            avoidMultipleTap = true;
            // Invoke finds RelaseTap by its name string, so renaming that method means changing
            // this string too.
            Invoke("RelaseTap", 2);
            obj.PurcahseJudgment();
        }

        private void RelaseTap() {
            avoidMultipleTap = false;
        }

        #endregion
    }
}
