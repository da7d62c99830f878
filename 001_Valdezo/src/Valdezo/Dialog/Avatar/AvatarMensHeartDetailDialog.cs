/*
 * Drives a dialog that lists level-up materials on the left and, on the right, a music list
 * retargeted to the selected material, in four modes: avatar detail, avatar shortage, costume
 * limit detail and costume limit shortage. A caller picks one SetUpMode* method, which sets the
 * titles, the header, the right music list with its found callback, the left material list with a
 * selection callback, and the money footer. Selection changes on the left pass through
 * OnChangeCurrentNo* into the right list, and the right list's found result enables the play
 * button. The scroll views stay transparent from creation until opening, and close clicks within
 * 0.3 seconds of opening are ignored.
 */
using System;
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.Avatar.MensHeart;
using Valdezo.Scene.Avatar.ScrollView;
using Valdezo.Scene.Common.UI.ProgressBar;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.Avatar
{
	[DisallowMultipleComponent]
	public class AvatarMensHeartDetailDialog : DialogBase
	{
		/// <summary>
		/// Chooses the titles, the header and the list contents; INVALID hides both header widgets
		/// and leaves the titles unchanged.
		/// </summary>
		public enum DialogType
		{
			INVALID,
			DETAIL,
			LACK,
			MIRACLE_SENSE,
			MIRACLE_SENSE_LACK
		}

		[SerializeField]
		private AvatarMensHeartDetailDialog.HeaderContainer headerContainer;

		[SerializeField]
		private AvatarMensHeartDetailDialog.LeftContainer leftContainer;

		[SerializeField]
		private AvatarMensHeartDetailDialog.RightContainer rightContainer;

		[SerializeField]
		private AvatarMensHeartDetailDialog.FooterContainer footerContainer;

		[SerializeField]
		private Valdezo.NGUIExtendTools.NguiTweenButtonExStartWait goGameButton;

		[SerializeField]
		private UISprite flashSprite_;

		[SerializeField]
		private UILabel leftTitleLabel_;

		[SerializeField]
		private UILabel leftInsufficientTitleLabel_;

		[SerializeField]
		private UILabel rightTitleLabel_;

		/// <summary>
		/// Set in OnOpened and read by OnClickClose to drop close clicks that come right after
		/// opening.
		/// </summary>
		private float openTime_;

		private bool isOpened_;

		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Avatar/AvatarMensHeartDetailDialog";

		/// <summary>
		/// BGM that was playing when the dialog woke; a non-empty value makes the close end call
		/// StopAllDuringDLBGM.
		/// </summary>
		private string pastBgmCueName_ = string.Empty;

		/// <summary>
		/// Category and rarity the left list should focus on; LevelUpMaterialConverter turns both
		/// into ints before they reach PanelActivate.
		/// </summary>
		public class FocusMaterialType
		{
			public LevelUpMaterialCategory levelUpMaterialcategory { get; protected internal set; }

			public LevelUpMaterialRarity levelUpMaterialRarity { get; protected internal set; }

			public FocusMaterialType(LevelUpMaterialCategory levelUpMaterialcategory, LevelUpMaterialRarity levelUpMaterialRarity)
			{
				this.levelUpMaterialcategory = levelUpMaterialcategory;
				this.levelUpMaterialRarity = levelUpMaterialRarity;
			}
		}

		[Serializable]
		private sealed class HeaderContainer
		{
			[SerializeField]
			private UIWidget detail;

			[SerializeField]
			private UIWidget lack;

			/// <summary>
			/// Logs and returns false for the first unassigned widget, checking detail before lack.
			/// </summary>
			public bool Valid()
			{
				if (detail == null)
				{
					Debug.Log.Error("heade detail is not set.");
					return false;
				}
				if (lack == null)
				{
					Debug.Log.Error("heade lack is not set.");
					return false;
				}
				return true;
			}

			/// <summary>
			/// Detail modes show the detail widget and shortage modes show the lack widget, each
			/// with the avatar or costume title text; any other type hides both.
			/// </summary>
			public void SetTypeOfHeader(DialogType type)
			{
				if (type == DialogType.DETAIL)
				{
					detail.GetComponent<UILabel>().text = Localization.Get("Avatar_MensHeartPopupTitle");
					detail.gameObject.SetActive(true);
					lack.gameObject.SetActive(false);
				}
				else if (type == DialogType.MIRACLE_SENSE)
				{
					detail.GetComponent<UILabel>().text = Localization.Get("Costume_MiracleSensePopupTitle");
					detail.gameObject.SetActive(true);
					lack.gameObject.SetActive(false);
				}
				else if (type == DialogType.LACK)
				{
					lack.GetComponent<UILabel>().text = Localization.Get("Avatar_MensHeartPopupTitle");
					detail.gameObject.SetActive(false);
					lack.gameObject.SetActive(true);
				}
				else if (type == DialogType.MIRACLE_SENSE_LACK)
				{
					lack.GetComponent<UILabel>().text = Localization.Get("Costume_MiracleSensePopupTitle");
					detail.gameObject.SetActive(false);
					lack.gameObject.SetActive(true);
				}
				else
				{
					detail.gameObject.SetActive(false);
					lack.gameObject.SetActive(false);
				}
			}
		}

		[Serializable]
		private class LeftContainer
		{
			[SerializeField]
			private GameObject defaultBase;

			[SerializeField]
			private ScrollViewMensHeartLeft scrollViewDefault;

			[SerializeField]
			private GameObject lackBase;

			[SerializeField]
			private ScrollViewMensHeartLeft scrollViewLack;

			/// <summary>
			/// Uses alpha instead of deactivation, so both left lists stay active while hidden.
			/// </summary>
			internal void SetScrollViewVisiblity(bool visible)
			{
				if (visible)
				{
					scrollViewDefault.CachedWidget_.alpha = 1f;
					scrollViewLack.CachedWidget_.alpha = 1f;
				}
				else
				{
					scrollViewDefault.CachedWidget_.alpha = 0f;
					scrollViewLack.CachedWidget_.alpha = 0f;
				}
			}

			/// <summary>
			/// Shows the default list, wires the selection callback and focuses the given category
			/// and rarity without an avatar.
			/// </summary>
			public void SetUpModeDetail(ScrollViewMensHeartLeft.OnChangeCurrentNoDelegate onChangeCurrentNoDelegate, FocusMaterialType focusMaterialType)
			{
				DialogType type = DialogType.DETAIL;
				defaultBase.SetActive(true);
				lackBase.SetActive(false);
				scrollViewDefault.OnChangeCurrentNoFunction = onChangeCurrentNoDelegate;
				scrollViewDefault.PanelActivate(type, null, LevelUpMaterialConverter.ConvertLevelUpMaterialCategoryToInt(focusMaterialType.levelUpMaterialcategory), LevelUpMaterialConverter.ConvertLevelUpMaterialRarityToInt(focusMaterialType.levelUpMaterialRarity), null, 0);
			}

			/// <summary>
			/// Restricts the shortage list to the avatar's level-up materials and focuses the one
			/// the player is furthest short of.
			/// </summary>
			public void SetUpModeLack(PlayerAvatarInfo playerAvatarInfo, ScrollViewMensHeartLeft.OnChangeCurrentNoDelegate onChangeCurrentNoDelegate)
			{
				DialogType type = DialogType.LACK;
				defaultBase.SetActive(false);
				lackBase.SetActive(true);
				scrollViewLack.OnChangeCurrentNoFunction = onChangeCurrentNoDelegate;
				List<int> list = new List<int>();
				foreach (PlayerMasterAvatarLevelup masterAvatarLevelup in playerAvatarInfo.MasterAvatarLevelupList)
				{
					list.Add(masterAvatarLevelup.MasterAvatarLevelupMaterial.Avatar_levelup_material_id);
				}
				scrollViewLack.FilterMasterAvatarLevelUpIdList = list;
				List<PlayerAvatarLevelupMaterialInfo> list2 = new List<PlayerAvatarLevelupMaterialInfo>(DataManager.PlayerData.AvatarLevelupMaterialList);
				// Running minimum of owned minus required, starting at 9999, so a material with a
				// balance that high or higher is never chosen. Example: owning 5 of 8 needed gives
				// -3 and owning 10 of 4 needed gives 6, so the -3 material wins; ties keep the
				// earlier row because the test is strict.
				int num = 9999;
				PlayerAvatarLevelupMaterialInfo playerAvatarLevelupMaterialInfo = null;
				using (List<PlayerMasterAvatarLevelup>.Enumerator enumerator2 = playerAvatarInfo.MasterAvatarLevelupList.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						PlayerMasterAvatarLevelup row = enumerator2.Current;
						PlayerAvatarLevelupMaterialInfo playerAvatarLevelupMaterialInfo2 = list2.Find((PlayerAvatarLevelupMaterialInfo obj) => (obj.AvatarLevelupMaterialId == row.MasterAvatarLevelupMaterial.Avatar_levelup_material_id));
						// A material the player has no record of is logged and skipped rather than
						// counted as zero.
						if (playerAvatarLevelupMaterialInfo2 == null)
						{
							Debug.Log.Error("targetData is null.");
						}
						else
						{
							int num2 = playerAvatarLevelupMaterialInfo2.Count - row.MasterAvatarLevelup.Count;
							if (num2 < num)
							{
								num = num2;
								playerAvatarLevelupMaterialInfo = playerAvatarLevelupMaterialInfo2;
							}
						}
					}
				}
				// With no candidate, the list opens with no category or rarity focus.
				if (playerAvatarLevelupMaterialInfo == null)
				{
					scrollViewLack.PanelActivate(type, playerAvatarInfo, null, null, null, 0);
				}
				else
				{
					scrollViewLack.PanelActivate(type, playerAvatarInfo, playerAvatarLevelupMaterialInfo.AvatarLevelupMaterialInfo.Category, playerAvatarLevelupMaterialInfo.AvatarLevelupMaterialInfo.Rarity, null, 0);
				}
			}

			public void SetUpModeMiracleSense(ScrollViewMensHeartLeft.OnChangeCurrentNoCostumeDelegate onChangeCurrentNoDelegate, FocusMaterialType focusMaterialType)
			{
				DialogType type = DialogType.MIRACLE_SENSE;
				defaultBase.SetActive(true);
				lackBase.SetActive(false);
				scrollViewDefault.OnChangeCurrentNoCostumeFunction = onChangeCurrentNoDelegate;
				scrollViewDefault.PanelActivate(type, null, LevelUpMaterialConverter.ConvertLevelUpMaterialCategoryToInt(focusMaterialType.levelUpMaterialcategory), LevelUpMaterialConverter.ConvertLevelUpMaterialRarityToInt(focusMaterialType.levelUpMaterialRarity), null, 0);
			}

			/// <summary>
			/// Restricts the shortage list to the material ids needed to raise this costume to the
			/// target limit level; the focus comes from the passed icon, not from owned counts.
			/// </summary>
			public void SetUpModeMiracleSenseLack(PlayerCostumeInfo playerCostumeInfo, int targetCostumeLimitLevel, MensHeartIcon icon, ScrollViewMensHeartLeft.OnChangeCurrentNoCostumeDelegate onChangeCurrentNoDelegate)
			{
				DialogType type = DialogType.MIRACLE_SENSE_LACK;
				defaultBase.SetActive(false);
				lackBase.SetActive(true);
				scrollViewLack.OnChangeCurrentNoCostumeFunction = onChangeCurrentNoDelegate;
				List<MasterCostumeLimitLevelup> list = new List<MasterCostumeLimitLevelup>();
				foreach (MasterCostumeLimitLevelup item in DataManager.MasterData.MasterCostumeLimitLevelup)
				{
					// Keeps rows that match both the costume and the target limit level; a costume
					// with no such rows gives an empty filter list.
					if (item.Costume_id == playerCostumeInfo.CostumeInfo.CostumeId && item.Limit_level == targetCostumeLimitLevel)
					{
						list.Add(item);
					}
				}
				List<int> list2 = new List<int>();
				using (List<MasterCostumeLimitLevelup>.Enumerator enumerator2 = list.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						MasterCostumeLimitLevelup current = enumerator2.Current;
						list2.Add(current.Material_id);
					}
				}
				scrollViewLack.FilterMasterCostumeLimitIdList = list2;
				List<PlayerCostumeLimitMaterialInfo> list3 = new List<PlayerCostumeLimitMaterialInfo>(DataManager.PlayerData.CostumeLimitMaterialList);
				int num = 9999;
				using (List<MasterCostumeLimitLevelup>.Enumerator enumerator3 = list.GetEnumerator())
				{
					while (enumerator3.MoveNext())
					{
						MasterCostumeLimitLevelup row = enumerator3.Current;
						PlayerCostumeLimitMaterialInfo playerCostumeLimitMaterialInfo = list3.Find((PlayerCostumeLimitMaterialInfo obj) => (obj.CostumeLimitMaterialId == row.Material_id));
						if (playerCostumeLimitMaterialInfo == null)
						{
							Debug.Log.Error("targetData is null.");
							continue;
						}
						int num2 = 0;
						using (List<MasterCostumeLimitLevelup>.Enumerator enumerator4 = list.GetEnumerator())
						{
							while (enumerator4.MoveNext())
							{
								MasterCostumeLimitLevelup current2 = enumerator4.Current;
								if (current2.Material_id == row.Material_id)
								{
									num2 = current2.Count;
								}
							}
						}
						int num3 = playerCostumeLimitMaterialInfo.Count - num2;
						if (num3 < num)
						{
							num = num3;
						}
					}
				}
				scrollViewLack.PanelActivate(type, null, LevelUpMaterialConverter.ConvertLevelUpMaterialCategoryToInt(icon.Category), LevelUpMaterialConverter.ConvertLevelUpMaterialRarityToInt(icon.Rarity), playerCostumeInfo, targetCostumeLimitLevel);
			}
		}

		[Serializable]
		private class RightContainer
		{
			[SerializeField]
			private ScrollViewMusicList scrollViewMusicList;

			[SerializeField]
			private PlayerStatusBar playerStatusBar;

			internal void SetScrollViewVisiblity(bool visible)
			{
				if (visible)
				{
					scrollViewMusicList.CachedWidget_.alpha = 1f;
				}
				else
				{
					scrollViewMusicList.CachedWidget_.alpha = 0f;
				}
			}

			/// <summary>
			/// Activates the music list for the mode and initializes the status bar.
			/// </summary>
			public void SetUp(DialogType type)
			{
				scrollViewMusicList.PanelActivate(type);
				playerStatusBar.Initialize();
			}

			public void ChangeTarget(PlayerAvatarLevelupMaterialInfo data)
			{
				scrollViewMusicList.ChangeTargetData(data);
			}

			public void ChangeTarget(PlayerCostumeLimitMaterialInfo data)
			{
				scrollViewMusicList.ChangeTargetData(data);
			}

			/// <summary>
			/// The music list reports through this callback whether it found anything, and the
			/// dialog uses that to toggle the play button.
			/// </summary>
			public void SetScrollViewFoundChangeAction(Action<bool> func)
			{
				scrollViewMusicList.FoundChangeAction = func;
			}

			public void OnClickPlayButton()
			{
				scrollViewMusicList.SetMusicSelectSceneParameter();
			}
		}

		[Serializable]
		private class FooterContainer
		{
			[SerializeField]
			private GameObject container;

			[SerializeField]
			private UILabel requireLabel;

			[SerializeField]
			private UILabel haveLavel;

			[SerializeField]
			private GameObject lackGalText;

			public bool Valid()
			{
				if (container == null)
				{
					Debug.Log.Error("container is not set.");
					return false;
				}
				if (requireLabel == null)
				{
					Debug.Log.Error("requireLabel is not set.");
					return false;
				}
				if (haveLavel == null)
				{
					Debug.Log.Error("haveLavel is not set.");
					return false;
				}
				if (lackGalText == null)
				{
					Debug.Log.Error("lackGalText is not set.");
					return false;
				}
				return true;
			}

			/// <summary>
			/// The red have label and the lack text follow the same shortfall. Example: require 500
			/// and have 300 shows the lack text with 300 in red; require 0 and have 0 hides the
			/// text and leaves the label white.
			/// </summary>
			public void SetUp(bool isVisible, int requireNumber, int haveNumber)
			{
				SetVisible(isVisible);
				SetRequireLabelText(requireNumber);
				SetHaveLabelText(haveNumber, requireNumber);
				bool isVisible2 = false;
				if (requireNumber > haveNumber)
				{
					isVisible2 = true;
				}
				SetVisibleLackGalText(isVisible2);
			}

			private void SetVisible(bool isVisible)
			{
				container.SetActive(isVisible);
			}

			private void SetRequireLabelText(int requireNumber)
			{
				// The #,0 format adds group separators, so 12345 shows as 12,345 under a culture
				// that groups with commas.
				requireLabel.text = $"{requireNumber:#,0}";
			}

			private void SetHaveLabelText(int haveNumber, int requireNumber)
			{
				haveLavel.text = $"{haveNumber:#,0}";
				if (haveNumber < requireNumber)
				{
					haveLavel.color = Color.red;
				}
				else
				{
					haveLavel.color = Color.white;
				}
			}

			private void SetVisibleLackGalText(bool isVisible)
			{
				lackGalText.SetActive(isVisible);
			}
		}

		protected override void OnAwake()
		{
			// Recorded on wake so that closing can tell whether a BGM was playing when the dialog
			// appeared.
			pastBgmCueName_ = MainSoundManager.Instance_.GetPlayingBGM();
			base.OnAwake();
		}

		public override void OnCreate()
		{
			// Keeps the lists transparent until OnOpened makes them visible.
			SetScrollViewVisiblity(false);
		}

		public override void OnOpened()
		{
			base.OnOpened();
			SetScrollViewVisiblity(true);
			// openTime_ and isOpened_ together gate OnClickClose.
			openTime_ = Time.realtimeSinceStartup;
			isOpened_ = true;
		}

		private void SetScrollViewVisiblity(bool visible)
		{
			leftContainer.SetScrollViewVisiblity(visible);
			rightContainer.SetScrollViewVisiblity(visible);
		}

		/// <summary>
		/// Detail mode hides the footer with zero amounts. The right list is set up and its
		/// callback wired before the left list is activated, so any selection the left list reports
		/// reaches a prepared right list.
		/// </summary>
		public void SetUpModeDetail(FocusMaterialType focusType)
		{
			DialogType type = DialogType.DETAIL;
			ChangeLabel(type);
			headerContainer.SetTypeOfHeader(type);
			rightContainer.SetUp(type);
			rightContainer.SetScrollViewFoundChangeAction(FoundAction);
			leftContainer.SetUpModeDetail(OnChangeCurrentNoLeftScrollView, focusType);
			footerContainer.SetUp(false, 0, 0);
		}

		public void SetUpModeLack(PlayerAvatarInfo playerAvatarInfo)
		{
			DialogType type = DialogType.LACK;
			ChangeLabel(type);
			headerContainer.SetTypeOfHeader(type);
			rightContainer.SetUp(type);
			rightContainer.SetScrollViewFoundChangeAction(FoundAction);
			leftContainer.SetUpModeLack(playerAvatarInfo, OnChangeCurrentNoLeftScrollView);
			// The footer compares the avatar level's Levelup_money with the player's GalCount.
			footerContainer.SetUp(true, playerAvatarInfo.MasterAvatarLevel.Levelup_money, DataManager.PlayerData.PlayerInfo.GalCount);
		}

		public void SetUpModeMiracleSense(FocusMaterialType focusType)
		{
			DialogType type = DialogType.MIRACLE_SENSE;
			ChangeLabel(type);
			headerContainer.SetTypeOfHeader(type);
			rightContainer.SetUp(type);
			rightContainer.SetScrollViewFoundChangeAction(FoundAction);
			leftContainer.SetUpModeMiracleSense(OnChangeCurrentNoLeftCostumeScrollView, focusType);
			footerContainer.SetUp(false, 0, 0);
		}

		public void SetUpModeMiracleSenseLack(PlayerCostumeInfo playerCostumeInfo, int targetCostumeLimitLevel, MensHeartIcon icon)
		{
			DialogType type = DialogType.MIRACLE_SENSE_LACK;
			ChangeLabel(type);
			headerContainer.SetTypeOfHeader(type);
			rightContainer.SetUp(type);
			rightContainer.SetScrollViewFoundChangeAction(FoundAction);
			leftContainer.SetUpModeMiracleSenseLack(playerCostumeInfo, targetCostumeLimitLevel, icon, OnChangeCurrentNoLeftCostumeScrollView);
			// The required money comes from the first MasterCostumeLimitMoney row that matches the
			// target limit level and the costume's rarity; with no match it stays 0, so the footer
			// shows no shortage.
			int num = 0;
			foreach (MasterCostumeLimitMoney item in DataManager.MasterData.MasterCostumeLimitMoney)
			{
				if (item.Limit_level == targetCostumeLimitLevel && item.Rarity == playerCostumeInfo.MasterCostume.Rarity)
				{
					num = item.Money;
					break;
				}
			}
			footerContainer.SetUp(true, num, DataManager.PlayerData.PlayerInfo.GalCount);
		}

		/// <summary>
		/// The play button and the flash sprite follow whether the music list found anything.
		/// </summary>
		private void FoundAction(bool isFound)
		{
			goGameButton.isEnabled = isFound;
			flashSprite_.cachedGameObject.SetActive(isFound);
		}

		private void OnChangeCurrentNoLeftScrollView(PlayerAvatarLevelupMaterialInfo data, bool isFirstChange)
		{
			// The first selection is silent, and later ones play the slide sound.
			if (!isFirstChange)
			{
				MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide, null);
			}
			rightContainer.ChangeTarget(data);
		}

		private void OnChangeCurrentNoLeftCostumeScrollView(PlayerCostumeLimitMaterialInfo data, bool isFirstChange)
		{
			if (!isFirstChange)
			{
				MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide, null);
			}
			rightContainer.ChangeTarget(data);
		}

		/// <summary>
		/// Avatar modes and costume limit modes use separate localization keys; INVALID leaves the
		/// labels as they are.
		/// </summary>
		private void ChangeLabel(DialogType type)
		{
			if (type == DialogType.DETAIL || type == DialogType.LACK)
			{
				rightTitleLabel_.text = Localization.Get("Avatar_MensHeart_GetMusic");
				leftTitleLabel_.text = Localization.Get("Avatar_MensHeart");
				leftInsufficientTitleLabel_.text = Localization.Get("Avatar_MensHeart_Insufficient");
			}
			else if (type == DialogType.MIRACLE_SENSE || type == DialogType.MIRACLE_SENSE_LACK)
			{
				rightTitleLabel_.text = Localization.Get("Costume_MiracleSense_GetMusic");
				leftTitleLabel_.text = Localization.Get("Costume_MiracleSense");
				leftInsufficientTitleLabel_.text = Localization.Get("Costume_MiracleSense_Insufficient");
			}
		}

		public void OnClickPlayButton()
		{
			// Lets the music list set the music select scene parameter before the fade to the
			// MusicSelectRotate display.
			rightContainer.OnClickPlayButton();
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicSelectRotate, Color.black, false, null);
		}

		public override void OnClickClose()
		{
			// Closes only after OnOpened has run and more than 0.3 seconds have passed. Example: a
			// click 0.2 seconds after opening does nothing.
			float num = Time.realtimeSinceStartup - openTime_;
			if (isOpened_ && !(num <= 0.3f))
			{
				OnCloseEndAction = delegate
				{
					// Only when a BGM was playing at wake does the close end call
					// StopAllDuringDLBGM.
					if (!string.IsNullOrEmpty(pastBgmCueName_))
					{
						MainSoundManager.Instance_.StopAllDuringDLBGM();
					}
				};
				base.OnClickClose();
			}
		}
	}
}
