/*
 * Scroll view of twenty placeholder jacket rows for the avatar replay screen; any tap goes to one
 * callback. SetUp stores that callback, installs the tap handler, gives each existing row a
 * reference back to this view and then activates the panel with the rows. LoadComplete passes a
 * loaded texture to every row whose imageLoadKey matches.
 */
using System.Collections.Generic;
using Valdezo.Scene.Common.UI.ScrollView;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
    /// <summary>
    /// アバターリプレイ画面の楽曲ジャケット部分
    /// </summary>
    public class ScrollViewAvatarReplayJacket : ScrollViewWrapper<ScrollRowAvatarReplayJacket, ScrollViewAvatarReplayJacket.Data>
    {
        /// <summary>
        /// Carries no fields; rows differ only by their index.
        /// </summary>
        [System.Serializable]
        public sealed class Data
        {
            //現状特に必要な情報はない
        }

        public delegate void OnSelectJacket();
        /// <summary>
        /// Set by SetUp. While it is null, taps do nothing.
        /// </summary>
        OnSelectJacket onSelectJacket;

        /// <summary>
        /// 検証と補正を行う + 明示的に変更した場合の依存関係の解決
        /// </summary>
        private bool Valid()
        {
            return true;
        }

        void OnValidate()
        {
            // Runs only in the editor when not playing, and only while the component is active.
            if (!Application.isPlaying)
            {
                if (NGUITools.GetActive(this)) // Validの呼び出しは、アクティヴ時のみ
                {
                    Valid();
                }
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="onSelectJacket">ジャケット選択時のコールバック</param>
        public void SetUp(OnSelectJacket onSelectJacket)
        {
            this.onSelectJacket = onSelectJacket;

            // OnNormalTapAction_を書き換える
            NormalTapAction_ = OnNormalTap;

            List<Data> allDataSet = new List<Data>();
            // The row count is fixed at 20.
            for (int i = 0; i < 20; i++)
            {
                allDataSet.Add(new Data());
            }

            // 単一のリストになっているので、セルにスクロールビューを設定してやる.
            foreach (List<ScrollRowAvatarReplayJacket> cellList in this.CellGroupList_)
            {
                foreach (ScrollRowAvatarReplayJacket cell in cellList)
                {
                    // Done before base.PanelActivate, so every row already has its reference to
                    // this view when the panel is activated.
                    cell.scrollView = this;
                }
            }

            base.PanelActivate(allDataSet);
        }

        /// <summary>
        /// データのソートの実装,
        /// </summary>
        /// <param name="dataOriginalCopyList">Data original copy list.</param>
        protected override List<Data> SortData(List<Data> dataOriginalCopyList)
        {
            return dataOriginalCopyList;
        }

        /// <summary>
        /// セルへのデータセットのコールバック。
        /// 表示条件に応じてセルの中のどの親オブジェクトを表示するか制御することで、
        /// Singleかmultiかに対応する。
        /// セルの大小に対応する場合はsetCellScaleをオーバーライドして、スケール調整する
        /// </summary>
        /// <param name="cell">Cell.</param>
        /// <param name="index">Index.</param>
        /// <param name="data">Data.</param>
        protected override void SetTheContents(ScrollRowAvatarReplayJacket cell, int index, Data data)
        {
            // タップ座標をいったんクリアする.
            cell.TouchPosOnCell_ = Vector3.zero;

            // オブジェクトのアクティベートを確認
            cell.CachedGameObject_.SetActive(true);

            // Set
            cell.SetUp();
        }

        /// <summary>
        /// 通常のクリックを行った時にセル側に通知される関数。
        /// 例）表示切り替え (コメント許可)
        /// </summary>
        /// <param name="cell">Cell.</param>
        public void OnNormalTap(ScrollRowAvatarReplayJacket cell)
        {
            // The same callback runs whichever jacket is tapped.
            if(onSelectJacket != null)
            {
                onSelectJacket();
            }
        }

        /// <summary>
        /// イメージロード停止
        /// </summary>
        /// <param name="scrollRow"></param>
        public void IconLoadStop(ScrollRowAvatarReplayJacket scrollRow)
        {
            // 同じ画像キーのCellのアイコンロードを行っているか確認する
            // 同じキー間で行っていたら、他のCell先のロードを先に中止させる。
            bool isSameLoading = false;
            // Scans every other row for the same imageLoadKey and returns early when it finds one.
            // scrollRow.imageLoadKey must not be null because Equals is called on it.
            foreach (List<ScrollRowAvatarReplayJacket> rowList in CellGroupList_)
            {
                foreach (ScrollRowAvatarReplayJacket tmpScrollRow in rowList)
                {
                    if (scrollRow == tmpScrollRow)
                    {
                        continue;
                    }

                    if (scrollRow.imageLoadKey.Equals(tmpScrollRow.imageLoadKey))
                    {
                        isSameLoading = true;
                        break;
                    }
                }
            }

            if (isSameLoading)
            {
                return;
            }
        }

        /// <summary>
        /// イメージロード開始
        /// </summary>
        /// <param name="scrollRow">Scroll row.</param>
        public void IconLoadStart(ScrollRowAvatarReplayJacket scrollRow)
        {
        }

        void LoadComplete(string imageLoadKey, Texture2D texture)
        {
            foreach (List<ScrollRowAvatarReplayJacket> rowList in CellGroupList_)
            {
                foreach (ScrollRowAvatarReplayJacket tmpScrollRow in rowList)
                {
                    // Every row that shares the key gets the same texture. The imageLoadKey
                    // argument must not be null.
                    if (imageLoadKey.Equals(tmpScrollRow.imageLoadKey))
                    {
                        tmpScrollRow.SetMusicIcon(texture);
                    }
                }
            }
        }
    }
}
