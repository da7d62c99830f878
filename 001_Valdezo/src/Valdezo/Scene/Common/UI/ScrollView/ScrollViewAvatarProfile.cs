/*
 * Fills a scroll view with three placeholder rows numbered 0 to 2 when it starts, and reactivates
 * each cell with a cleared touch position as it is drawn; normal and long taps go to handlers with
 * empty bodies.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo.Scene.Common.UI.ScrollView
{
	public class ScrollViewAvatarProfile : ScrollViewWrapper<ScrollRowBase, DataDummy>
	{
		void Start()
		{
			Initialize ();
		}

		public void Initialize()
		{
			NormalTapAction_ = OnNormalTap;
			LongTapAction_ = OnLongTap;

			// API経由でアイテム情報をセット出来たことにして、ダミーで3要素分登録します。
			List<DataDummy> dummyList = new List<DataDummy>();
			for(int i=0; i<3; ++i)
			{
				dummyList.Add(new DataDummy(i));
			}
			PanelActivate(dummyList, 0, false);
		}

		/// <summary>
		/// The row data is not read; only the cell's touch position and active state are reset.
		/// </summary>
		protected override void SetTheContents(ScrollRowBase cell, int index, DataDummy data)
		{
			// 描画されるたびに毎回インタフェースからのタッチ位置情報が更新されるため、0へと更新。
			cell.TouchPosOnCell_ = Vector3.zero;
			// 画面外に移動した際に、表示されなくなるため、アクティブを替える。
			cell.CachedGameObject_.SetActive(true);
		}

		/// <summary>
		/// Data is shown in the order given.
		/// </summary>
		protected override	List<DataDummy> SortData(List<DataDummy> dataOriginalList)
		{
			return dataOriginalList;
		}

		#region Interface
		public void OnNormalTap(Valdezo.ScrollView.AbstractValdezoCell cell)
		{
		}

		public	void OnLongTap(Valdezo.ScrollView.AbstractValdezoCell cell)
		{
		}
		#endregion		
	}
	
	public class DataDummy
	{
		public int number;

		public DataDummy(int no)
		{
			number = no;
		}
	}
}
