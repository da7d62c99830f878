/*
 * Example subclass that fills a 10 × 10 grid with numbered entries and writes each entry's point
 * and number into a label on its container.
 */
using Valdezo.Common;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Common.UI.SlidePanel
{
    public class SlidePanelDataLayoutSample : SlidePanelDataLayout<SlidePanelContainer, SlidePanelDataLayoutSample.DataSample>
    {
        protected override void Start()
        {
            base.Start();

            SetUp();
        }

        [ContextMenu("SetUp")]
        public void SetUp()
        {
            var list = new List<DataSample>();
            for (var i = 0; i < 100; i++)
            {
                // Entry i goes to x = i / 10 and y = i % 10, so entry 37 sits at (3, 7).
                list.Add(new DataSample(i / 10, i % 10, i));
            }

            SetData(list, new Valdezo.Common.Point(0,0));
        }

        [ContextMenu("UpdateData")]
        public void UpdateData()
        {
            // The lookup wraps, so a raw point outside 0..9 edits the entry shown there; the full
            // ReRender then redraws every container.
            var dataSample = getDataByPointFitData(currentPoint);
            dataSample.index = 999999;

            ReRender();
        }

        protected override void SetUpRow(SlidePanelContainer row, DataSample data)
        {
            // Expects each container to have a child named Sprite, which has a child named Label
            // holding a UILabel.
            UILabel txt = row.CachedTransform.FindChild("Sprite").gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
            txt.text = "x:" + data.point.x + ",y:" + data.point.y + ",i:" + data.index;
        }

        public class DataSample : SlidePanelData
        {
            public int index;

            public DataSample(int x, int y, int index) : base()
            {
                this.index = index;

                point.x = x;
                point.y = y;
            }
        }
    }
}
