/*
 * Base for popups that lay one list of evolve-item entries onto a fixed array of cells under a
 * title. Subclasses supply the title text, an ordering and the setup for each cell, and they call
 * SetUpAllCellData once their data is ready. That method sorts a copy and hands entry i to the
 * cell that FindByOrder returns for i. OnAwake creates the shared GirlsUtility and wires the close
 * button, and OnStart sets the title.
 */
using Valdezo.Dialog;
using Valdezo.Scene.Home.Girls.Advance;
using Valdezo.Utility;
using UnityEngine;
using UniLinq;
using System.Collections.Generic;

using Log = Valdezo.Debug.Log;

namespace Valdezo.Scene.Home.Girls.Popup
{
	public abstract class BaseCardEvolveItemPopup<InData> : BaseDialog where InData : class
	{
		[SerializeField]
		private UIButton closeButton_;
		[SerializeField]
		private UILabel titleLabel_;
		[SerializeField]
		private CardEvolveItemCell[] cellArray_;		
		
		protected List<InData> inDataList_ = null;		
		protected GirlsUtility girlUtil_;

		protected abstract string GetTitleText();
		protected abstract List<InData> SortInData(List<InData> sortData);
		protected abstract void SetUpCells(CardEvolveItemCell cell, InData inData);

		protected override void OnAwake()
		{
			girlUtil_ = new GirlsUtility();
			SetUpPartsDelegate();
		}

		protected override void OnStart()
		{
			SetTitleLabel();
		}

		protected virtual void SetUpPartsDelegate()
		{
			EventDelegate.Set(closeButton_.onClick, OnCloseButton);
		}

		protected virtual void OnCloseButton()
		{
			CloseDialog();
		}

		/// <summary>
		/// A null list is logged with a stack trace and the cells are left untouched. An entry with
		/// no matching cell logs an error and is skipped, so data longer than the cell array is cut
		/// short.
		/// </summary>
		protected void SetUpAllCellData(List<InData> inDataList)
		{
			if (inDataList == null)
			{
				Log.WithStack("inDataList == null.", true);
				return;
			}

			inDataList_ = inDataList;
			// Sorting receives a copy, so the caller's list, such as master data, keeps its own
			// order.
			inDataList_ = SortInData(new List<InData>(inDataList_));


			for (int i = 0; i < inDataList_.Count; i++)
			{
				CardEvolveItemCell cell = cellArray_.FindByOrder(i);
				if (cell == null)
				{
					Valdezo.Debug.Log.Error("cellArray_ is null.");
					continue;
				}

				SetUpCells(cell, inDataList_[i]);
			}
		}

		
		private void SetTitleLabel()
		{
			string titleText = GetTitleText();
			if (string.IsNullOrEmpty(titleText))
			{
				Log.WithStack("TitleText is null or empty", true);
				return;
			}

			titleLabel_.text = GetTitleText();
		}

	}
}
