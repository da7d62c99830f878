/*
 * Minimal concrete view: an identity sort, cells that only show their sorted index, and empty tap
 * handlers. In Start it fills the view with 20 empty Data items through PanelActivate, after the
 * base Awake has created the cells.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Scene.Common.UI.ScrollView
{
    /// <summary>
    /// Animation scroll view sample.
    /// </summary>
    public class AnimationScrollViewSample : AnimationScrollView<AnimationScrollRowSample, AnimationScrollViewSample.Data>
    {
        #region 生成される内容物


        public class Data
        {
            public Data()
            {
            }
        }

        #endregion 生成される内容物

        protected override List<Data> SortData(List<Data> dataOriginalCopyList)
        {
            // Returns the copy unchanged, so display order equals input order.
            return dataOriginalCopyList;
        }

        protected override void SetTheContents(AnimationScrollRowSample cell, int index, Data data)
        {
            cell.SetIndexText(index);
            cell.RestParam();
        }


        protected override void Start()
        {
            base.Start();

            SetUp();

            // Tap handlers are assigned after PanelActivate and do nothing.
            NormalTapAction_ = OnNoarmalTapAction;
            LongTapAction_ = OnLongTapAction;
        }

        private void SetUp()
        {
            var dataList = new List<Data>();

            const int MAX = 20;
            for (int i = 0; i < MAX; i++)
            {
                dataList.Add(new Data());
            }

            //ダミーデータをセット
            PanelActivate(dataList);
        }

        private void OnNoarmalTapAction(AnimationScrollRowSample cell)
        {
        }

        private void OnLongTapAction(AnimationScrollRowSample cell)
        {
        }
    }
}
