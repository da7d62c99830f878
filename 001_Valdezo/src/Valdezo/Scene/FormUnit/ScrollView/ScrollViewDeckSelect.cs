/*
 * Fills the deck selection scroll view with one row per deck and keeps the target deck's row in
 * step with tempDeckData. PanelActivate looks up each deck's first card id in the player's card
 * list and passes the match, or null, as the row data; each row then draws itself from its index.
 * A tap moves the target from the previous row to the tapped row before notifying
 * OnNormalTapFunction. Other methods redraw or clear the target row, or refresh every row's mask.
 */
using System.Collections.Generic;
using System.Linq;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.FormUnit;
using UnityEngine;

namespace Valdezo.Scene.FormUnit.ScrollView
{
    public class ScrollViewDeckSelect : ScrollViewWrapper<ScrollRowDeckSelect, ScrollViewDeckSelect.ScrollData>
    {
        public delegate void OnChangeCurrentNoDelegate(int index);

        public OnChangeCurrentNoDelegate OnChangeCurrentNoFunction;

        public delegate void OnNormalTapDelegate(int index);

        public OnNormalTapDelegate OnNormalTapFunction;

        public class ScrollData
        {
            /// <summary>
            /// 何番目かは中身が持たない
            /// </summary>
            public PlayerCardInfo leadGirlCardInfo;

            // コンストラクタ
            public ScrollData(PlayerCardInfo playerCardInfo)
            {
                leadGirlCardInfo = playerCardInfo;

            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Taps on rows are routed to OnNormalTap.
            NormalTapAction_ = OnNormalTap;

            // 独自の挙動のためオフ
            IsDisableTouch_ = false;
        }

        public void PanelActivate(List<PlayerDeckInfo> deckInfo)
        {
            List<ScrollData> dataList = new List<ScrollData>();

            foreach (var deck in deckInfo)
            {
                // An empty first slot leaves the id null; when the lookup finds no card, the row
                // gets null and draws as empty.
                string leadGirlId = null;
                // カードが入ってなければ空をいれる
                if (!string.IsNullOrEmpty(deck.DeckInfo.PlayerCardIdList[0]))
                {
                    leadGirlId = deck.DeckInfo.PlayerCardIdList[0];
                }

                var targetCard = DataManager.PlayerData.CardList.FirstOrDefault(x => x.CardInfo.PlayerCardId == leadGirlId);
                dataList.Add(new ScrollData(targetCard));
            }

            // 通常表示のため、0番を入れておく。
            base.PanelActivate(dataList, 0);
        }

        /// <summary>
        /// Data is returned in its given order, so each row's index matches its deck index, which
        /// the row uses for its number and for the target check.
        /// </summary>
        protected override List<ScrollData> SortData(List<ScrollData> dataOriginalCopyList)
        {
            return dataOriginalCopyList;
        }

        protected override void SetTheContents(ScrollRowDeckSelect cell, int index, ScrollData data)
        {
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.CachedGameObject_.SetActive(true);
            cell.SetUp(index, data.leadGirlCardInfo);
        }

        protected override void OnChangeCurrentNo(int currentNo)
        {
            if (OnChangeCurrentNoFunction != null && IsExistDataByIndex(currentNo))
            {
                OnChangeCurrentNoFunction(currentNo);
            }
        }

        /// <summary>
        /// 通常のタッチ
        /// </summary>
        /// <param name="cell"></param>
        public void OnNormalTap(ScrollRowDeckSelect cell)
        {
            // The previous target row is switched to reserve first. TargetDeckIndex_ is updated
            // before SetTargetCell runs, because SetTargetCell compares against that index.
            int index = FormUnitScene.tempDeckData.TargetDeckIndex_;
            ScrollRowDeckSelect prev = GetCellByIndex(index);
            prev.SetReserverCell();
            FormUnitScene.tempDeckData.TargetDeckIndex_ = cell.Index_;
            cell.SetTargetCell();

            if (OnNormalTapFunction != null)
            {
                OnNormalTapFunction(cell.Index_);

            }
        }

        /// <summary>
        /// 現在のセルの情報を消す
        /// </summary>
        public void DeleteCurrentCellInfo()
        {
            int index = FormUnitScene.tempDeckData.TargetDeckIndex_;
            ScrollRowDeckSelect current = GetCellByIndex(index);
            current.DeleteInfo();
        }

        /// <summary>
        /// 現在のセルの情報をアップデートする
        /// </summary>
        public void UpdateCurrentCellInfo()
        {
            // Redraws only the target row, from its deck's first card id; nothing happens when
            // there is no target deck.
            var deck = FormUnitScene.tempDeckData.GetTargetDeckData();
            if (deck != null)
            {
                string currentPlayerCardId = deck.DeckInfo.PlayerCardIdList[0];

                PlayerCardInfo playerCardInfo =
                    DataManager.PlayerData.CardList.FirstOrDefault(x => x.CardInfo.PlayerCardId == currentPlayerCardId);

                int index = FormUnitScene.tempDeckData.TargetDeckIndex_;
                ScrollRowDeckSelect current = GetCellByIndex(index);
                current.SetUp(index, playerCardInfo);
            }
        }

        #region ターゲット変更

        /// <summary>
        /// Both directions do the same thing: every row's mask is redrawn from the current
        /// TargetDeckIndex_.
        /// </summary>
        public void SetTargetRightCell()
        {
            AllCellMaskReflesh();
        }

        public void SetTargetLeftCell()
        {
            AllCellMaskReflesh();
        }

        private void AllCellMaskReflesh()
        {
            // CellGroupList_ holds groups of rows, so both levels are walked.
            foreach (List<ScrollRowDeckSelect> superCell in CellGroupList_)
            {
                foreach (var cell in superCell)
                {
                    cell.RefleshBlackMask();
                }
            }
        }
        #endregion
    }
}
