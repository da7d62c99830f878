/*
 * Shows the detail page for one costume picked from a sorted list. CostumeDetailData holds that
 * list and the selected index, and CostumeDetailSlidePanel pages through it. On activation the
 * display registers OnMoveSlidePanel as the panel's row action, so every slide first rewrites
 * TargetCellIdx_ and then refreshes the name, the protection switch and the power-up, exceed-limit
 * and sell buttons for the new target. The action buttons store the target in
 * CostumeScene.targetCostumeData before sliding to their screen, and the protection toggle
 * round-trips through ApiManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.Common.UI.ProgressBar;
using Valdezo.Scene.Common.UI.SlidePanel; 
using Valdezo.Scene.Home.Girls;
using Valdezo.Utility;

namespace Valdezo.Scene.Costume
{
	#region Costume Detail Data
	public class CostumeDetailData
	{
		public int TargetCellIdx_{ get; set; }
		public List< PlayerCostumeInfo > SortedList_{ get; private set; }

		public void SetData( List< PlayerCostumeInfo > list, int targetIdx )
		{
			SortedList_ = list;
			TargetCellIdx_ = targetIdx;
		}
		/// <summary>
		/// Returns null only when no list has been set; an index outside the list throws from the
		/// List indexer.
		/// </summary>
		public PlayerCostumeInfo GetTargetCostumeData()
		{
			if( SortedList_ != null )
			{
				return SortedList_[ TargetCellIdx_ ];
			}
			else
			{
				return null;
			}
		}
	}
	#endregion

	public class CostumeDetailDisplay : CostumeDisplayBase
	{
		#region singleton
		public static readonly string CACHE_KEY_COSTUME_DETAIL = "CostumeDetailDisplay";
		#endregion
		
		#region member

		override protected GameManager.Displays Displays_
		{
			get { return GameManager.Displays.CostumeDetailList; }
		}

		[SerializeField] 
		private List< CostumeDetailSlideBoard > costumeDetailSlideBoard_;
		
		[SerializeField] 
		private CostumeDetailSlidePanel costumeSlidePanel_;
		
		[SerializeField] 
		private GirlsCharacterName costumeName_;
		
		[SerializeField] 
		private ProtectionSwitch protectionSwitch_;
		
		[SerializeField] 
		private UIButton powerUpButton_;
		
		[SerializeField] 
		private UIButton exceedLimitButton_;

		[SerializeField] 
		private UIButton sellButton_;
		
		#endregion
		#region implement

		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}
		
		public override IEnumerator OnDeactivateComplete()
		{
			yield break;
		}


		/// <summary>
		/// The row action is registered before the panel can move. OnMoveSlidePanel then runs once
		/// directly so the controls match the stored index before CheckAndUpdate rebuilds the
		/// pages.
		/// </summary>
		public override IEnumerator OnActivateStart()
		{
			costumeSlidePanel_.SetRowAction( OnMoveSlidePanel );
			
			costumeName_.clearInitFlag();
			
			OnMoveSlidePanel( true );

			costumeSlidePanel_.CheckAndUpdate();

			yield break;
		}
		
		public override IEnumerator OnActivateComplete()
		{
			yield break;
		}

		/// <summary>
		/// The hardware back key behaves exactly like the on-screen back button.
		/// </summary>
		public override void TouchBackButtonOnHard( GameManager.Displays Display )
		{
			OnBackButton();
		}

		#endregion

		/// <summary>
		/// Does nothing when DetailData_ has no list. Each button's enabled state is recomputed by
		/// CostumeUtility for the current target.
		/// </summary>
		public void OnMoveSlidePanel( bool isLeft )
		{
			PlayerCostumeInfo costumeInfo = CostumeScene.targetCostumeData.DetailData_.GetTargetCostumeData();
			if( costumeInfo != null )
			{
				costumeName_.SetCostumeName( costumeInfo , false, true );
				
				SetProtectSwitch( costumeInfo );
				
				var util = new CostumeUtility();
				powerUpButton_.isEnabled = util.IsPowerUppable( costumeInfo );
				exceedLimitButton_.isEnabled = util.IsExceedLimit( costumeInfo );
				sellButton_.isEnabled = util.IsSellable( costumeInfo );
			}
		}
		
		
		public void OnBackButton()
		{
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
			
			costumeName_.OnBackButtonToCostumeList();
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.CostumeCostumeList, null );
		}
		
		/// <summary>
		/// As in the exceed-limit and power-up handlers below, the name is hidden and the target
		/// handed to targetCostumeData before the transition starts.
		/// </summary>
		public void OnSellButton()
		{
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
			
			// update material costume
			costumeName_.HideName();
			CostumeScene.targetCostumeData.SetSellMaterialFromDetail();
			GameManager.Instance_.SlideTransitionDisplay( GameManager.Displays.CostumeSellSelect, null );
		}
		
		public void OnExceedLimitButton()
		{
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
 		
			costumeName_.HideName();
			CostumeScene.targetCostumeData.SetExceedLimitBaseFromDetail();
			GameManager.Instance_.SlideTransitionDisplay( GameManager.Displays.CostumeExceedLimitInfo, null );
		}
		
		public void OnPowerUpButton()
		{
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
 		
			costumeName_.HideName();
			CostumeScene.targetCostumeData.SetPowerUpBaseFromDetail();
			GameManager.Instance_.SlideTransitionDisplay( GameManager.Displays.CostumePowerUpInfo, null );
		}
		
		public void OnProtectButton()
		{
			ApiCallProtect();
		}

		#region private

		private void SetProtectSwitch( PlayerCostumeInfo costumeInfo )
		{
			protectionSwitch_.SetUp( (costumeInfo.CostumeInfo.ProtectFlg), OnProtectButton, false );
		}

		/// <summary>
		/// Sends the inverse of the current flag: 0 becomes 1 and any other value becomes 0. For
		/// example, a costume with ProtectFlg 1 is sent 0.
		/// </summary>
		public void ApiCallProtect()
		{
			RequestCostumeProtect request = new RequestCostumeProtect();
			request.PlayerCostumeId = CostumeScene.targetCostumeData.DetailData_.GetTargetCostumeData().CostumeInfo.PlayerCostumeId;
			request.ProtectFlg = CostumeScene.targetCostumeData.DetailData_.GetTargetCostumeData().CostumeInfo.ProtectFlg;
			request.ProtectFlg = request.ProtectFlg == 0 ? 1 : 0;
			Singleton< ApiManager >.Instance.CostumeProtect( request, ApiCostumeProtectSucceeded );
		}

		/// <summary>
		/// After the request succeeds, the switch is flipped locally and the sell button's enabled
		/// state is set from a fresh IsSellable check on the target costume.
		/// </summary>
		private void ApiCostumeProtectSucceeded()
		{
			// update panel switch
			protectionSwitch_.Switch();

			var util = new CostumeUtility();
			
			if( !util.IsSellable( CostumeScene.targetCostumeData.DetailData_.GetTargetCostumeData() ) ){
				sellButton_.isEnabled = false;
			}else{
				sellButton_.isEnabled = true;
			}
			
		}
		#endregion
	}
}
