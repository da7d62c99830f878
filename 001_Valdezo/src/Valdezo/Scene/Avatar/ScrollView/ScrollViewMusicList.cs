/*
 * Builds a scrolling list of stage clear targets for the heart detail dialog, narrows it to one
 * chosen material, and plays a preview of the focused song. PanelActivate collects rows from the
 * player's regular, daily and special stage lists. A row is kept only when its music is open,
 * released and not yet closed, and its clear lot has the category that matches the dialog type.
 * The rows are sorted by music ID and then difficulty, and handed to the base wrapper.
 * ChangeTargetData stores a material and asks the base to update; SortData then keeps only lots
 * whose Id matches that material and shows or hides the not-found label. A focus change restarts a
 * half-second countdown in OnUpdate, and only when it runs out does ChangeBGM start the preview,
 * so scrolling quickly past rows does not start a preview for each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.MusicSelect;
using Valdezo.Scene.Avatar.ScrollView;
using Valdezo.Dialog.Avatar;
using static Define;
using Valdezo.Common;
using Valdezo.Scene.Avatar.Parts;

namespace Valdezo.Scene.Avatar.ScrollView
{
    public class ScrollViewMusicList : ScrollViewWrapper<ScrollRowMusic, ScrollViewMusicList.ScrollMusicData>
    {
        /// <summary>
        /// Shown by SortData only when the material filter leaves no rows.
        /// </summary>
        [SerializeField]
        private UILabel notFoundText;

        //本人の用途。
        private AvatarMensHeartDetailDialog.DialogType dialogType_;
        /// <summary>
        /// Called by SortData with whether any row survived the material filter; it may be left
        /// null.
        /// </summary>
        public Action<bool> FoundChangeAction;

        //開始演出。
        private static readonly string KEY_OF_IMAGE = "MensHeartScrollRowMusicImage";
        /// <summary>
        /// For this many seconds after each SortData, focus changes play no slide sound.
        /// startedTimeTmp counts up to it from zero.
        /// </summary>
        private static readonly float startedTime = 0.2f;
        /// <summary>
        /// Material used by the non-miracle dialog types; SortData matches its
        /// AvatarLevelupMaterialId against lot Ids.
        /// </summary>
        private PlayerAvatarLevelupMaterialInfo targetData;
        /// <summary>
        /// Material used by the two miracle dialog types; SortData matches its
        /// CostumeLimitMaterialId against lot Ids.
        /// </summary>
        private PlayerCostumeLimitMaterialInfo targetCostumeData;
        private float startedTimeTmp = 0f;
        /// <summary>
        /// Becomes true once 0.2 s have passed since the last SortData reset startedTimeTmp.
        /// </summary>
        private bool isStartedWaitCompolete { get { return startedTime <= startedTimeTmp; } }

        //曲変更処理
        private int lastChangeCurrentNo = -1;
        /// <summary>
        /// Delay before a preview plays. ChangeBGMTaskStart sets the counter to 0, and once the
        /// summed frame times pass 0.5, ChangeBGM fires exactly once.
        /// </summary>
        private float bgmChangeWaitTime = 0.5f;
        /// <summary>
        /// Starts far above the 0.5 s threshold, so no preview plays until the first focus change
        /// sets it back to 0.
        /// </summary>
        private float bgmChangeWaitTimeTmp = 99.0f;
		
        protected override void OnStart() {
            base.OnStart();
            // Taps are routed to OnNormalTap, which does nothing.
            this.NormalTapAction_ = this.OnNormalTap;
        }

        protected override void  OnUpdate() {
            base.OnUpdate();

            //開始演出
            if (startedTimeTmp < startedTime) {
                // Counting stops once the threshold is reached, so the value stays near 0.2 until
                // SortData resets it.
                startedTimeTmp += Time.deltaTime;
            }

            //曲変更処理
            if (bgmChangeWaitTimeTmp < bgmChangeWaitTime)
            {
                bgmChangeWaitTimeTmp += Time.deltaTime;
                // This fires in the single frame where the counter crosses 0.5. After that the
                // outer check fails, so ChangeBGM is not called again until the next reset.
                if (bgmChangeWaitTimeTmp > bgmChangeWaitTime)
                {
                    ChangeBGM();
                }
            }

        }

        void OnDestroy()
        {
            // Drops the texture cache entries stored under this list's key when the object is
            // destroyed.
            TextureCacher.ClearByKey(KEY_OF_IMAGE);
        }

        /// <summary>
        /// Stores the dialog type, which SortData reads later to choose which material to filter
        /// by, then builds and sorts the full row list.
        /// </summary>
        public void PanelActivate(AvatarMensHeartDetailDialog.DialogType type)
        {
            dialogType_ = type;
            List<ScrollMusicData> tmpListForAll = new List<ScrollMusicData>();
            //取得対象のクリアの種類。
            //総合ステージ(0)、耐久ステージ(1)、強敵ステージ(2)、本日ステージ(3)、特別ステージ(5) .
            int musicType = 0;
            // Only the two miracle types use the MIRACLE category; every other dialog type uses
            // MENSHEART.
            if (dialogType_ != AvatarMensHeartDetailDialog.DialogType.MIRACLE_SENSE &&
                dialogType_ != AvatarMensHeartDetailDialog.DialogType.MIRACLE_SENSE_LACK)
            {
                musicType = STAGE_CATEGORY_TYPE.MENSHEART;//メンズカテゴリの音源。
            }
            else
            {
                musicType = STAGE_CATEGORY_TYPE.MIRACLE;//奇跡カテゴリの音源。
            }

            // One timestamp is taken for all three loops, so every list is checked against the
            // same moment and weekday.
            DateTimeOffset dtOffset = TimeUtility.GetValdezoNowDateTimeOffset();

            //ちからステージから抽出
            List<ScrollMusicData> powerList = new List<ScrollMusicData>();
            // A stage is skipped unless now is at or after both Open_date and Release_date and
            // before Close_date; a music whose Close_date equals now is excluded. A stage adds one
            // row for each lot of the matching type.
            foreach (PlayerStageInfo stage in DataManager.PlayerData.StageList)
            {
                //楽曲の開始日から終了日までの間で絞る(リリース日が対象の場合。)
                if (dtOffset.DateTime < stage.MasterMusic.Open_date//公開日を過ぎていない。
                    || dtOffset.DateTime < stage.MasterMusic.Release_date//リリース日を過ぎていない。
                    || dtOffset.DateTime >= stage.MasterMusic.Close_date)//終了日を過ぎている。
                {
                    continue;
                }

                foreach (MasterStageClearLots lots in stage.MasterStageClearLotsList)
                {
                    //該当クリア対象でなければ削除
                    if (lots.Type != musicType)
                    {
                        continue;
                    }

                    //選曲用に整形。
                    ScrollMusicData data = new ScrollMusicData();
                    data.masterStage = stage.MasterStage;
                    data.masterStageClearLots = lots;
                    data.masterMusic = stage.MasterMusic;
                    data.masterMusicProfile = stage.MasterMusicProfile;
                    powerList.Add(data);
                }
            }

            tmpListForAll.AddRange(powerList);

            //ステージ(本日)から抽出
            List<ScrollMusicData> dailyList = new List<ScrollMusicData>();
            foreach (PlayerStageInfo stage in DataManager.PlayerData.DailyStageList)
            {
                //楽曲の開始日から終了日までの間で絞る(リリース日が対象の場合。)
                if (dtOffset.DateTime < stage.MasterMusic.Open_date//公開日を過ぎていない。
                    || dtOffset.DateTime < stage.MasterMusic.Release_date//リリース日を過ぎていない。
                    || dtOffset.DateTime >= stage.MasterMusic.Close_date)//終了日を過ぎている。
                {
                    continue;
                }
                // Daily lots must also match today's weekday. Day_of_week is compared with
                // System.DayOfWeek as an int, where Sunday is 0 and Saturday is 6.
                foreach (MasterStageClearLots lots in stage.MasterStageClearLotsList)
                {
                    //該当クリア対象でなければ削除
                    if (lots.Type != musicType)
                    {
                        continue;
                    }
                    //該当曜日でなければ削除
                    if (lots.Day_of_week != (int)dtOffset.DayOfWeek)
                    {
                        continue;
                    }

                    //選曲用に整形。
                    ScrollMusicData data = new ScrollMusicData();
                    data.masterStage = stage.MasterStage;
                    data.masterStageClearLots = lots;
                    data.masterMusic = stage.MasterMusic;
                    data.masterMusicProfile = stage.MasterMusicProfile;
                    dailyList.Add(data);
                }
            }
            tmpListForAll.AddRange(dailyList);

            //スペシャルステージから抽出
            List<ScrollMusicData> specialList = new List<ScrollMusicData>();
            // Special stages use the same date and category filter as regular stages, with no
            // weekday check.
            foreach (PlayerStageInfo stage in DataManager.PlayerData.SpecialStageList)
            {
                //楽曲の開始日から終了日までの間で絞る(リリース日が対象の場合。)
                if (dtOffset.DateTime < stage.MasterMusic.Open_date//公開日を過ぎていない。
                    || dtOffset.DateTime < stage.MasterMusic.Release_date//リリース日を過ぎていない。
                    || dtOffset.DateTime >= stage.MasterMusic.Close_date)//終了日を過ぎている。
                {
                    continue;
                }

                foreach (MasterStageClearLots lots in stage.MasterStageClearLotsList)
                {
                    //該当クリア対象でなければ削除
                    if (lots.Type != musicType)
                    {
                        continue;
                    }
                    //選曲用に整形。
                    ScrollMusicData data = new ScrollMusicData();
                    data.masterStage = stage.MasterStage;
                    data.masterStageClearLots = lots;
                    data.masterMusic = stage.MasterMusic;
                    data.masterMusicProfile = stage.MasterMusicProfile;
                    specialList.Add(data);
                }
            }
            tmpListForAll.AddRange(specialList);

            //楽曲IDの昇順で並び替える。
            var resultOrderByMusicID = tmpListForAll.OrderBy(status => status.masterMusic.Music_id);
            //さらに、難易度の昇順で並び替える。
            var resultOrderByMusicIDAndDifficulty = resultOrderByMusicID.ThenBy(status => status.masterStage.Difficulty);
            //IOrderedEnumerable→変数Listにコンバートをかける。
            var resultList = new List<ScrollMusicData>();
            // Ordering example: (music 5, diff 2), (3, 4), (5, 1) becomes (3, 4), (5, 1), (5, 2).
            // LINQ OrderBy is stable, so rows with equal keys keep their order: regular, then
            // daily, then special.
            foreach (var item in resultOrderByMusicIDAndDifficulty)
            {
                resultList.Add(item);
            }
            tmpListForAll = new List<ScrollMusicData>(resultList);

            //パネル作成。
            base.PanelActivate(tmpListForAll, 0, false);
        }

        /// <summary>
        /// Sets the level-up material and asks the base wrapper for a panel update, so the list is
        /// filtered again.
        /// </summary>
        public void ChangeTargetData(PlayerAvatarLevelupMaterialInfo data)
        {
            targetData = data;
            base.PanelUpdate(-1, false);
        }

        public void ChangeTargetData(PlayerCostumeLimitMaterialInfo data)
        {
            targetCostumeData = data;
            base.PanelUpdate(-1, false);
        }

        /// <summary>
        /// Resets lastChangeCurrentNo to -1, so the next focus change counts as new and queues a
        /// preview. Also restarts the sound-suppression timer. With no material set, the list is
        /// returned unfiltered and neither the label nor FoundChangeAction is touched.
        /// </summary>
        protected override List<ScrollMusicData> SortData(List<ScrollMusicData> dataOriginalCopyList)
        {
            lastChangeCurrentNo = -1;
            startedTimeTmp = 0f;

            if (targetData == null && targetCostumeData == null)
            {
                return dataOriginalCopyList;
            }

            List<ScrollMusicData> dataList = new List<ScrollMusicData>();

            if (dialogType_ != AvatarMensHeartDetailDialog.DialogType.MIRACLE_SENSE &&
                dialogType_ != AvatarMensHeartDetailDialog.DialogType.MIRACLE_SENSE_LACK)
            {
                // Keeps the rows whose clear lot Id equals the material ID, in the order they
                // already have.
                IEnumerable<ScrollMusicData> byMensHeart = dataOriginalCopyList.Where(data => data.masterStageClearLots.Id == targetData.AvatarLevelupMaterialId);
                foreach (ScrollMusicData data in byMensHeart)
                {
                    dataList.Add(data);
                }
            }
            else
            {
                IEnumerable<ScrollMusicData> byMiracle = dataOriginalCopyList.Where(data => data.masterStageClearLots.Id == targetCostumeData.CostumeLimitMaterialId);
                foreach (ScrollMusicData data in byMiracle)
                {
                    dataList.Add(data);
                }
            }

            bool found = false;
            if (dataList.Count > 0)
            {
                found = true;
            }

            // The not-found label is visible exactly when the filtered list is empty.
            notFoundText.cachedGameObject.SetActive(!found);

            if (FoundChangeAction != null)
            {
                FoundChangeAction(found);
            }
            
            return dataList;
        }
        /// <summary>
        /// Passes the focused row to the music select scene and does nothing when currentNoGroup
        /// has no data. Stage difficulty is lowered by one, e.g. 3 becomes 2.
        /// </summary>
        public void SetMusicSelectSceneParameter()
        {
            if (IsExistDataByIndex(currentNoGroup))
            {
                ScrollMusicData musicData = GetDataByIndex(currentNoGroup);
                if (musicData != null)
                {
                    //選曲画面のDisplayがセットされている場合、キックスタートを無効化
                    MusicSelectScene.DisableKickStart();

                    MusicSelectScene.SetSelectedMusic(
                        musicData.masterMusic.Music_id, musicData.masterStage.Difficulty - 1,
                        (PlayType)musicData.masterMusic.Type, true);
                }
            }
        }

        protected override void SetTheContents(ScrollRowMusic cell, int index, ScrollMusicData data)
        {
            // Resets the touch position and activates the cell before filling it with this row's
            // data.
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.CachedGameObject_.SetActive(true);
            cell.SetUp(data, index);
        }
        /// <summary>
        /// Only a valid index that differs from the last one re-arms the preview timer, and the
        /// slide sound plays only after the startup wait. Highlighting is refreshed for every call.
        /// </summary>
        protected override void OnChangeCurrentNo(int currentNo)
        {
            if (IsExistDataByIndex(currentNo) && this.lastChangeCurrentNo != currentNo)
            {
                bool isInit = currentNo == -1;
                this.lastChangeCurrentNo = currentNo;

                ChangeBGMTaskStart();

                if (!isInit && isStartedWaitCompolete)
                {
                    MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide); 
                }
            }

            ChangeCurrentCell(currentNo);

        }

        /// <summary>
        /// Setting the counter to zero re-arms the countdown, so repeated focus changes keep
        /// pushing the preview later.
        /// </summary>
        void ChangeBGMTaskStart()
        {
            bgmChangeWaitTimeTmp = 0f;
            
        }

        /// <summary>
        /// Previews the last focused row and clamps an out-of-range index, e.g. -1 becomes 0 and 12
        /// becomes 9 when there are 10 rows. An empty list plays nothing.
        /// </summary>
        void ChangeBGM()
        {
            int changeNo = lastChangeCurrentNo;
            bool isExist = IsExistDataByIndex(changeNo);
            if (!isExist)
            {
                if (dataSortList.Count == 0)
                {
                    return;
                }
                if (changeNo < 0)
                {
                    changeNo = 0;
                }
                else if (changeNo > dataSortList.Count - 1)
                {
                    changeNo = dataSortList.Count - 1;
                }
                isExist = IsExistDataByIndex(changeNo);
            }

            if (isExist)
            {
                ScrollMusicData musicData = GetDataByIndex(changeNo);
                if (musicData != null)
                {
                    MusicSet music = MusicSet.CreateMusicSet(musicData.masterMusic.Music_id, (PlayType)musicData.masterMusic.Type);
                    if (music != null)
                    {
                        // Plays the music's resource as a preview at volume 1.
                        MainSoundManager.Instance_.PlayDuringDLBGMByID(music.music_resource_id, 1f, "PreviewMusic_15s");
                    }
                }
            }
        }

        /// <summary>
        /// Tap handler set in OnStart; taps have no effect here.
        /// </summary>
        public void OnNormalTap(ScrollRowMusic cell)
        {

        }

        /// <summary>
        /// Every cell in every group gets the focus color only when its Index_ equals currentIndex;
        /// all others are cleared.
        /// </summary>
        protected void ChangeCurrentCell(int currentIndex)
        {
            foreach ( List<ScrollRowMusic> cellList in CellGroupList_)
            {
                foreach (ScrollRowMusic cell in cellList)
                {
                    if (currentIndex == cell.Index_) {
                        cell.SetFocusColor(true);
                    } else {
                        cell.SetFocusColor(false);
                    }
                }
            }
        }

        /// <summary>
        /// スクロールビューで表示する譜面データのクラス。
        /// </summary>
        [Serializable]
        public class ScrollMusicData
        {
            /// <summary>
            /// One list row: the clear lot that SortData matches by Id, together with the stage,
            /// music and profile from the same PlayerStageInfo.
            /// </summary>
            [SerializeField]
            public MasterStageClearLots masterStageClearLots;

            [SerializeField]
            public MasterMusic masterMusic;

            [SerializeField]
            public MasterMusicProfile masterMusicProfile;

            [SerializeField]
            public MasterStage masterStage;
        }
    }
}
