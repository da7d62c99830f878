/*
 * Drives the costume sell-selection screen. Tapping a costume cell toggles it in the shared sell
 * list held in CostumeScene.targetCostumeData.SellData_, up to ten entries. Each change recomputes
 * the sale total from each entry's master sell price and refreshes the labels and the sell button.
 * Because the list lives outside this component, cell highlighting and numbering are rebuilt from
 * it whenever the panel or tab changes. Activation resets the list, then adds any pending forced
 * costume and clears that field. Selling opens a rare-warning or plain confirm dialog, and its
 * close callback shows the completion dialog, flushes the sold costumes and resets the screen.
 */
using Valdezo.Data;
using Valdezo.Dialog.Costume;
using Valdezo.Dialog.Shop;
using Valdezo.Scene.CommonUI;
using Valdezo.ScrollView;
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using Valdezo.Debug;

namespace Valdezo.Scene.Costume
{
	public class CostumeSellSelectDisplay : CostumeListDisplayBase
	{
		[SerializeField] private UILabel		receiveMoneyLabel_ = null;
		[SerializeField] private UILabel		haveMoneyLabel_ = null;
		[SerializeField] private UILabel		availableSelectNumLabel_ = null;
		[SerializeField] private UILabel		lastLabel_ = null;
		[SerializeField] private UIButton		sellButton_ = null;
		/// <summary>
		/// Non-null only while the long-tap detail dialog is open; normal taps are ignored in that
		/// state until OnDialogCloseEnd clears it.
		/// </summary>
		private CostumeDetailDialog				dialog_ = null;
		private CostumeUtility					util = new CostumeUtility();
		/// <summary>
		/// Gal count captured when Sell is pressed, so the completion dialog can show the balance
		/// before the sale next to the current one.
		/// </summary>
		private int								beforeMoney_ = 0;

		/////////////////////////////////////////////////////////////////////////////////
		//
		//	デバッグ
		//
		/////////////////////////////////////////////////////////////////////////////////

		protected override bool Valid()
		{
			// Stops at the first unassigned reference, so only one missing field is logged per
			// check; the base check runs only when all five are set.
			if( receiveMoneyLabel_ == null )
			{
				Debug.Log.WithStack( "receiveMoneyLabel_ have not been set" );
				return false;
			}

			if( haveMoneyLabel_ == null )
			{
				Debug.Log.WithStack( "haveMoneyLabel_ have not been set" );
				return false;
			}

			if( availableSelectNumLabel_ == null )
			{
				Debug.Log.WithStack( "availableSelectNumLabel_ have not been set" );
				return false;
			}

			if( sellButton_ == null )
			{
				Debug.Log.WithStack( "sellButton_ have not been set" );
				return false;
			}

			if( lastLabel_ == null )
			{
				Debug.Log.WithStack( "lastLabel_ have not been set" );
				return false;
			}

			return base.Valid();
		}

		private void OnValidate()
		{
			// Checks references only in the editor outside play mode and only while this component
			// is active, so inspector edits surface missing labels early.
			if( !Application.isPlaying &&
				NGUITools.GetActive( this ) )
			{
				Valid();
			}
		}

		/////////////////////////////////////////////////////////////////////////////////
		//
		//	UnityMessage
		//
		/////////////////////////////////////////////////////////////////////////////////

		protected override void Start()
		{
			base.Start();
		}

		/////////////////////////////////////////////////////////////////////////////////
		//
		//	CostumeListDisplayBase
		//
		/////////////////////////////////////////////////////////////////////////////////

		protected override GameManager.Displays Displays_ { get{ return GameManager.Displays.CostumeSellSelect; } }

		/// <summary>
		/// Labels are first set to their empty-state values, then ResetDisplayStatus clears the
		/// shared sell list, and only then is a pending forced costume added, so it becomes the
		/// sole selected entry.
		/// </summary>
		protected override void OnActivateStartForDerived()
		{
			haveMoneyLabel_.text = StringUtility.AddCommaToString( DataManager.PlayerData.PlayerInfo.GalCount.ToString() );
			receiveMoneyLabel_.text = "0";
			availableSelectNumLabel_.text = 10.ToString();
			sellButton_.isEnabled = false;
			lastLabel_.text = 10.ToString();

			ResetDisplayStatus();

			if( CostumeScene.targetCostumeData.SellData_.ForceSelectSellCostume_ != null )
			{
				// The forced entry is added without the sellable check or ten-item cap used for
				// taps; nulling the field afterwards keeps a later activation from adding it
				// again.
				CostumeScene.targetCostumeData.SellData_.SellCostumeList_.Add( CostumeScene.targetCostumeData.SellData_.ForceSelectSellCostume_ );
				UpdateReceiveGalLabels( GetReceiveGal() );
				UpdateSelectNumber();
				UpdateSelectCountLabel();
				CostumeScene.targetCostumeData.SellData_.ForceSelectSellCostume_ = null;
			}
		}

		protected override void SetListParameter()
		{
			sortDisplay_			= SortDisplay.CostumeSellSelect;
			listOffset_				= 180.0f;
			isExclusiveUse_			= true;
			panelClipRegion_		= new Vector4( 980.0f, 310.0f, 1860.0f, 620.0f );
		}

		/// <summary>
		/// Nothing is persisted locally for this screen, so both overrides are empty.
		/// </summary>
		protected override void LoadLocalParameter()
		{}

		protected override void SaveLocalParameter()
		{}

		/// <summary>
		/// A tap toggles selection, but only for an active cell, with no detail dialog open and a
		/// costume that IsSellable accepts.
		/// </summary>
		protected override void CostumeCellNormalTapAction( AllCostumeIconCell cell )
		{
			if( !cell.CachedGameObject_.activeSelf )
			{
				return;
			}

			if( dialog_ != null )
			{
				return;
			}

			if( !util.IsSellable( cell.PlayerCostumeInfo_ ) )
			{
				return;
			}

			MainSoundManager.Instance_.PlaySE( SeConst.Selection );

			// Entries are matched by PlayerCostumeId rather than by object, so a cell holding a
			// different info instance for the same costume still finds its entry.
			List<PlayerCostumeInfo> materialCostumeList = CostumeScene.targetCostumeData.SellData_.SellCostumeList_;

			for( int i = 0, length = materialCostumeList.Count; i < length; i++ )
			{
				if( cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId == materialCostumeList[i].CostumeInfo.PlayerCostumeId )
				{
					// Returning right after RemoveAt keeps the loop off the shifted list;
					// renumbering then closes the gap, e.g. removing index 1 of three moves the
					// former third entry to number 1.
					materialCostumeList.RemoveAt( i );
					cell.SetSelectSpriteActive( false );
					UpdateSelectNumber();
					UpdateSelectCountLabel();

					int receiveGal = GetReceiveGal();
					UpdateReceiveGalLabels( receiveGal );

					return;
				}
			}

			// A new pick is appended only while fewer than ten are chosen; tapping an unselected
			// cell at ten does nothing beyond the sound already played.
			if( materialCostumeList.Count < 10 )
			{
				materialCostumeList.Add( cell.PlayerCostumeInfo_ );
				cell.SetSelectSpriteActive( true );
				UpdateSelectNumber();
				UpdateSelectCountLabel();

				int receiveGal = GetReceiveGal();
				UpdateReceiveGalLabels( receiveGal );
			}
		}

		protected override void CostumeCellLongTapAction( AllCostumeIconCell cell )
		{
			if( !cell.CachedGameObject_.activeSelf )
			{
				return;
			}

			// The dialog is stored so taps are blocked until its close callback runs.
			dialog_ = OpenDialog<CostumeDetailDialog>( CostumeDetailDialog.PREFAB_PATH, OnDialogCloseEnd );
			dialog_.SetUp( cell.PlayerCostumeInfo_, true );
			// Tells the drag panel the press has ended, since the long tap began as a press on it.
			dragPanel_.OnPress( false );
		}

		/// <summary>
		/// Unsellable cells are marked unselectable; a selected cell shows its index in the sell
		/// list as its number, and any other cell has its select sprite cleared.
		/// </summary>
		protected override void CostumeCellUpdatedAction( AllCostumeIconCell cell )
		{
			if( !util.IsSellable( cell.PlayerCostumeInfo_ ) )
			{
				cell.SetUnSelectable();
				return;
			}

			List<PlayerCostumeInfo> materialCostumeList = CostumeScene.targetCostumeData.SellData_.SellCostumeList_;

			for( int i = 0, length = materialCostumeList.Count; i < length; i++ )
			{
				if( materialCostumeList[i].CostumeInfo.PlayerCostumeId == cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId )
				{
					cell.SetSelectNumber( i );
					cell.SetSelectSpriteActive( true );

					return;
				}
			}

			cell.SetSelectSpriteActive( false );
		}

		/// <summary>
		/// Drops every entry whose ProtectFlg equals 1 and reports whether any went; i-- re-checks
		/// the slot the next element shifted into, e.g. [A(1), B(1), C(0)] removes A, then B at
		/// index 0, and keeps C.
		/// </summary>
		private bool CheckStillSelectable()
		{
			bool isContain = false;

			List<PlayerCostumeInfo> materialCostumeList = CostumeScene.targetCostumeData.SellData_.SellCostumeList_;

			for( int i = 0; i < materialCostumeList.Count; i++ )
			{
				if( materialCostumeList[i].CostumeInfo.ProtectFlg == 1 )
				{
					materialCostumeList.RemoveAt( i );
					i--;
					isContain = true;
				}
			}

			return isContain;
		}

		/// <summary>
		/// If nothing was pruned, only numbers are redrawn; otherwise every cell's sprite is
		/// cleared, including unsellable ones, before sprites, counts and total are rebuilt from
		/// the shorter list.
		/// </summary>
		protected override void CostumePanelUpdatedAction()
		{
			if( !CheckStillSelectable() )
			{
				UpdateSelectNumber();
				return;
			}

			ResetMaterialSelectSprite( true );
			UpdateSelectNumber();
			UpdateSelectCountLabel();

			int receiveGal = GetReceiveGal();
			UpdateReceiveGalLabels( receiveGal );
		}

		protected override void CostumeListTabChangedAction( CostumePosition position )
		{
			base.CostumeListTabChangedAction( position );
			UpdateSelectNumber();
		}

		private void UpdateReceiveGalLabels( int acquisitionGal )
		{
			// The total is stored in the shared sell data because the confirm dialogs read it from
			// there.
			CostumeScene.targetCostumeData.SellData_.AcquisitionGal_ = acquisitionGal;
			receiveMoneyLabel_.text = StringUtility.AddCommaToString( acquisitionGal.ToString() );
		}

		private void UpdateOwnGalLabel()
		{
			haveMoneyLabel_.text = StringUtility.AddCommaToString( DataManager.PlayerData.PlayerInfo.GalCount.ToString() );
		}

		/// <summary>
		/// Only switches sprites on and sets numbers; it never clears them, so callers clear
		/// deselected cells themselves. Entries with no matching cell among the panel's cells are
		/// skipped.
		/// </summary>
		private void UpdateSelectNumber()
		{
			List<PlayerCostumeInfo> iconList = CostumeScene.targetCostumeData.SellData_.SellCostumeList_;
			AllCostumeIconCell cell = null;
			for( int i = 0; i < iconList.Count; i++ )
			{
				// Flattens all cell groups, skips empty cells and takes the first cell whose
				// costume id equals entry i.
				cell = dragPanel_.CellGroupList_.SelectMany( (list) => list, ( List<AllCostumeIconCell> list, AllCostumeIconCell item ) => new { list, cell = item } )
					.Where( a => a.cell.PlayerCostumeInfo_ != null )
					.Where( a => a.cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId == iconList[i].CostumeInfo.PlayerCostumeId)
					.Select( a => a.cell)
					.FirstOrDefault();

				if( cell != null )
				{
					cell.SetSelectSpriteActive( true );
					cell.SetSelectNumber( i );
				}
			}
		}

		private void ResetMaterialSelectSprite( bool isAll = false )
		{
			foreach( List<AllCostumeIconCell> list in dragPanel_.CellGroupList_ )
			{
				foreach( AllCostumeIconCell cell in list )
				{
					if( cell.PlayerCostumeInfo_ == null )
					{
						continue;
					}

					// With isAll false, unsellable cells keep their current sprite state; with
					// true every cell holding a costume is cleared.
					if( !isAll &&
						!util.IsSellable( cell.PlayerCostumeInfo_ ) )
					{
						continue;
					}

					cell.SetSelectSpriteActive( false );
				}
			}
		}

		private void UpdateSelectCountLabel()
		{
			// Remaining picks are ten minus the list size, e.g. three selected shows 7 and enables
			// Sell, none selected shows 10 and disables it.
			int availableNum = 10 - CostumeScene.targetCostumeData.SellData_.SellCostumeList_.Count;
			availableSelectNumLabel_.text = availableNum.ToString();

			if( availableNum == 10)
			{
				sellButton_.isEnabled = false;
			}
			else if( availableNum <= 9 &&
				!sellButton_.isEnabled )
			{
				sellButton_.isEnabled = true;
			}

			lastLabel_.text = string.Format( Localization.Get( "Costume_Material_Remain" ), availableNum );
		}

		private int GetReceiveGal()
		{
			int receiveGal = 0;

			// Sums the master Sell_price of every entry; an empty list yields 0.
			foreach( PlayerCostumeInfo info in CostumeScene.targetCostumeData.SellData_.SellCostumeList_ )
			{
				receiveGal += info.MasterCostume.Sell_price;
			}

			return receiveGal;
		}

		private void ResetDisplayStatus()
		{
			// The shared data is cleared first so the label updates below read an empty list:
			// remaining shows 10 and Sell is disabled.
			CostumeScene.targetCostumeData.SellData_.ResetSellData();
			UpdateReceiveGalLabels( 0 );
			UpdateOwnGalLabel();
			ResetMaterialSelectSprite( false );
			UpdateSelectCountLabel();
		}

		private void SetForceSelected()
		{
			PlayerCostumeInfo unSetCostume = CostumeScene.targetCostumeData.SellData_.ForceSelectSellCostume_;

			if( unSetCostume == null )
			{
				return;
			}

			PlayerCostumeInfo realInfo = dragPanel_.GetCostumeInfoFromCostumeId( unSetCostume.CostumeInfo.PlayerCostumeId );

			if( realInfo == null )
			{
				return;
			}

			if( !util.IsSellable( realInfo ) )
			{
				return;
			}

			List<PlayerCostumeInfo> materialCostumeList = CostumeScene.targetCostumeData.SellData_.SellCostumeList_;

			if( materialCostumeList.Count < 10 )
			{
				materialCostumeList.Add( realInfo );
				UpdateSelectNumber();
				UpdateSelectCountLabel();

				int receiveGal = GetReceiveGal();
				UpdateReceiveGalLabels( receiveGal );
			}
		}

		/////////////////////////////////////////////////////////////////////////////////
		//
		//	UIEvent
		//
		/////////////////////////////////////////////////////////////////////////////////

		public void OnResetButton()
		{
			MainSoundManager.Instance_.PlaySE( SeConst.Cancel );
			ResetDisplayStatus();
		}

		public void OnSellButton()
		{
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
			// Taken before any dialog opens, so it holds the balance prior to the sale.
			beforeMoney_ = DataManager.PlayerData.PlayerInfo.GalCount;

			//★ レア素材が含まれる場合は警告ダイアログを表示

			if( CostumeScene.targetCostumeData.SellData_.CheckContainRareCostume() )
			{
				OpenSellIncludeRareDialog();
			}
			else
			{
				OpenSellConfirmDialog();
			}
		}

		private void OpenSellConfirmDialog()
		{
			// The dialog receives the current list and the cached total; OnCloseConfirmDialog runs
			// when it closes.
			var d = OpenDialog<CostumeSellConfirmDialog>( CostumeSellConfirmDialog.PREFAB_PATH, OnCloseConfirmDialog );
			d.SetUp( CostumeScene.targetCostumeData.SellData_.SellCostumeList_, CostumeScene.targetCostumeData.SellData_.AcquisitionGal_ );
		}

		private void OnCloseConfirmDialog()
		{
			// The completion dialog gets the sale total, the balance saved at Sell press and the
			// current GalCount before the list is flushed and reset.
			var d = OpenDialog<CostumeSellCompleteDialog>( CostumeSellCompleteDialog.PREFAB_PATH );
			d.SetUp( CostumeScene.targetCostumeData.SellData_.AcquisitionGal_, beforeMoney_, DataManager.PlayerData.PlayerInfo.GalCount );
			RefreshSellCompleteAfter();
		}

		private void OpenSellIncludeRareDialog()
		{
			var d = OpenDialog<CostumeSellIncludeRareDialog>( CostumeSellIncludeRareDialog.PREFAB_PATH, OnCloseIncludeRareDialog );
			d.SetUp( CostumeScene.targetCostumeData.SellData_.SellCostumeList_, CostumeScene.targetCostumeData.SellData_.AcquisitionGal_ );
		}

		private void OnCloseIncludeRareDialog()
		{
			var d = OpenDialog<CostumeSellCompleteDialog>( CostumeSellCompleteDialog.PREFAB_PATH );
			d.SetUp( CostumeScene.targetCostumeData.SellData_.AcquisitionGal_, beforeMoney_, DataManager.PlayerData.PlayerInfo.GalCount );
			RefreshSellCompleteAfter();
		}

		private void RefreshSellCompleteAfter()
		{
			// The sold list is passed to FlushCostumeList before ResetDisplayStatus empties it;
			// the reverse order would flush an empty list.
			FlushCostumeList( CostumeScene.targetCostumeData.SellData_.SellCostumeList_ );
			ResetDisplayStatus();

			dragPanel_.UpdatePanel();
		}

		private void OnDialogCloseEnd()
		{
			// Clearing the reference re-enables normal taps; the panel is then redrawn.
			dialog_ = null;
			dragPanel_.UpdatePanel();
		}
	}
}
