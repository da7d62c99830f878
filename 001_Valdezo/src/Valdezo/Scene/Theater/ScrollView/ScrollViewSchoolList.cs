/*
 * Shows rival schools in a scroll view, one row per school in the order given, starting at scroll
 * position 0. PanelActivate stores the click callback and sets the tap handler. It then wraps each
 * school in Data, points every cell at this view, and passes the data to the base PanelActivate. A
 * tap only reaches the callback for School_Enable rows, after the school is added to Rivalschool
 * browse history.
 */
using System.Collections.Generic;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Scene.Theater.ScrollView {
	public class ScrollViewSchoolList : ScrollViewWrapper<RivalSchoolRow, ScrollViewSchoolList.Data> {

		public class Data
		{
			public MasterRivalSchool masterRivalSchool;

			public Data(MasterRivalSchool masterRivalSchool)
			{
				this.masterRivalSchool = masterRivalSchool;
			}
		}

		public delegate void OnClickSchoolDelegate(MasterRivalSchool masterRivalSchool);

		OnClickSchoolDelegate onClickSchool;

		[System.NonSerialized]
		public List<MasterRivalSchool> enableRivalSchoolList;

		protected override List<Data> SortData(List<Data> dataOriginalCopyList)
		{
			return dataOriginalCopyList;
		}

		protected override void SetTheContents(RivalSchoolRow cell, int index, Data data)
		{
			cell.SetUp(data.masterRivalSchool);
		}

		public void PanelActivate(List<MasterRivalSchool> masterRivalSchoolList, OnClickSchoolDelegate onClickSchoolDelegate)
		{
			onClickSchool = onClickSchoolDelegate;

			// NormalTapActionを先に設定する
			NormalTapAction_ = OnNormalTap;

			List<Data> dataList = new List<Data>();

			foreach (MasterRivalSchool masterRivalSchool in masterRivalSchoolList) {
				dataList.Add( new Data(masterRivalSchool) );
			}

			enableRivalSchoolList = TheaterMisc.GetTheaterSchoolListEnableData();
			
			// テータ生成後にスクロールビューを渡す
			foreach (var cellList in CellGroupList_) {
				// Only cells already in CellGroupList_ at this point get the back-reference.
				foreach (var cell in cellList) {
					cell.scrollView = this;
				}
			}

			// スクロール位置指定
			int moveCellPos = 0;

			PanelActivate(dataList, moveCellPos);
		}

		private void OnNormalTap(RivalSchoolRow cell)
		{
			// Both a registered callback and an enabled row are required; if GetDataByCell finds
			// no data, the tap is ignored.
			if( onClickSchool != null && cell.containerType == RivalSchoolRow.ContainerType.School_Enable )
			{
				Data data = GetDataByCell(cell);
				if (data != null)
				{
					// あとで戻ってこれるように履歴登録しておく
					BrowseUtility.AddHistory( data.masterRivalSchool.School_id, Browse.Rivalschool );
					onClickSchool( data.masterRivalSchool );
				}
			}
		}
	}
}
