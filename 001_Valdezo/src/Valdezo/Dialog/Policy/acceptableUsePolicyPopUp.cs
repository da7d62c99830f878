/*
 * Runs the terms-of-use popup's three buttons: accept, reject and view the policy page. Each
 * public handler first checks whether the saved tutorial state is below the step its button stands
 * for. If it is, the handler sends that step through TutorialSetstatus, and inside the callback it
 * updates the local preference, saves it, sends a tutorial log and then runs the matching private
 * action. Otherwise the action runs at once. Apply closes the dialog and then raises
 * CloseEndApplyCallback, and Policy opens a web view dialog on the same parent panel.
 */
using UnityEngine;

namespace Valdezo.Dialog.Policy
{
	public class acceptableUsePolicyPopUp : BaseDialog
	{

		[SerializeField]
		private SimpleWebViewDialog simpleWebViewDialog_;

		[SerializeField]
		private UIPanel dialogYard_;

		/// <summary>
		/// Invoked from the close-completion callback in Apply; a null value is skipped.
		/// </summary>
		public System.Action CloseEndApplyCallback;

		/// <summary>
		/// Applyボタンが押された時に呼ばれます。
		/// </summary>
		public void pressedApplyButton()
		{
						// The less-than check relies on the enum's order, so the state only moves
						// forward: a user already at or past TermsOk skips the request and closes
						// straight away.
						if (Valdezo.Data.DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TermsOk) {
			RequestTutorialSetstatus request = new RequestTutorialSetstatus ();
			request.Status = (int)TutorialData.tutorialStatusType.TermsOk;
			Singleton<ApiManager>.Instance.TutorialSetstatus (request, () => 
			{			
				Valdezo.Data.DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TermsOk;
				Valdezo.Utility.UserPreferenceUtility.Save (Valdezo.Data.DataManager.UserPreference);
				Singleton<LogManager>.Instance.SendTutorialLog ();

				// Apply runs only inside the request callback, so the dialog stays open until
				// TutorialSetstatus calls back, and the local state is written only then.
				this.Apply();
				}
			);
		} else {
			this.Apply();
		}
	}

		void Apply()
		{
			MainSoundManager.Instance_.PlayStaticSE (SeConst.Ok);

			// The completion callback runs after the close finishes, so CloseEndApplyCallback
			// fires once the dialog is gone.
			base.CloseDialog (() => {
				if (CloseEndApplyCallback != null) 
					CloseEndApplyCallback ();
			}, null, false);
		}

		/// <summary>
		/// Rejectボタンが押された時に呼ばれます。
		/// </summary>
		public void pressedRejectButton()
		{
				if (Valdezo.Data.DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TermsNo) {
			RequestTutorialSetstatus request = new RequestTutorialSetstatus ();
			request.Status = (int)TutorialData.tutorialStatusType.TermsNo;
			Singleton<ApiManager>.Instance.TutorialSetstatus (request, () => 
			{			
				Valdezo.Data.DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TermsNo;
				Valdezo.Utility.UserPreferenceUtility.Save (Valdezo.Data.DataManager.UserPreference);
				Singleton<LogManager>.Instance.SendTutorialLog ();

				this.Reject();
				});
		}else
			this.Reject();
	}

		void Reject()
		{
			MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupClose);
			base.CloseDialog ();
		}

		/// <summary>
		/// 利用規約が押された時に呼ばれます。
		/// </summary>
		public void pressedPolicyButton()
		{
					if (Valdezo.Data.DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TermsView) {
			RequestTutorialSetstatus request = new RequestTutorialSetstatus ();
			request.Status = (int)TutorialData.tutorialStatusType.TermsView;
			Singleton<ApiManager>.Instance.TutorialSetstatus (request, () => 
			{			
				
				Valdezo.Data.DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TermsView;
				Valdezo.Utility.UserPreferenceUtility.Save (Valdezo.Data.DataManager.UserPreference);
				Singleton<LogManager>.Instance.SendTutorialLog ();

				this.Policy();
				});
		} else
			this.Policy();
	}

		void Policy()
		{
			MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupOpen);

			// Overwrites the serialized dialogYard_ with the parent's UIPanel on every call; the
			// web view dialog is then created under that panel's GameObject.
			dialogYard_ = transform.parent.GetComponent<UIPanel> ();
			this.simpleWebViewDialog_ = DialogsManager.CreateDialog<SimpleWebViewDialog>("Prefab/Dialog/Dialogs/SimpleWebViewDialog", dialogYard_.cachedGameObject);

			this.simpleWebViewDialog_.OpenDialog(Valdezo.Data.DataManager.UserPreference.Webview + "/rule.html", delegate
            {
				// Raises the web view's panel depth by one inside the callback passed to
				// OpenDialog.
				this.simpleWebViewDialog_.GetComponent <UIPanel> ().depth += 1;
            });
		}

	}

}
