/*
 * Opens the home-scene girl popups from prefabs and keeps a reference to the most recently opened
 * one. Each public Open method goes through OpenDialog, which builds the prefab path from a Path
 * enum name, creates the dialog under this object and opens it. The first three popups are
 * initialized in a setting callback that runs before the dialog opens. The others are cast and
 * initialized after OpenDialog returns. ClosePopup closes whichever dialog openDialog_ points to
 * at that moment.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Valdezo.Dialog;
using Valdezo.Card;

namespace Valdezo.Scene.Home.Girls.Popup
{
	public class GirlsPopupManager : MonoBehaviour
	{
		#region fields
		private const string FirstPath = "Prefab/HomeScene/Popup/";
		private const string LastPath = "Popup";

		/// <summary>
		/// Path情報の列挙型
		/// </summary>
		private enum Path
		{
			GirlsTopFirst,
			GirlsLessonFirst,
			GirlsEvolveFirst,
			SupportGirlExplanation,
			SupportSetting,
			Insufficient,
			MaterialConfirmation,
			RaritySellConfirmation,
			SellConfirmation,
			SellEnd,
			EvolutionConfirmation,
			GirlsDetail,
			GirlsVoice,
			EvolveItemList,
			EvolveItemSelect
		};

		/// <summary>
		/// Only one reference is held. Every open replaces it, and the lambdas below cast it when
		/// they run.
		/// </summary>
		private BaseDialog openDialog_;
		#endregion

		#region popup GirlsTopFirst

		public void OpenGirlsTopFirstPopup(Action decidedAction, Action cancelAction)
		{
			// The animation lambda goes in as OpenDialog's complete argument and Initialize goes
			// in as settingAction. As a result, Initialize runs before BaseDialog.OpenDialog is
			// called.
			this.OpenDialog<GirlsTopFirstPopup>(Path.GirlsTopFirst, null,
				() => { ((GirlsTopFirstPopup)openDialog_).StartPopUpAnimation(); },
				() => { ((GirlsTopFirstPopup)openDialog_).Initialize(decidedAction, cancelAction); }
			);
		}
		#endregion

		#region popup GirlsLessonFirst

		public void OpenGirlsLessonFirstPopup(Action decidedAction)
		{
			this.OpenDialog<GirlsLessonFirstPopup>(
				Path.GirlsLessonFirst, 
				null, 
				() => { ((GirlsLessonFirstPopup)openDialog_).StartPopUpAnimation(); },
				() => { ((GirlsLessonFirstPopup)openDialog_).Initialize(decidedAction, decidedAction); }
			);
		}
		#endregion

		#region popup GirlsEvolveFirst

		public void OpenGirlsEvolveFirstPopup()
		{
			this.OpenDialog<GirlsEvolveFirstPopup>(
				Path.GirlsEvolveFirst,
				null,
				() => { ((GirlsEvolveFirstPopup)openDialog_).StartPopUpAnimation(); },
				() => { ((GirlsEvolveFirstPopup)openDialog_).Initialize(); }
			);
		}
		#endregion

		#region popup SupportGirlExplanation
		public void OpenSupportGirlExplanationPopup(Action decidedAction)
		{
			this.OpenDialog<SupportGirlExplanationPopup>(Path.SupportGirlExplanation);
			var popup = (SupportGirlExplanationPopup)openDialog_;
			popup.Initialize(decidedAction);
		}
		#endregion

		#region popup SupportSetting

		public void OpenSupportSettingPopup(List<PlayerCardInfo> supportGirlIconList, string message, Action decidedAction, Action canceledAction = null)
		{
			this.OpenDialog<SupportSettingPopup>(Path.SupportSetting);
			var popup = (SupportSettingPopup)openDialog_;
			popup.Initialize(supportGirlIconList, message, decidedAction, canceledAction);
		}
		#endregion

		#region popup OpenInsufficient
		public void OpenInsufficientPopup(string message)
		{
			this.OpenDialog<InsufficientPopup>(Path.Insufficient);
			var popup = (InsufficientPopup)openDialog_;
			popup.Initialize(message);
		}
		#endregion

		#region popup MaterialConfirmation
		public void OpenMaterialConfirmationPopup(List<PlayerCardInfo> iconList, bool isIncludeRare, bool isIncludeNotLevelOne, Action decidedAction, Action canceledAction = null)
		{
			this.OpenDialog<MaterialConfirmationPopup>(Path.MaterialConfirmation);
			var popup = (MaterialConfirmationPopup)openDialog_;
			popup.Initialize(iconList, isIncludeRare, isIncludeNotLevelOne, decidedAction, canceledAction);
		}
		#endregion

		#region popup RaritySellConfirmation

		public void OpenRaritySellConfirmationPopup(List<PlayerCardInfo> rarityIconList, int girlCount, string galCount, Action decidedAction, Action canceledAction = null)
		{
			this.OpenDialog<RaritySellConfirmationPopup>(Path.RaritySellConfirmation);
			var popup = (RaritySellConfirmationPopup)openDialog_;
			popup.Initialize(rarityIconList, girlCount, galCount, decidedAction, canceledAction);
		}
		#endregion

		#region popup SellConfirmationPopup

		public void OpenSellConfirmationPopup(int girlCount, string galCount, Action decidedAction, Action canceledAction = null)
		{
			this.OpenDialog<SellConfirmationPopup>(Path.SellConfirmation);
			var popup = (SellConfirmationPopup)openDialog_;
			popup.Initialize(girlCount, galCount, decidedAction, canceledAction);
		}
		#endregion

		#region SellEndPopup
		public void OpenSellEndPopup(string acquisitionGal, string beforeGal, string updateGal, Action decidedAction = null, Action completeAction = null)
		{
			// completeAction fills the activated parameter here, so it becomes the second argument
			// of BaseDialog.OpenDialog.
			this.OpenDialog<SellEndPopup>(Path.SellEnd, completeAction);
			var popup = (SellEndPopup)openDialog_;
			popup.Initialize(acquisitionGal, beforeGal, updateGal, decidedAction);
		}
		#endregion

		#region popup EvolutionConfirmationPopup

		public void OpenEvolutionConfirmationPopup(List<PlayerCardInfo> evolveIconList, bool isAlreadyOwn, bool isNotLevelOne,
		                                           Action decidedAction, Action canceledAction = null)
		{
			this.OpenDialog<EvolutionConfirmationPopup>(Path.EvolutionConfirmation);
			var popup = (EvolutionConfirmationPopup)openDialog_;
			popup.Initialize(evolveIconList, isAlreadyOwn, isNotLevelOne, decidedAction, canceledAction);
		}
		#endregion

		#region OpenVoicePopup
		public void OpenVoicePopup(PlayerCardInfo info, Action canceledAction = null)
		{
			// The completion method casts openDialog_ when it runs, and it uses the card stored by
			// Initialize further down.
			this.OpenDialog<GirlsVoicePopup>(Path.GirlsVoice, null, 
			                                 OpenVoicePopupCompleteAction);
			var popup = (GirlsVoicePopup)openDialog_;
			popup.Initialize(info, canceledAction);
		}

		private void OpenVoicePopupCompleteAction(){
			var popup = (GirlsVoicePopup)openDialog_;
			popup.ActivateScrollView();
		}
		#endregion
		#region OpenEvolveItemListPopup
		public void OpenEvolveItemListPopup()
		{
			this.OpenDialog<CardEvolveItemListPopup>(Path.EvolveItemList);
			var popup = (CardEvolveItemListPopup)openDialog_;
			popup.InitWithSetUp();
		}
		#endregion
		#region OpenEvolveItemSelectPopup
		public void OpenEvolveItemSelectPopup(PlayerCardInfo cardInfo, Action<Advance.GirlAdvanceData.PlayerEvolveItemInfo> selectItemAction)
		{
			this.OpenDialog<CardEvolveItemSelectPopup>(Path.EvolveItemSelect);
			var popup = (CardEvolveItemSelectPopup)openDialog_;
			popup.InitWithSetUp(cardInfo, selectItemAction);
		}
		#endregion

		#region 共通
		/// <summary>
		/// Does nothing when no dialog is tracked, and it clears the reference afterward, so a
		/// second call is harmless.
		/// </summary>
		public void ClosePopup()
		{
			if (this.openDialog_ != null)
			{
				this.openDialog_.CloseDialog();
				this.openDialog_ = null;
			}
		}

		/// <summary>
		/// ダイアログを表示する
		/// </summary>
		/// <param name="path">演出Pathパス</param>
		/// <param name="complete">ダイアログ破棄時のアクション</param>
		private void OpenDialog<PopupType>(Path path, Action activated = null, Action complete = null, Action settingAction = null)
			where PopupType : BaseDialog
		{
			// The enum's name is concatenated into the path. For example, Path.GirlsDetail gives
			// "Prefab/HomeScene/Popup/GirlsDetailPopup".
			this.openDialog_ = DialogsManager.CreateDialog<PopupType>(FirstPath + path + LastPath, this.gameObject);
			// Runs after creation but before the dialog opens, so the popup can set up its own
			// state first.
			if (settingAction != null) { settingAction(); }

			// complete is passed first and activated second, along with true.
			this.openDialog_.OpenDialog(complete, activated, true);
		}
		#endregion
	}
}
