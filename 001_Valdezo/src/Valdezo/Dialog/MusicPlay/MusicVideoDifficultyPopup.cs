/*
 * Lets the player pick a music video difficulty tier (a combined easy-to-hard button or an expert
 * button) for one music resource. OpenDialog stores the ids, play type and callbacks, then reads
 * the player's release record to set each button's visibility, lock, position and the description
 * text before showing the dialog. Picking a tier plays the OK sound and starts the prepare scene
 * transition, whose callback closes the popup with the success action. The close and back buttons
 * close it with the cancel action.
 */
using System;
using Valdezo.Const;
using Valdezo.Data;
using Valdezo.Scene.PrepareMusicVideo;
using Valdezo.Utility;
using Valdezo.Utility.MusicVideo;
using UnityEngine;

namespace Valdezo.Dialog.MusicPlay
{
	public class MusicVideoDifficultyPopup : BaseDialog
	{
		/// <summary>
		/// Holds one tier's widgets: the sprite hidden when the tier does not exist, the button,
		/// and the lock overlay shown while the tier is unreleased.
		/// </summary>
		[Serializable]
		public struct LockButton
		{
			public UISprite parent_;

			public UIButton button_;

			public GameObject lockObject_;
		}

		public const string PathName = "Prefab/Dialog/Dialogs/MusicPlay/MusicVideoDifficultyPopup";

		[SerializeField]
		[Header("カンタン〜ムズカシイ ボタン")]
		private LockButton hardButton_;

		[Header("激ムズ ボタン")]
		[SerializeField]
		private LockButton expertButton_;

		[Header("閉じるボタン")]
		[SerializeField]
		private UIButton closeButton_;

		[Header("説明文")]
		[SerializeField]
		private UILabel descriptionLabel_;

		private Action successAction_;

		private Action cancelAction_;

		private int musicId_;

		private int musicRecouceId_;

		private PlayType playType_;

		/// <summary>
		/// The difficulty handlers read fields that only OpenDialog fills, so the popup must be
		/// opened through that overload before any tap.
		/// </summary>
		protected override void OnAwake()
		{
			EventDelegate.Set(closeButton_.onClick, OnCloseButton);
			EventDelegate.Set(hardButton_.button_.onClick, OnHardButton);
			EventDelegate.Set(expertButton_.button_.onClick, OnExpertButton);
		}

		public override void TouchBackButtonOnHard()
		{
			OnCloseButton();
		}

		public void OpenDialog(int musicId, int musicResourceId, PlayType playType, Action successAction = null, Action cancelAction = null)
		{
			musicId_ = musicId;
			musicRecouceId_ = musicResourceId;
			playType_ = playType;
			successAction_ = successAction;
			cancelAction_ = cancelAction;
			CheckDifficultyButtons(musicResourceId);
			OpenDialog();
		}

		private void CheckDifficultyButtons(int musicResourceId)
		{
			// Matches on resource id, not music id, and the first matching record is used.
			MusicVideoReleaseInfo musicVideoReleaseInfo = DataManager.PlayerData.MusicVideoInfo.ReleaseInfoList.Find((MusicVideoReleaseInfo info) => info.MusicRecouceId == musicResourceId);
			// Without a record, both buttons are disabled and the method returns early, so
			// position and description keep their previous values.
			if (musicVideoReleaseInfo == null)
			{
				hardButton_.button_.isEnabled = false;
				expertButton_.button_.isEnabled = false;
				MusicVideoUtility.FatalError("[MVDifficultyPopup] releaseMvOne is null.");
				return;
			}
			MusicVideoUtility.ReleaseState releaseState = MusicVideoUtility.GetReleaseState(musicVideoReleaseInfo.ReplayPermitHard, musicVideoReleaseInfo.OpenFlagHard);
			MusicVideoUtility.ReleaseState releaseState2 = MusicVideoUtility.GetReleaseState(musicVideoReleaseInfo.ReplayPermitExpert, musicVideoReleaseInfo.OpenFlagExpert);
			SetupButtonState(hardButton_, releaseState);
			SetupButtonState(expertButton_, releaseState2);
			SetupBottonPosition(releaseState, releaseState2);
			SetupDescriptionLabel(releaseState, releaseState2);
		}

		/// <summary>
		/// The struct is a copy, but its fields point to the same scene objects, so these changes
		/// still apply. States outside the three cases leave the widgets unchanged.
		/// </summary>
		private void SetupButtonState(LockButton button, MusicVideoUtility.ReleaseState state)
		{
			switch (state)
			{
			case MusicVideoUtility.ReleaseState.None:
				button.parent_.cachedGameObject.SetActive(value: false);
				break;
			case MusicVideoUtility.ReleaseState.Unreleased:
				button.button_.isEnabled = false;
				button.lockObject_.SetActive(value: true);
				break;
			case MusicVideoUtility.ReleaseState.Release:
				button.button_.isEnabled = true;
				button.lockObject_.SetActive(value: false);
				break;
			}
		}

		private void TransitionPrepareMusicVideo(Difficulty difficulty, Action apiSuccess)
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			PrepareMusicVideoSceneManager.TransitionDisplay(musicId_, musicRecouceId_, (int)difficulty, playType_, apiSuccess);
		}

		/// <summary>
		/// When one tier is None, its button is hidden and the other moves to (0, -13, 0). If both
		/// are None, only the expert button moves, because hard is checked first.
		/// </summary>
		private void SetupBottonPosition(MusicVideoUtility.ReleaseState hardState, MusicVideoUtility.ReleaseState expertState)
		{
			if (hardState == MusicVideoUtility.ReleaseState.None)
			{
				expertButton_.parent_.cachedTransform.localPosition = new Vector3(0f, -13f, 0f);
			}
			else if (expertState == MusicVideoUtility.ReleaseState.None)
			{
				hardButton_.parent_.cachedTransform.localPosition = new Vector3(0f, -13f, 0f);
			}
		}

		/// <summary>
		/// Uses the same precedence: hard None shows only the expert text, even when expert is also
		/// None. With both tiers present, the two texts are joined by a newline.
		/// </summary>
		private void SetupDescriptionLabel(MusicVideoUtility.ReleaseState hardState, MusicVideoUtility.ReleaseState expertState)
		{
			if (hardState == MusicVideoUtility.ReleaseState.None)
			{
				descriptionLabel_.text = Localization.Get("MV_Popup_Difficulty_Description_Expert");
			}
			else if (expertState == MusicVideoUtility.ReleaseState.None)
			{
				descriptionLabel_.text = Localization.Get("MV_Popup_Difficulty_Description_Hard");
			}
			else
			{
				descriptionLabel_.text = Localization.Get("MV_Popup_Difficulty_Description_Hard") + "\n" + Localization.Get("MV_Popup_Difficulty_Description_Expert");
			}
		}

		private void OnCloseButton()
		{
			CloseDialog(cancelAction_);
		}

		private void OnHardButton()
		{
			// Passed to the transition as its success callback. It closes the popup without the
			// close sound, because the OK sound has already played.
			TransitionPrepareMusicVideo(Difficulty.Hard, delegate
			{
				CloseDialog(successAction_, null, isPlayCloseSe: false);
			});
		}

		private void OnExpertButton()
		{
			TransitionPrepareMusicVideo(Difficulty.Expert, delegate
			{
				CloseDialog(successAction_, null, isPlayCloseSe: false);
			});
		}
	}
}
