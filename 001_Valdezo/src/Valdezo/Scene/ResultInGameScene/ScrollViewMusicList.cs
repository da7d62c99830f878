/*
 * Drives a recycled scroll list of music rows on top of ScrollViewWrapper, binding each visible
 * MusicListParts to the MusicInformationStatus at its index and refreshing it through SetData. It
 * keeps sample playback to one song: when one sample button starts playing, every other cell's
 * button is stopped and only that song's data stays marked as playing. It also plays a slide sound
 * when the current index changes, silent for the first change and for 0.2 seconds after each data
 * reset.
 */
using System;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.SoundPlay;
using Valdezo.Utility;
using Valdezo.Scene.Common.UI.ScrollView;
using UnityEngine;

namespace Valdezo.Scene.ResultInGameScene
{
    public class ScrollViewMusicList : ScrollViewWrapper<MusicListParts, MusicInformationStatus>
    {
        /// <summary>
        /// Seconds to wait after SortData before index changes may sound; OnUpdate adds frame time
        /// to startedTimeTmp until it reaches this value.
        /// </summary>
        private static readonly float startedTime = 0.2f;
        private int lastChangeCurrentNo = -1;
        private float startedTimeTmp = 0.0f;
        private bool isStartedWaitCompolete
        {
            get { return startedTime <= startedTimeTmp;}
        }

        private System.Action onMusicEndAction_;

        public System.Action OnMusicEndAction
        {
            get { return onMusicEndAction_; }
            set { onMusicEndAction_ = value; }
        }

        void OnDestroy()
        {
            onMusicEndAction_ = null;
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (startedTimeTmp < startedTime)
            {
                startedTimeTmp += Time.deltaTime;
            }
        }

        /// <summary>
        /// Returns the list in its given order; each reload also resets the last index to -1 and
        /// restarts the wait timer.
        /// </summary>
        protected override List<MusicInformationStatus> SortData(List<MusicInformationStatus> dataOriginalCopyList)
        {
            lastChangeCurrentNo = -1;
            startedTimeTmp = 0;
            return dataOriginalCopyList;
        }

        protected override void SetTheContents(MusicListParts cell, int index, MusicInformationStatus data)
        {
            // Before a recycled cell takes new data, the song it showed, if marked playing,
            // records the current BGM cue on its own data object, so that state stays with the
            // data rather than the cell.
            if (cell.MusicInformationStatus_ != null &&
                cell.MusicInformationStatus_.isPlaying_ == true)
            {
                cell.MusicInformationStatus_.playingMusicCueName = MainSoundManager.Instance_.GetPlayingBGM();
            }
            cell.MusicInformationStatus_ = DataSortList_[index];
            cell.SetData();
            cell.SetMusicJacketTexture();
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.CachedGameObject_.SetActive(true);
            // Handlers are assigned, not added, so rebinding a cell never stacks them.
            cell.samplePlayButton_.onUpdateViewMode = OnUpdateViewMode;
            cell.samplePlayButton_.OnMusicEndAction = OnMusicEndAction;
        }

        /// <summary>
        /// Only a switch to Play acts. Every cell's button other than the pressed one is stopped;
        /// for the pressed one, its data is marked playing with the current BGM cue and isPlaying_
        /// is cleared on every other item in dataSortList, so at most one item stays flagged.
        /// </summary>
        private void OnUpdateViewMode(SoundButton soundButton, SoundButton.ViewMode viewMode)
        {
            if (viewMode == SoundButton.ViewMode.Play)
            {
                foreach (List<MusicListParts> group in CellGroupList_)
                {
                    foreach (MusicListParts partGroup in group)
                    {
                        if (partGroup.samplePlayButton_.Equals(soundButton) == false)
                        {
                            //これをしないと複数のボタンが押されている場合に切り替わった時に再生が止まる
                            partGroup.samplePlayButton_.Stop();
                            continue;
                        }
                        else　//再生状態にする
                        {
                            partGroup.MusicInformationStatus_.isPlaying_ = true;
                            partGroup.MusicInformationStatus_.playingMusicCueName = MainSoundManager.Instance_.GetPlayingBGM();
                            //他のボタンの再生状況を消す
                            foreach (var musicInfo in dataSortList)
                            {
                                if (musicInfo.Equals(partGroup.MusicInformationStatus_) == false)
                                {
                                    musicInfo.isPlaying_ = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        protected override void OnChangeCurrentNo(int currentNo)
        {
            // スクロールビュー上でitemがidxが切り替わったタイミング
            if (IsExistDataByIndex(currentNo) && lastChangeCurrentNo != currentNo)
            {
                // lastChangeCurrentNo is -1 only on the first call after a reset; that call, like
                // any call inside the wait, plays no sound.
                var isFirst = (lastChangeCurrentNo == -1);
                // ひとつ変更したらフラグをつける
                lastChangeCurrentNo = currentNo;
                //選曲リスト初めに回ってくる時になるので弾く
                if (isFirst == false && isStartedWaitCompolete == true)
                {
                    MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide);
                }
            }
        }
    }
}
