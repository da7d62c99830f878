/*
 * Shows a popup listing a girl's voice library. Initialize must come first, because it stores the
 * card and the close callback. ActivateScrollView then starts a coroutine that waits for
 * CardVoiceLibraryManager to load the library for the card's Group_id, and only then fills the
 * scroll view. Closing plays a sound and passes the stored callback.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Valdezo.Dialog;
using Valdezo.Common;
using Valdezo.Card;
using Valdezo.Utility;
using Valdezo.Scene.Common.UI.ProgressBar;
using Object = UnityEngine.Object;

namespace Valdezo.Scene.Home.Girls.Popup
{
	public class GirlsVoicePopup : BaseDialog
	{
		/// <summary>
		/// アニメーションの発動ﾃﾞｨﾚｲ
		/// </summary>
		private const float AnimaDelay = 0f;

		/// <summary>
		/// アニメーションの所要時間
		/// </summary>
		private const float AnimeTime = 0.30f;

		//詳細PopPath
		public const string VoicePopupPath = "Prefab/HomeScene/Popup/GirlsVoicePopup";

		[SerializeField]
		private ScrollViewGirlsVoiceLibrary scrollView_;

		private Action closeAction_;

		private PlayerCardInfo playerCardInfo;

		public void Initialize(PlayerCardInfo card, System.Action closeAction = null) {
			closeAction_ = closeAction;
			playerCardInfo = card;
		}

		public void ActivateScrollView() {
			StartCoroutine(GetCardAndWaitTask());
		}

		private IEnumerator GetCardAndWaitTask() {
			// Control does not return until the manager's coroutine for this Group_id finishes, so
			// the panel activates only after the library is loaded.
			yield return StartCoroutine((Singleton<CardVoiceLibraryManager>.Instance.GetCharacterVoiceLibrary(playerCardInfo.MasterCard.Group_id)));
			scrollView_.PanelActivate(playerCardInfo);
		}

		public void OnCloseButton() {
			MainSoundManager.Instance_.PlaySE("se_074_popupclose");
			// closeAction_ may be null, because Initialize's parameter defaults to null.
			this.CloseDialog(closeAction_, null, true);
		}
	}
}
