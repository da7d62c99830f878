/*
 * Lists the dress-up-after stages, one row per entry of DressUpAfterStageInfo's list. Rows keep
 * that list's order, because SortData returns its input unchanged. Each row shows the stage's
 * display name. Tapping a row that has data plays the OK sound and passes its Data to
 * onNormalTapAction_ when set. The abstract generic class only binds the wrapper base to
 * ScrollRawAvatarDressUpAfter rows.
 */
using Valdezo.Common;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.OutGame.DressUpAfter;
using System.Collections.Generic;
using System;
using Valdezo.ModelAssetBundleLoader.OutGame;
using Valdezo.Debug;

namespace Valdezo.Scene.Avatar.ScrollView
{
    public class ScrollViewAvatarDressUpAfter : ScrollViewAvatarDressUpAfterSimple<ScrollViewAvatarDressUpAfter.Data>
    {

        /// <summary>
        /// Wraps one stage info struct so it can serve as the scroll view's data type.
        /// </summary>
        [Serializable]
        public class Data
        {
            public DressUpAfterStageInfo.DressUpAfterStageInfoStruct stageInfo_;
            public Data(DressUpAfterStageInfo.DressUpAfterStageInfoStruct stageInfo)
            {
                stageInfo_ = stageInfo;
            }
        }

        public Action<Data> onNormalTapAction_ { get; set; }

        protected override void OnStart()
        {
            base.OnStart();

            // Set in OnStart, after the base setup, so row taps reach OnNormalTapAction.
            NormalTapAction_ = OnNormalTapAction;

        }

        /// <summary>
        /// 更新（開始）
        /// </summary>
        public void PanelActivate()
        {
            List<Data> dataList = new List<Data>();

            List<DressUpAfterStageInfo.DressUpAfterStageInfoStruct> datas = DressUpAfterStageInfo.Instance_.GetList();

            int currentIndex = 0;
            // One Data entry per stage, in the order GetList returns them.
            foreach (var data in datas)
            {
                dataList.Add(new Data(data));
                currentIndex++;
            }

            PanelActivate(dataList, 0, false);
        }

        protected override List<Data> SortData(List<Data> dataOriginalCopyList)
        {
            return dataOriginalCopyList;
        }


        protected override void SetTheContents(ScrollRawAvatarDressUpAfter cell, int index, Data data)
        {
            cell.label_.text = data.stageInfo_.stageDisplayName_;
        }

        private void OnNormalTapAction(ScrollRawAvatarDressUpAfter row)
        {
            Data data = GetDataByCell(row);
            // A row without data ignores the tap, including the sound.
            if (data == null) return;
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
            if (onNormalTapAction_ != null)
                onNormalTapAction_(data);
        }

    }

    public abstract class ScrollViewAvatarDressUpAfterSimple<DataType> : Valdezo.Scene.Common.UI.ScrollView.ScrollViewWrapper<ScrollRawAvatarDressUpAfter, DataType>
    {
        protected ScrollViewAvatarDressUpAfterSimple()
        {
        }
    }
}
