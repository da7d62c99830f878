/*
 * Scrolling list of one music's ranking entries, built on the generic scroll view wrapper.
 * Dragging past the first or last cell calls onFirstCellShow_ or onLastCellShow_, which the owning
 * display uses to fetch the previous or next page. Each cell is filled from DataSortList_ and
 * passed to the list builder. A 0.2 s timer, restarted whenever SortData runs, keeps the slide
 * sound silent just after new data is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Utility;
using Valdezo.Scene.Common.UI.ScrollView;


namespace Valdezo.Scene.ResultInGameScene
{

    public class ScrollViewTotalRankingEachMusic : ScrollViewWrapper<TotalRankingEachMusicParts, MusicRankingStatus>
    {

        /// <summary>最初のセルを越えてドラッグしたときのイベント</summary>
        public delegate void OnFirstCellShow();

        /// <summary>
        /// Must be assigned before any over-drag event fires, because OnOverDrag invokes this
        /// delegate and onLastCellShow_ directly.
        /// </summary>
        public OnFirstCellShow onFirstCellShow_;

        public delegate void OnLastCellShow();

        public OnLastCellShow onLastCellShow_;


        /// <summary>
        /// Starts at -1 and is reset to -1 by SortData, so the first valid index reported
        /// afterwards always counts as a change.
        /// </summary>
        int lastChangeCurrentNo = -1;         // 最後に変更したセル位置

        private int beforeCurrentNo_;



        //
        // state
        //

        /// <summary>スクロール開始待ち</summary>
        static readonly float startedTime = 0.2f;

        /// <summary>スクロール開始待ち完了したなら</summary>
        bool isStartedWaitCompolete { get { return startedTime <= startedTimeTmp; } }




        private int getValue_;


        /// <summary>スクロール開始までの待ち時間</summary>
        float startedTimeTmp;


        protected override void OnStart()
        {
            base.OnStart();

            // オーバードラッグイベントを有効にする
            isOverDragEventEnable = true;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            // スクロールを重くさせないための開始待ち
            if (startedTimeTmp < startedTime)
            {
                // The timer stops once it reaches 0.2 s, so isStartedWaitCompolete stays true
                // until SortData sets the timer back to zero.
                startedTimeTmp += Time.deltaTime;
            }
        }


        /// <summary>並び替えメソッド。処理をしないならそのリストを返す</summary>
        protected override List<MusicRankingStatus> SortData(List<MusicRankingStatus> dataOriginalCopyList)
        {
            lastChangeCurrentNo = -1;
            startedTimeTmp = 0f;

            return dataOriginalCopyList;
        }


        public IEnumerator PanelUpdateStartBegin()
        {
            PanelUpdate(-1, false);
            SetScrollPositionBegin();
            yield break;
        }

        public IEnumerator PanelUpdateStartEnd()
        {
            PanelUpdate(-1, false);
            SetScrollPositionEnd();
            yield break;
        }


        protected override void SetTheContents(TotalRankingEachMusicParts cell, int index, MusicRankingStatus data)
        {
            cell.MusicRankingStatus_ = DataSortList_[index];

            TotalRankingEachMusicListBuilder.SetData(cell);
            
            cell.SetDepth(0);
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.CachedGameObject_.SetActive(true);

            cell.SetGirlCardTexture();
        }


        protected override void OnOverDrag(bool isBefore)
        {

            if (isBefore)
            {
                onFirstCellShow_();
            }
            else if(!isBefore)
            {
                onLastCellShow_();
            }

        }



        protected override void OnChangeCurrentNo(int currentNo)
        {
            if (IsExistDataByIndex(currentNo))
            {
                if (lastChangeCurrentNo != currentNo)
                {
                    // A current number of -1 never plays the sound, but it is still stored as the
                    // last change.
                    bool isOver = -1 == currentNo;



                    lastChangeCurrentNo = currentNo;

                    if (!isOver && isStartedWaitCompolete)
                    {
                        MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide);
                    }
                }
            }
        }



    }



}
