/*
 * Fills an animated scroll list at Start: after base.Start it builds twenty empty Data entries,
 * passes them to PanelActivate from index 0, and then hooks the normal and long tap handlers.
 */
using System.Collections.Generic;

namespace Valdezo.Scene.Common.UI.ScrollView
{
	public class RolletAnimationScrollView : AnimationScrollView<RolletAnimationScrollRow, RolletAnimationScrollView.Data>
	{
		public class Data
		{
		}

		protected override List<Data> SortData(List<Data> dataOriginalCopyList)
		{
			return dataOriginalCopyList;
		}

		/// <summary>
		/// RestParam runs on every fill, so a recycled row starts with a zeroed position history
		/// instead of the samples from its previous index.
		/// </summary>
		protected override void SetTheContents(RolletAnimationScrollRow cell, int index, Data data)
		{
			cell.SetIndexText(index);
			cell.RestParam();
		}

		protected override void Start()
		{
			base.Start();
			SetUp();
			NormalTapAction_ = OnNoarmalTapAction;
			LongTapAction_ = OnLongTapAction;
		}

		private void SetUp()
		{
			List<Data> list = new List<Data>();
			for (int i = 0; i < 20; i++)
			{
				list.Add(new Data());
			}
			PanelActivate(list, 0);
		}

		private void OnNoarmalTapAction(RolletAnimationScrollRow cell)
		{
		}

		private void OnLongTapAction(RolletAnimationScrollRow cell)
		{
		}
	}
}
