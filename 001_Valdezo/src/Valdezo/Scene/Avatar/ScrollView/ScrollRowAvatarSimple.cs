/*
 * Drives one row of an avatar list that can show one of three bodies (shown, hidden or coming
 * soon) with a badge layer on top. Each body and the badge layer is a serialized nested class that
 * holds its inspector widgets and small setters. The row stores containerType and mode, and SetUp
 * routes them. SetUpContainer activates the matching body and turns every badge off. SetUp then
 * resets the level and stone badges and, for SHOW, picks the simple or voice layout and clears its
 * labels. OnValidate checks the containers' references in the editor.
 */
using System;
using Valdezo.Common;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.Common.UI.ScrollView;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
	public class ScrollRowAvatarSimple : ScrollRowBase
	{
		/// <summary>
		/// NONE hides all three bodies in SetUpContainer.
		/// </summary>
		public enum ContainerType
		{
			NONE,
			SHOW,
			HIDDEN,
			COMMING_SOON
		}

		/// <summary>
		/// INVALID, or any other value, hides both left layouts in ShowContainer.SetMode.
		/// </summary>
		public enum Mode
		{
			INVALID,
			SIMPLE,
			VOICE
		}

		[Serializable]
		public class BadgeContainer
		{
			/// <summary>
			/// Not serialized, so it starts false. It records the last requested state, which
			/// ToggeleConditionContainerEnable flips.
			/// </summary>
			private bool conditionContainerEnable;

			[SerializeField]
			private UIWidget badgeContainerBase;

			[SerializeField]
			private UIWidget goodFriendLevelBase;

			[SerializeField]
			private UILabel goodFriendLevelLabel;

			[SerializeField]
			private UIWidget getStoneBase;

			[SerializeField]
			private UILabel getStoneLabel;

			[SerializeField]
			private UISprite newIcon;

			[SerializeField]
			private Animator conditionContainerAnimator;

			[SerializeField]
			private UILabel conditionLabel;

			[SerializeField]
			private UIWidget tapIcon;

			/// <summary>
			/// These names must match the parameters of the Animator controller assigned to
			/// conditionContainerAnimator.
			/// </summary>
			private static readonly string ANIMATOR_PARAM_STATE = "State";

			private static readonly string ANIMATOR_PARAM_REFLESH = "IsReflesh";

			public bool Valid()
			{
				if (badgeContainerBase == null)
				{
					Debug.Log.Error("badgeContainerBase is not set.");
					return false;
				}
				if (goodFriendLevelBase == null)
				{
					Debug.Log.Error("goodFriendLevelBase is not set.");
					return false;
				}
				if (goodFriendLevelLabel == null)
				{
					Debug.Log.Error("goodFriendLevelLabel is not set.");
					return false;
				}
				if (getStoneBase == null)
				{
					Debug.Log.Error("getStoneBase is not set.");
					return false;
				}
				if (getStoneLabel == null)
				{
					Debug.Log.Error("getStoneLabel is not set.");
					return false;
				}
				if (newIcon == null)
				{
					Debug.Log.Error("newIcon is not set.");
					return false;
				}
				if (conditionContainerAnimator == null)
				{
					Debug.Log.Error("conditionContainerAnimator is not set.");
					return false;
				}
				if (conditionLabel == null)
				{
					Debug.Log.Error("conditionLabel is not set.");
					return false;
				}
				if (tapIcon == null)
				{
					Debug.Log.Error("tapIcon is not set.");
					return false;
				}
				return true;
			}

			public void SetVisible(bool isEnable)
			{
				badgeContainerBase.cachedGameObject.SetActive(isEnable);
			}

			/// <summary>
			/// Covers the stone, new, condition and tap badges but not the good-friend level badge,
			/// which has its own setter. The condition part fires the animator trigger on every
			/// call.
			/// </summary>
			public void SetAllBadgeVisiblity(bool isVisbile)
			{
				SetStoneBadgeEnable(isVisbile);
				SetNewBadgeEnable(isVisbile);
				SetConditionContainerEnable(isVisbile);
				SetTapIconEnable(isVisbile);
			}

			public void SetGoodFriendLevelBadgeEnable(bool isEnable)
			{
				goodFriendLevelBase.cachedGameObject.SetActive(isEnable);
			}

			public void SetGoodFriendLevelBadgeSize(int w, int h)
			{
				goodFriendLevelBase.SetDimensions(w, h);
			}

			/// <summary>
			/// The int overload formats through LocalizeTextByFormat; the string overload below
			/// writes the text as given.
			/// </summary>
			public void SetGoodFriendLevelLabel(int levelNum)
			{
				goodFriendLevelLabel.LocalizeTextByFormat(levelNum);
			}

			public void SetGoodFriendLevelLabel(string text)
			{
				goodFriendLevelLabel.text = text;
			}

			public void SetStoneBadgeEnable(bool isEnable)
			{
				getStoneBase.cachedGameObject.SetActive(isEnable);
			}

			public void SetStoneLabel(int stoneNum)
			{
				getStoneLabel.LocalizeTextByFormat(stoneNum);
			}

			public void SetNewBadgeEnable(bool isEnable)
			{
				newIcon.cachedGameObject.SetActive(isEnable);
			}

			/// <summary>
			/// Writes State 11 for on or 21 for off and then fires IsReflesh. The toggle method
			/// writes 10 and 20 instead, so the controller receives different State values for a
			/// direct set and a toggle.
			/// </summary>
			public void SetConditionContainerEnable(bool isEnable)
			{
				conditionContainerEnable = isEnable;
				if (conditionContainerEnable)
				{
					conditionContainerAnimator.SetInteger(ANIMATOR_PARAM_STATE, 11);
				}
				else
				{
					conditionContainerAnimator.SetInteger(ANIMATOR_PARAM_STATE, 21);
				}
				conditionContainerAnimator.SetTrigger(ANIMATOR_PARAM_REFLESH);
			}

			/// <summary>
			/// Flips the stored flag before choosing the value. For example, after
			/// SetConditionContainerEnable(false) a toggle writes State 10 and leaves the flag
			/// true.
			/// </summary>
			public void ToggeleConditionContainerEnable()
			{
				conditionContainerEnable = !conditionContainerEnable;
				if (conditionContainerEnable)
				{
					conditionContainerAnimator.SetInteger(ANIMATOR_PARAM_STATE, 10);
				}
				else
				{
					conditionContainerAnimator.SetInteger(ANIMATOR_PARAM_STATE, 20);
				}
				conditionContainerAnimator.SetTrigger(ANIMATOR_PARAM_REFLESH);
			}

			public void SetConditionLabel(string text)
			{
				conditionLabel.text = text;
			}

			public void SetTapIconEnable(bool isEnable)
			{
				tapIcon.cachedGameObject.SetActive(isEnable);
			}
		}

		[Serializable]
		public class ShowContainer
		{
			[SerializeField]
			private UIWidget containerShow;

			[SerializeField]
			private UIWidget leftContainerSimple;

			[SerializeField]
			private UIWidget leftContainerVoice;

			[SerializeField]
			private UISprite voiceIcon;

			[SerializeField]
			private UIProgressBar playingGage;

			[SerializeField]
			private UILabel containerShowLeftLabel;

			[SerializeField]
			private UILabel containerShowRightLabel;

			public bool Valid()
			{
				if (containerShow == null)
				{
					Debug.Log.Error("containerShow is not set.");
					return false;
				}
				if (leftContainerSimple == null)
				{
					Debug.Log.Error("leftContainerSimple is not set.");
					return false;
				}
				if (leftContainerVoice == null)
				{
					Debug.Log.Error("leftContainerVoice is not set.");
					return false;
				}
				if (voiceIcon == null)
				{
					Debug.Log.Error("voiceIcon is not set.");
					return false;
				}
				if (playingGage == null)
				{
					Debug.Log.Error("playingGage is not set.");
					return false;
				}
				if (containerShowLeftLabel == null)
				{
					Debug.Log.Error("containerShowLeftLabel is not set.");
					return false;
				}
				if (containerShowRightLabel == null)
				{
					Debug.Log.Error("containerShowRightLabel is not set.");
					return false;
				}
				return true;
			}

			public void SetVisible(bool isEnable)
			{
				containerShow.cachedGameObject.SetActive(isEnable);
			}

			/// <summary>
			/// Exactly one left layout is active for SIMPLE or VOICE, and neither is active for any
			/// other mode.
			/// </summary>
			public void SetMode(Mode mode)
			{
				if (mode == Mode.SIMPLE)
				{
					leftContainerSimple.cachedGameObject.SetActive(true);
					leftContainerVoice.cachedGameObject.SetActive(false);
				}
				else if (mode == Mode.VOICE)
				{
					leftContainerSimple.cachedGameObject.SetActive(false);
					leftContainerVoice.cachedGameObject.SetActive(true);
				}
				else
				{
					leftContainerSimple.cachedGameObject.SetActive(false);
					leftContainerVoice.cachedGameObject.SetActive(false);
				}
			}

			public void SetContainerShowLeftLabel(string label)
			{
				containerShowLeftLabel.text = label;
			}

			public void SetContainerShowRightLabel(string label)
			{
				containerShowRightLabel.text = label;
			}

			public void SetVoiceIcon(bool isPlaying)
			{
				string text = string.Empty;
				// true selects the play icon and false the stop icon. The name is assigned only
				// when it differs, so calling this every frame does not reassign the sprite.
				text = ((!isPlaying) ? "sprite/Avater_VoiceLibrary_Btn_StopIcon" : "sprite/Avater_VoiceLibrary_Btn_PlayIcon");
				if (voiceIcon.spriteName != text)
				{
					voiceIcon.spriteName = text;
				}
			}

			/// <summary>
			/// The gauge is the elapsed fraction, for example 3 of 12 seconds gives 0.25. A total
			/// of zero or less, or a negative current time, gives 0 and avoids dividing by zero.
			/// </summary>
			public void SetPlayingGage(float currentTime, float allTime)
			{
				if (allTime <= 0f || currentTime < 0f)
				{
					playingGage.value = 0f;
				}
				else
				{
					playingGage.value = currentTime / allTime;
				}
			}
		}

		[Serializable]
		public class HiddenContainer
		{
			[SerializeField]
			private UIWidget containerHidden;

			[SerializeField]
			private UILabel containerHiddenCenterLabel;

			public bool Valid()
			{
				if (containerHidden == null)
				{
					Debug.Log.Error("containerHidden is not set.");
					return false;
				}
				if (containerHiddenCenterLabel == null)
				{
					Debug.Log.Error("containerHiddenCenterLabel is not set.");
					return false;
				}
				return true;
			}

			public void SetVisible(bool isEnable)
			{
				containerHidden.cachedGameObject.SetActive(isEnable);
			}

			public void SetContainerHiddenCenterLabel(string label)
			{
				containerHiddenCenterLabel.text = label;
			}
		}

		[Serializable]
		public class CommingSoonContainer
		{
			[SerializeField]
			private UIWidget containerCommingSoon;

			public bool Valid()
			{
				if (containerCommingSoon == null)
				{
					Debug.Log.Error("containerCommingSoon is not set.");
					return false;
				}
				return true;
			}

			public void SetVisible(bool isEnable)
			{
				containerCommingSoon.cachedGameObject.SetActive(isEnable);
			}
		}

		[Serializable]
		public class ShowSecretTwentyContainer
		{
			[SerializeField]
			private UILabel secretTwentyRightLabel;

			[SerializeField]
			private UILabel secretTwentyLeftLabel;

			[SerializeField]
			private UIWidget showSecretTwentyContainer;

			public void SetVisible(bool isEnable)
			{
				showSecretTwentyContainer.cachedGameObject.SetActive(isEnable);
			}

			public void SetSecretTwentyRightLabel(string text)
			{
				secretTwentyRightLabel.text = text;
			}

			public void SetSecretTwentyLeftLabel(string text)
			{
				secretTwentyLeftLabel.text = text;
			}
		}

		[SerializeField]
		public BadgeContainer badgeContainer = default(BadgeContainer);

		[SerializeField]
		public ShowContainer showContainer = default(ShowContainer);

		[SerializeField]
		public HiddenContainer hiddenContainer = default(HiddenContainer);

		[SerializeField]
		public CommingSoonContainer commingSoonContainer = default(CommingSoonContainer);

		[SerializeField]
		public ShowSecretTwentyContainer showSecretTwentyContainer = default(ShowSecretTwentyContainer);

		/// <summary>
		/// Written by SetUp, together with mode, so other code can read which layout the row was
		/// last given.
		/// </summary>
		public ContainerType containerType = ContainerType.NONE;

		public Mode mode;

		/// <summary>
		/// Checks the show, hidden, badge and coming-soon containers in that order and stops at the
		/// first invalid one.
		/// </summary>
		private bool Valid()
		{
			if (!showContainer.Valid())
			{
				Debug.Log.Error("showContainer is not valid.");
				return false;
			}
			if (!hiddenContainer.Valid())
			{
				Debug.Log.Error("hiddenContainer is not valid.");
				return false;
			}
			if (!badgeContainer.Valid())
			{
				Debug.Log.Error("badgeContainer is not valid.");
				return false;
			}
			if (!commingSoonContainer.Valid())
			{
				Debug.Log.Error("commingSoonContainer is not valid.");
				return false;
			}
			return true;
		}

		private void OnValidate()
		{
			if (!Application.isPlaying && NGUITools.GetActive(this))
			{
				Valid();
			}
		}

		protected override void Start()
		{
			base.Start();
		}

		/// <summary>
		/// SetUpContainer runs first and turns all badges off, so the badge calls below reset only
		/// the level and stone badges on top of that. In VOICE mode only the right label is
		/// cleared. HIDDEN and COMMING_SOON leave the labels as they were.
		/// </summary>
		public void SetUp(ContainerType type, Mode mode)
		{
			containerType = type;
			this.mode = mode;
			SetUpContainer(type);
			badgeContainer.SetVisible(true);
			badgeContainer.SetGoodFriendLevelBadgeEnable(false);
			// The level and stone labels are written even though their badges are hidden, so they
			// show 1 and 0 if they are enabled later without a new value.
			badgeContainer.SetGoodFriendLevelLabel(1);
			badgeContainer.SetNewBadgeEnable(false);
			badgeContainer.SetStoneBadgeEnable(false);
			badgeContainer.SetStoneLabel(0);
			if (type == ContainerType.SHOW)
			{
				showContainer.SetMode(mode);
				if (mode == Mode.SIMPLE)
				{
					showContainer.SetContainerShowLeftLabel(string.Empty);
					showContainer.SetContainerShowRightLabel(string.Empty);
				}
				else if (mode == Mode.VOICE)
				{
					showContainer.SetContainerShowRightLabel(string.Empty);
				}
			}
		}

		/// <summary>
		/// Exactly one body is active afterwards, or none for NONE. The badge layer stays visible
		/// with all its listed badges off. showSecretTwentyContainer is left unchanged here.
		/// </summary>
		protected void SetUpContainer(ContainerType type)
		{
			if (type == ContainerType.SHOW)
			{
				showContainer.SetVisible(true);
				hiddenContainer.SetVisible(false);
				commingSoonContainer.SetVisible(false);
			}
			else if (type == ContainerType.HIDDEN)
			{
				showContainer.SetVisible(false);
				hiddenContainer.SetVisible(true);
				commingSoonContainer.SetVisible(false);
			}
			else if (type == ContainerType.COMMING_SOON)
			{
				showContainer.SetVisible(false);
				hiddenContainer.SetVisible(false);
				commingSoonContainer.SetVisible(true);
			}
			else
			{
				showContainer.SetVisible(false);
				hiddenContainer.SetVisible(false);
				commingSoonContainer.SetVisible(false);
			}
			badgeContainer.SetVisible(true);
			badgeContainer.SetAllBadgeVisiblity(false);
		}
	}
}
