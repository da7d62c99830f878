/*
 * Runs the avatar detail screen. On activation it waits for voice assets, sets the background,
 * shows the avatar, then builds a CostumeSkillMotionSetter and loads the common dance and per-slot
 * costume skill motions. On completion it opens first-time popups and fills the status plate,
 * talk, menu and owned-gal views. Button handlers play a sound effect and either open a dialog or
 * fade to another display. A successful talk raises the result dialog above the screen by moving
 * layers and panel depths, and ResetAvatarLvelUpDepth undoes this when that dialog closes or the
 * screen deactivates.
 */
namespace Valdezo.Scene.Avatar.AvatarDetail
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Valdezo;
	using Valdezo.Debug;
	using Valdezo.Dialog;
	using Valdezo.Dialog.Avatar;
	using Valdezo.Dialog.Theater;
	using Valdezo.NGUIExtendTools;
	using Valdezo.Scene.Avatar;
	using Valdezo.Scene.CommonUI;
	using Valdezo.Scene.Review;
	using Valdezo.Utility;
	using DG.Tweening;
    using Valdezo.Avatar;
    using Valdezo.Avatar.AvatarBehaviourCondition;
    using Valdezo.Data;
    using Valdezo.AvatarRenderTexture;
    using Valdezo.EventScript;
    using Valdezo.ModelAssetBundleLoader;
    using Valdezo.ModelAssetBundleLoader.InGame;
    using static Valdezo.ModelAssetBundleLoader.InGame.InGameInfomationContiner;

	/// <summary>
	/// Implements AvatarMenuImpl so that avatarMenu, whose callback is set in Start, can call the
	/// OnClick* handlers below.
	/// </summary>
	public sealed class AvatarDetailDisplay : AvatarDisplayBase, AvatarMenuImpl
	{
		protected override GameManager.Displays Displays_
		{
			get
			{
				return GameManager.Displays.Avatar_Detail;
			}
		}

		[SerializeField]
		private AvatarMenu avatarMenu;

		[SerializeField]
		private UIPanel AvatarStatusPlateParentPanel;

		[SerializeField]
		private AvatarStatusPlate avatatStatusPlate;

		[SerializeField]
		private AvatarTalk avatarTalk;

		[SerializeField]
		private HaveGalContainer haveGalContainer;

		/// <summary>
		/// Result of JudgmentTalkDialogType: OK opens the talk dialog, and NG opens the heart
		/// detail dialog in lack mode.
		/// </summary>
		protected enum TalkDialogType
		{
			OK,
			NG
		}

		/// <summary>
		/// Non-null from the moment AvatarTalkLevelUpSuccessCallback opens the result dialog until
		/// OnAvatarTalkResultDialogClose clears it. OnDeactivateStart uses it to decide whether to
		/// cancel that dialog and wait for it.
		/// </summary>
		private AvatarTalkResultDialog avatarTalkResultDialog;

		/// <summary>
		/// Captured once in OnAwake so that ResetAvatarStatusPlateDepth can restore the plate after
		/// the talk result flow has raised it.
		/// </summary>
		private int avatarStatusPlateParentPanelDefaultDepth;

		private static readonly string KEY_OF_FAVORITE_NOTIFICAtiON = "Avatar_Favorite_Notification_Format";

		/// <summary>
		/// Assigned only by OnDeactivateStart, so that closing the result dialog can signal the
		/// waiting coroutine. It is null otherwise, and a normal close then calls nothing extra.
		/// </summary>
		private Action OnAvatarTalkResultDialogCloseEnd;

		/// <summary>
		/// Holds DialogsManager's minimum panel depth from before it is lifted to 100 for the talk
		/// result. ResetAvatarLvelUpDepth writes it back.
		/// </summary>
		private int defaultDialogMinimumDepth;

		/// <summary>
		/// Set when script Script_151 ends while dialogs are open, so the review popup is opened
		/// later by OnCloseDialogCommon or the favorite notification. It is cleared on each
		/// activation.
		/// </summary>
		private bool needDispReview;

		#region SR衣装のモーション
        /// <summary>
        /// 親
        /// </summary>
		private AvatarParent targetAvatarParent_ = null;
		/// <summary>
		/// SRモーション用処理
		/// </summary>
		private CostumeSkillMotionSetter skillMotionSetter_ = null;

		/// <summary>
		/// Per-slot flags recording whether the equipped costume has a MasterCostumeSkill row.
		/// LoadCostumeSkillMotion sets them.
		/// </summary>
		private bool isExistSkillHeadCostume_ = false;
		private bool isExistSkillBodyCostume_ = false;
		private bool isExistSkillShoeCostume_ = false;
		
		/// <summary>
		/// Blocks SRMotionStart from starting an overlapping motion. It is set only when a motion
		/// coroutine starts, and cleared by SRMotionStop and at activation.
		/// </summary>
		private bool isSrMotionPlaying = false;

		protected override void OnAwake()
		{
			base.OnAwake();
			avatarStatusPlateParentPanelDefaultDepth = AvatarStatusPlateParentPanel.depth;
		}

		private void SetAvatarStatusPlateDepth(int targetDepth)
		{
			AvatarStatusPlateParentPanel.depth = targetDepth;
			// The plate's own panels are set relative to the parent panel's depth just assigned,
			// so the parent must be set first.
			avatatStatusPlate.SetPanelDepth(AvatarStatusPlateParentPanel.depth);
		}

		private void ResetAvatarStatusPlateDepth()
		{
			SetAvatarStatusPlateDepth(avatarStatusPlateParentPanelDefaultDepth);
		}

		/// <summary>
		/// SRモーション実行
		/// </summary>
		public void SRMotionStart()
		{
			// Returns early while a motion is playing. Otherwise it restarts the avatar's time
			// progress and turns on the static SR facial flag before knowing whether any slot
			// qualifies; the flag is turned off again at the end if none does.
			if (isSrMotionPlaying) return;
			int mortionType = -1;
			List<int> canPlayables = new List<int>();

			if(targetAvatarParent_ != null)
			{
				targetAvatarParent_.timeProgress = 0.0f;
				AvatarParent.IsSRFacial = true;
			}

			//頭
			if(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.HeadCostumeInfo != null)
			{
				// Each equipped slot is looked up in MasterCostume by costume id. Only SR-rarity
				// costumes become candidates, with codes 0 for head, 1 for body and 2 for foot. A
				// missing costume row or a null slot adds nothing.
				var costume = DataManager.MasterData.MasterCostume.Find( obj => obj.Costume_id == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.HeadCostumeInfo.CostumeId );
				if( costume != null )
				{
					if( costume.Rarity == RarityConverter.ConvertIntFromRarity( Rarity.SR ) )
					{
						canPlayables.Add(0);
					}
				}
			}
			//体
			if(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.BodyCostumeInfo != null)
			{
				var costume = DataManager.MasterData.MasterCostume.Find( obj => obj.Costume_id == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.BodyCostumeInfo.CostumeId );
				if( costume != null )
				{
					if( costume.Rarity == RarityConverter.ConvertIntFromRarity( Rarity.SR ) )
					{
						canPlayables.Add(1);
					}
				}
			}
			//足
			if(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.FootCostumeInfo != null)
			{
				var costume = DataManager.MasterData.MasterCostume.Find( obj => obj.Costume_id == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.FootCostumeInfo.CostumeId );
				if( costume != null )
				{
					if( costume.Rarity == RarityConverter.ConvertIntFromRarity( Rarity.SR ) )
					{
						canPlayables.Add(2);
					}
				}
			}

			if(canPlayables.Count > 0)
			{
				// Random.Range with int arguments excludes the upper bound, so the index lies in
				// [0, Count). For example, with SR head and foot the list is {0, 2}, Range(0, 2)
				// gives 0 or 1, and the motion is HEAD or LEG.
				mortionType = canPlayables[UnityEngine.Random.Range(0, canPlayables.Count)];
			}
			
			// mortionType stays -1 when there are no candidates, so none of the three branches
			// runs and isSrMotionPlaying stays false.
			if(mortionType == 0)
			{
				StartCoroutine(skillMotionSetter_.PlaySRMotion(CostumePosition.HEAD));
				isSrMotionPlaying = true;
			}
			else if(mortionType == 1)
			{
				StartCoroutine(skillMotionSetter_.PlaySRMotion(CostumePosition.BODY));
				isSrMotionPlaying = true;
			}
			else if(mortionType == 2)
			{
				StartCoroutine(skillMotionSetter_.PlaySRMotion(CostumePosition.LEG));
				isSrMotionPlaying = true;
			}

			if( isSrMotionPlaying )
			{
				// The avatar manager's script handle is started only while a motion plays.
				// OnEndCostumeSkillMotion stops it.
				CommonUIManager.Instance_.AvatarManager_.StartScriptHandle();
			}
			else
			{
				AvatarParent.IsSRFacial = false;
			}
		}

		private void SRMotionStop()
		{
			isSrMotionPlaying = false;

			// Restores the setter's animator controller, re-enables action facials and resets time
			// progress. It is called from the end-of-motion callback and from OnPlayScriptPrevious
			// when a motion is still running.
			skillMotionSetter_.ReSetAnimatorController();
			targetAvatarParent_.isActionFacial_ = true;
			targetAvatarParent_.timeProgress = 0.0f;
			AvatarParent.IsSRFacial = false;
		}
		
		/// <summary>
		/// SRモーション終了コールバック
		/// </summary>
		public void OnEndCostumeSkillMotion()
		{
			// Registered in OnActivateStart as the setter's onEndCostumeSkillAction_. After
			// stopping the motion and the script handle, it puts the avatar back into the detail
			// wait mode.
			SRMotionStop();
			CommonUIManager.Instance_.AvatarManager_.StopScriptHandle();
			CommonUIManager.Instance_.AvatarManager_.WaitModeStart(AvatarWaitMotionManager.WaitType.AvatarDetail);
		}

		/// <summary>
		/// Loads head, body and shoe motions one after another, and only for slots whose costume id
		/// has a MasterCostumeSkill row. Each loader is initialised, then awaited, then
		/// InitailizeCostumeSkill is called for that position. It needs skillMotionSetter_ to be
		/// built first, which OnActivateStart does.
		/// </summary>
		private IEnumerator LoadCostumeSkillMotion(LoadModelIdTuple tuple)
		{
			//各衣装のモーションロード
			var avatarInfo = Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarModelInfomations.Instance.GetCharacterModelInfomation(tuple.masterAvatarId_);

			var headSkill = DataManager.MasterData.MasterCostumeSkill.Find(x => x.Costume_id == tuple.headCostumeMasterId_);
			isExistSkillHeadCostume_ = headSkill != null;
			if( isExistSkillHeadCostume_ )
			{
				skillMotionSetter_.headOutGameSRMotionLoader_.Initialize();
				yield return StartCoroutine(skillMotionSetter_.headOutGameSRMotionLoader_.LoadCostumeSkillMotion(tuple.headCostumeMasterId_, avatarInfo));
				skillMotionSetter_.InitailizeCostumeSkill(CostumePosition.HEAD);
			}
			
			var bodySkill = DataManager.MasterData.MasterCostumeSkill.Find(x => x.Costume_id == tuple.bodyCostumeMasterId_);
			isExistSkillBodyCostume_ = bodySkill != null;
			if( isExistSkillBodyCostume_ )
			{
				skillMotionSetter_.bodyOutGameSRMotionLoader_.Initialize();
				yield return StartCoroutine(skillMotionSetter_.bodyOutGameSRMotionLoader_.LoadCostumeSkillMotion(tuple.bodyCostumeMasterId_, avatarInfo));
				skillMotionSetter_.InitailizeCostumeSkill(CostumePosition.BODY);
			}
			
			var shoeSkill = DataManager.MasterData.MasterCostumeSkill.Find(x => x.Costume_id == tuple.shoeCostumeMasterId_);
			isExistSkillShoeCostume_ = shoeSkill != null;
			if( isExistSkillShoeCostume_ )
			{
				skillMotionSetter_.shoeOutGameSRMotionLoader_.Initialize();
				yield return StartCoroutine(skillMotionSetter_.shoeOutGameSRMotionLoader_.LoadCostumeSkillMotion(tuple.shoeCostumeMasterId_, avatarInfo));
				skillMotionSetter_.InitailizeCostumeSkill(CostumePosition.LEG);
			}
		}
		#endregion

		public override IEnumerator OnDeactivateStart()
		{
            // Stops voice playback and clears the static SR facial flag before the screen leaves.
            MainSoundManager.Instance_.StopVoice(true);

			AvatarParent.IsSRFacial = false;

            // If a talk result dialog is open, it installs a close signal, restores depths and
            // cancels the window. OnAvatarTalkResultDialogClose runs the depth reset again and
            // then fires the signal.
            if (avatarTalkResultDialog != null)
			{
				bool closeEnd = false;
				OnAvatarTalkResultDialogCloseEnd = delegate
				{
					closeEnd = true;
				};
				ResetAvatarLvelUpDepth();
				avatarTalkResultDialog.CancelWidnow();
				// If the close callback already ran inside CancelWidnow, closeEnd is true and no
				// frame is waited. Otherwise the coroutine yields each frame until it runs.
				if (!closeEnd)
				{
					do
					{
						yield return null;
					}
					while (!closeEnd);
				}
				OnAvatarTalkResultDialogCloseEnd = null;
			}
		}

		public override IEnumerator OnDeactivateComplete()
		{
			// The setter exists only after a completed activation, so it is released if present
			// and the field is nulled.
			if( skillMotionSetter_ != null )
			{
				skillMotionSetter_.Release();
				skillMotionSetter_ = null;
			}
			yield break;
		}
		private void ResetMarquee(int panelDepth)
		{
			// Only panelDepth varies between calls: 3 for the normal screen, and the result
			// dialog's top depth while the talk result is shown.
			Marquee_.resetMarqueeFrame(new Vector4(0f, 969f, 1920f, 112f), new Vector3(0.75f, 0.2f, 0.8f), 340f, 1266f, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.FadeInFadeOut, panelDepth, 10, 34);
		}

		/// <summary>
		/// Returns one localized voice file name per MasterAvatar entry, formatted with its avatar
		/// id, but only when IsOpenSecretTwenty is true; otherwise it returns an empty array. For
		/// example, 3 avatars with the feature open give 3 names.
		/// </summary>
		private string[] GetSecretTwentyVoiceFileNames()
		{
			var fileNameList = new List<string>();

			for (int i = 0; i < DataManager.MasterData.MasterAvatar.Count; i++)
			{
				if (SecretTwentyUtility.IsOpenSecretTwenty())
				{
					fileNameList.Add(string.Format(Localization.Get("Avatar_SecretTwenty_Voice_Key"), DataManager.MasterData.MasterAvatar[i].Avatar_id));
				}
			}

			return fileNameList.ToArray();
		}

		public override IEnumerator OnActivateStart()
        {
			// アバター音声のダウンロード完了まで待機
			var isDownLoadCompleted = false;
			// The download reports completion through the callback, and the loop below polls that
			// flag once per frame.
			Singleton<AssetDownloadManager>.Instance.Download(() =>
			{
				isDownLoadCompleted = true;
			}, DownloadShow.Full, DownloadType.Asset
				, true
				, null
				, GetSecretTwentyVoiceFileNames());

			while (!isDownLoadCompleted)
			{
				yield return null;
			}

			ResetMarquee(3);
			needDispReview = false;

			// The voice library diff is searched and saved before the avatar is shown.
			yield return StartCoroutine(CommonUIManager.Instance_.AvatarManager_.avatarVoiceLibraryManager.SearchAndSaveDiffDataCoroutine());

			//背景
			yield return StartCoroutine(displayManager_.SetBackgroundByAvatar());

			// Collects the equipped head, body and foot costume ids and the master avatar id. The
			// model lookup and LoadCostumeSkillMotion both use them.
			var targetAvatarInfo = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo;

			var tuple = new LoadModelIdTuple();
			tuple.headCostumeMasterId_ = targetAvatarInfo.HeadCostumeInfo.CostumeId;
			tuple.bodyCostumeMasterId_ = targetAvatarInfo.BodyCostumeInfo.CostumeId;
			tuple.shoeCostumeMasterId_ = targetAvatarInfo.FootCostumeInfo.CostumeId;
			tuple.masterAvatarId_ = targetAvatarInfo.MasterAvatar.Avatar_id;
			
			//アバター表示
			yield return StartCoroutine(Singleton<EventManager2>.Instance.ShowAvatarFromPlayerAvatarId(targetAvatarInfo.AvatarInfo.PlayerAvatarId, null));
			
			// SRモーション初期化
			targetAvatarParent_ = AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(tuple.masterAvatarId_);
			// The setter wraps the AvatarParent fetched by master avatar id once the avatar has
			// been shown, so the show call must finish first.
			skillMotionSetter_ = new CostumeSkillMotionSetter(targetAvatarParent_);

			// The common dance object is loaded with DanceType.Dance before the per-costume
			// motions that depend on the setter.
			var info = new InGameMusicInfomation();
			info.danceType_ = DanceType.Dance;
			yield return StartCoroutine(skillMotionSetter_.commonDanceControlelrLoader_.LoadCommonDanceObject(info));
			
			yield return StartCoroutine(this.LoadCostumeSkillMotion(tuple));
			
			// The end callback is wired only after all motions have loaded, and the playing flag
			// is reset for this activation.
			skillMotionSetter_.onEndCostumeSkillAction_ = OnEndCostumeSkillMotion;

			isSrMotionPlaying = false;
		}

		public override IEnumerator OnActivateComplete()
		{
            // First-time popups are opened before the views are filled. The returned flag is
            // ignored here.
            OpenFirstDialog();
            SetUp();
            yield break;
		}

		public override void OnScriptEnd(int scriptId)
		{
			// When this script ends, the review popup opens at once, or is deferred through
			// needDispReview while dialogs are open.
			if (scriptId == AvatarBehaviourConst.Script_151)
			{
				if (IsOpenDialogs())
				{
					needDispReview = true;
				}
				else
				{
					OpenReviewPopup();
				}
			}
		}

		protected override void Start()
		{
			base.Start();
			avatarMenu.AvatarMenuCallback = this;
			avatatStatusPlate.onClickFavorite = OnClickFavorite;
			avatatStatusPlate.onClickProfile = OnClilckProfile;
		}

		private void SetUp()
		{
			// Also re-run after the talk result dialog closes, so the views pick up refreshed
			// avatar data.
			avatatStatusPlate.SetUpViews(AvatarSceneManager.targetAvatarData);
			avatarTalk.SetUp(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo, OnClickTalk);
			avatarMenu.SetUp();
			haveGalContainer.SetUp();
			// Records a browse history entry the first time this avatar's detail is viewed.
			if (BrowseUtility.IsNew(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId, Browse.Avatar))
			{
				BrowseUtility.AddHistory(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId, Browse.Avatar);
			}
		}

		public void OnClickFavorite()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
			ApiFavoriteStart();
		}

		private void OnAvatarFavoriteFirstDialogClose()
		{
			ShowFavoriteDialog();
		}

		private void ApiFavoriteStart()
		{
			RequestHomeSetfavoriteavatar requestHomeSetfavoriteavatar = new RequestHomeSetfavoriteavatar();
			requestHomeSetfavoriteavatar.PlayerAvatarId = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.PlayerAvatarId;
			// On success, OnApiSuccessSetAvatarFavorite refreshes the plate and shows the dialog
			// or the notification.
			Singleton<ApiManager>.Instance.HomeSetFavoriteavatar(requestHomeSetfavoriteavatar, OnApiSuccessSetAvatarFavorite);
		}

		private void OnApiSuccessSetAvatarFavorite()
		{
			avatatStatusPlate.SetUpViews(AvatarSceneManager.targetAvatarData);
			ShowFavoriteDialog();
		}

		private void ShowFavoriteDialog()
		{
			// On the first favorite, it opens an explanation dialog and saves the check flag. That
			// dialog's close handler calls ShowFavoriteDialog again, which then takes the
			// notification branch.
			if (!DataManager.UserPreference.AvatarFavoriteCheckFlag)
			{
				AvatarFavoriteFirstDialog avatarFavoriteFirstDialog = OpenDialog<AvatarFavoriteFirstDialog>(AvatarFavoriteFirstDialog.PREFAB_PATH, OnAvatarFavoriteFirstDialogClose);
				if (avatarFavoriteFirstDialog == null)
				{
					Log.Error("AvatarFavoriteFirstDialog open failed.");
				}
				DataManager.UserPreference.AvatarFavoriteCheckFlag = true;
				UserPreferenceUtility.Save(DataManager.UserPreference);
			}
			else
			{
				// If the localized format is missing or empty, an empty message is sent.
				string empty = string.Empty;
				string text = Localization.Get(KEY_OF_FAVORITE_NOTIFICAtiON);
				if (text != null && !text.Equals(string.Empty))
				{
					empty = string.Format(text, AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.MasterAvatar.Name);
				}
				CommonNotification_.SendNotification(empty, Notifier.NotifyIconType.Info);
				if (needDispReview)
				{
					OpenReviewPopup();
				}
			}
		}

		public void OnClilckProfile()
		{
			// Shares OnCloseDialogCommon so a deferred review popup can follow the profile dialog.
			CharacterProfileDialog characterProfileDialog = OpenDialog<CharacterProfileDialog>(CharacterProfileDialog.PREFAB_PATH, OnCloseDialogCommon);
			if (characterProfileDialog == null)
			{
				Log.Error("dialog is open failed.");
				return;
			}
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
			// SetUp runs only when the dialog opened.
			characterProfileDialog.SetUp(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.PlayerCharacterInfo.MasterCharacter.Character_id);
		}

		/// <summary>
		/// Common close handler. It opens the review popup if a script end was deferred while
		/// dialogs were open.
		/// </summary>
		private void OnCloseDialogCommon()
		{
			if (needDispReview)
			{
				OpenReviewPopup();
			}
		}

		public void OnCickDressUp()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.Avatar_DressUp, Color.black);
		}

		public void OnClickTalk()
		{
			// The talk dialog opens only when every required level-up material is held in
			// sufficient quantity. Otherwise the heart detail dialog shows what is lacking.
			TalkDialogType talkDialogType = JudgmentTalkDialogType();
			if (talkDialogType == TalkDialogType.OK)
			{
				// OpenDialog's result is checked for null, like the other callers.
				AvatarTalkToGirlDialog avatarTalkToGirlDialog = OpenDialog<AvatarTalkToGirlDialog>(AvatarTalkToGirlDialog.PREFAB_PATH, OnCloseDialogCommon);
				if (avatarTalkToGirlDialog == null)
				{
					Log.Error("AvatarTalkToGirlDialog open failed.");
					return;
				}
				avatarTalkToGirlDialog.SetUp(AvatarTalkLevelUpSuccessCallback);
				MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
			}
			else if (talkDialogType == TalkDialogType.NG)
			{
				OpenDialog<AvatarMensHeartDetailDialog>(AvatarMensHeartDetailDialog.PREFAB_PATH, OnCloseDialogCommon).SetUpModeLack(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo);
				MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
			}
		}

		private void AvatarTalkLevelUpSuccessCallback(AvatarTalkToGirlDialog dialog)
		{
            // Saves the last-talk record before the result flow starts.
            ConditionAvatarTalkDayAfter.Instance.SaveLastTalk(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId);

			dialog.CloseSetUp();
			// The talk dialog is closed and data refreshed only after the voice library diff save
			// completes. The result dialog is then opened with the last OpenDialog argument set to
			// false.
			CommonUIManager.Instance_.AvatarManager_.avatarVoiceLibraryManager.SearchAndSaveDiffData(delegate
			{
				dialog.OnClickClose();
				AvatarSceneManager.targetAvatarData.Reflesh(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.PlayerAvatarId);
				avatarTalkResultDialog = OpenDialog<AvatarTalkResultDialog>(AvatarTalkResultDialog.PREFAB_PATH, OnAvatarTalkResultDialogClose, false);
				if (avatarTalkResultDialog == null)
				{
					Log.Error("avatarTalkResultDialog is failed opened.");
				}
				else
				{
					// Stacks the screen for the result. The result dialog, the common UI and this
					// screen go to the Background layer, while the menu and marquee go to the UI
					// layer.
					NguiMisc.SetLayerRecursively(avatarTalkResultDialog.gameObject, LayerMask.NameToLayer("Background"));
					NguiMisc.SetLayerRecursively(CommonUIManager.Instance_.gameObject, LayerMask.NameToLayer("Background"));
					NguiMisc.SetLayerRecursively(Menu_.gameObject, LayerMask.NameToLayer("UI"));
					NguiMisc.SetLayerRecursively(Marquee_.gameObject, LayerMask.NameToLayer("UI"));
					CommonUIManager.Instance_.AvatarManager_.WaitModeStop();
					Menu_.MenuMoveForgroudDepth();
					int panelTopDepth = avatarTalkResultDialog.GetPanelTopDepth();
					// Depths are stacked above the dialog's top panel. For example, with a top
					// depth of 20 the plate gets 21, the avatar parent panel 22, the result parent
					// panel 23, and the marquee 20.
					SetAvatarStatusPlateDepth(panelTopDepth + 1);
					NguiMisc.SetLayerRecursively(CachedGameObject_, LayerMask.NameToLayer("Background"));
					CommonUIManager.Instance_.SetAvatarParentPanelDepth(panelTopDepth + 2);
					avatarTalkResultDialog.SetAvatarTalkResultParentPanelDepth(panelTopDepth + 3);
					avatarTalkResultDialog.SetUp(OnChangeStateAvatarTalkLevelUpSuccess, OnPlayScriptPrevious, SRMotionStart, avatatStatusPlate.ShineEffectStart, avatatStatusPlate.LevelUpEffect, avatatStatusPlate.RankUpEffect, avatatStatusPlate.CostumeBonusUpEffect);
					ResetMarquee(panelTopDepth);
					// Saves the dialog minimum depth before raising it to 100 while the result
					// dialog is shown.
					defaultDialogMinimumDepth = DialogsManager.Instance.DialogPanelMinimumDepth_;
					DialogsManager.Instance.DialogPanelMinimumDepth_ = 100;
				}
			});
		}

        private void OnPlayScriptPrevious()
        {
            // Stops a running SR motion before the result dialog plays its previous script.
            if (isSrMotionPlaying)
            {
                SRMotionStop();
            }
        }

		private void OnChangeStateAvatarTalkLevelUpSuccess(AvatarTalkResultDialog.ShowState nowState, AvatarTalkResultDialog.ShowState oldState)
		{
			// When the result dialog reaches a new episode or new secret-twenty state, the menu is
			// rebuilt and that button animates in at the plate panel's depth.
			if (nowState == AvatarTalkResultDialog.ShowState.NEW_EPISODE)
			{
				avatarMenu.SetUp();
				avatarMenu.EpisodeButtonIn(delegate
				{
				}, AvatarStatusPlateParentPanel.depth);
			}
			if (nowState == AvatarTalkResultDialog.ShowState.NEW_SECRETTWENTY)
			{
				avatarMenu.SetUp();
				avatarMenu.SecretTwentyButtonIn(delegate
				{
				}, AvatarStatusPlateParentPanel.depth);
			}
		}

		private void OnAvatarTalkResultDialogClose()
		{
			// Cleared first so that OnDeactivateStart no longer treats the dialog as open. The
			// deactivate signal is fired last, after the screen has been restored.
			avatarTalkResultDialog = null;
			CommonUIManager.Instance_.Avatar_.ResetScale();
			ResetAvatarLvelUpDepth();
			CommonUIManager.Instance_.AvatarManager_.WaitModeStart(AvatarWaitMotionManager.WaitType.AvatarDetail);
			SetUp();
			if (OnAvatarTalkResultDialogCloseEnd != null)
			{
				OnAvatarTalkResultDialogCloseEnd();
			}
		}

		private void ResetAvatarLvelUpDepth()
		{
			// Undoes the talk result stacking: menu and panel depths, plate depth, and button
			// states. This screen and the common UI return to the UI layer, while the background
			// panel is put back on the Background layer.
			Menu_.MenuMoveDefaultDepth();
			CommonUIManager.Instance_.ResetAvatarParentPanelDepth();
			ResetAvatarStatusPlateDepth();
			avatarMenu.EpisodeButtonReset();
			avatarMenu.SecretTwentyButtonReset();
			NguiMisc.SetLayerRecursively(CachedGameObject_, LayerMask.NameToLayer("UI"));
			NguiMisc.SetLayerRecursively(CommonUIManager.Instance_.gameObject, LayerMask.NameToLayer("UI"));
			NguiMisc.SetLayerRecursively(CommonUIManager.Instance_.BackgroundPanel.gameObject, LayerMask.NameToLayer("Background"));
			ResetMarquee(3);
			DialogsManager.Instance.DialogPanelMinimumDepth_ = defaultDialogMinimumDepth;
		}

		public void OnClickGetScecret()
		{
		}

		public void OnClickMenuButtonCommon()
		{
		}

		public void OnClickMensHeart()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.Avatar_MensHeart, Color.black);
		}

		public void OnClickEpisode()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.Avatar_EpisodeList, Color.black);
		}

		public void OnClickAppreciation()
		{
			// Shares OnCloseDialogCommon so a deferred review popup can follow.
			AvatarReplayCommingSoonDialog avatarReplayCommingSoonDialog = OpenDialog<AvatarReplayCommingSoonDialog>(AvatarReplayCommingSoonDialog.PREFAB_PATH, OnCloseDialogCommon);
			if (avatarReplayCommingSoonDialog == null)
			{
				Log.Error("AvatarReplayCommingSoonDialog is null.");
			}
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
		}

        public void OnClickSecret()
        {
            // While FirstPopup entry 28 is still new, only the coming-soon dialog opens. Otherwise
            // the secret screen opens, or the preparation popup if it is not open yet.
            if (BrowseUtility.IsNew(28, Browse.FirstPopup))
            {
                AvatarSecretComingSoonDialog avatarSecretComingSoonDialog = OpenDialog<AvatarSecretComingSoonDialog>(AvatarSecretComingSoonDialog.PREFAB_PATH, OnCloseDialogCommon);
                MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
                if (avatarSecretComingSoonDialog == null)
                {
                    Log.Error("AvatarSecretComingSoonDialog is null.");
                }
                return;
            }
            
            if (SecretTwentyUtility.IsOpenAvatarSecretTwenty())
            {
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.Avatar_Secret, Color.black);
                MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
            }
            else
            {
                SecretTwentyUtility.OpenPreparationPopup();
            }
        }

		public void OnClickMemories()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.Avatar_VoiceLibrary, Color.black);
		}

		/// <summary>
		/// Walks the level-up requirements, and any requirement needing more than the player holds
		/// gives NG. For example, requiring 5 of a material while holding 3 gives NG. A material
		/// the player has no record of is logged and skipped, and an empty list gives OK.
		/// </summary>
		private TalkDialogType JudgmentTalkDialogType()
		{
			bool flag = true;
			foreach (PlayerMasterAvatarLevelup masterAvatarLevelup in AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.MasterAvatarLevelupList)
			{
				PlayerAvatarLevelupMaterialInfo playerAvatarLevelupMaterialInfo = DataManager.PlayerData.AvatarLevelupMaterialList.Find((PlayerAvatarLevelupMaterialInfo obj) => obj.AvatarLevelupMaterialId == masterAvatarLevelup.MasterAvatarLevelup.Material_id);
				if (playerAvatarLevelupMaterialInfo == null)
				{
					Log.Error("material master is not find.");
				}
				else if (masterAvatarLevelup.MasterAvatarLevelup.Count > playerAvatarLevelupMaterialInfo.Count)
				{
					flag = false;
					break;
				}
			}
			if (flag)
			{
				return TalkDialogType.OK;
			}
			return TalkDialogType.NG;
		}

        private bool OpenFirstDialog()
        {
            var isOpenedAdioWindow = false;
            // Once FirstPopup entry 5 has been browsed, the secret-twenty first popup is requested
            // with the common close handler.
            if (!BrowseUtility.IsNew(5, Browse.FirstPopup))
            {
                // 特設ウィンドウ初回起動
                SecretTwentyUtility.OpenAvatarSecretTwentyFirstPopup(OnCloseDialogCommon);
            }

            // When entries 5 and 15 are both new, both are recorded and the become-friend popup is
            // created. The method returns true only if that popup was created.
            if (BrowseUtility.IsNew(5, Browse.FirstPopup) && 
                BrowseUtility.IsNew(15, Browse.FirstPopup))
            {
                BrowseUtility.AddHistory(15, Browse.FirstPopup);
                BrowseUtility.AddHistory(5, Browse.FirstPopup);

                AvatarCenterGirlBecomeFriendFirstPopup dialog = DialogsManager.CreateDialog<AvatarCenterGirlBecomeFriendFirstPopup>(AvatarCenterGirlBecomeFriendFirstPopup.PREFAB_PATH);
                if (dialog != null)
                {
                    MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
                    // 「はい」: to the invitation center, whichever close action follows
                    Action decided = () => GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.InvitationCenter, Color.black, false, null);

                    // The open call's callbacks start the dialog animation and set up the decided
                    // action with a null close action. The SetUp below then chooses the close
                    // action according to whether the secret-twenty feature is open.
                    dialog.OpenDialog(() =>
                    {
                        // アニメーション再生
                        dialog.StartDialogAnimation();

                    }, () => dialog.SetUp(decided, null), false);

                    if (!SecretTwentyUtility.IsOpenSecretTwenty())
                    {
                        dialog.SetUp(decided, () =>
                        {
                            OnCloseDialogCommon();
                        });
                    }
                    else
                    {
                        dialog.SetUp(decided, () =>
                        {
                            SecretTwentyUtility.OpenAvatarSecretTwentyFirstPopup(OnCloseDialogCommon);
                        });
                    }
                    isOpenedAdioWindow = true;
                }
                else
                {
                    Log.Error("dialog is null.");
                }
            }
            return isOpenedAdioWindow;
        }

		private void OpenReviewPopup()
		{
			// The review popup opens for route 409 only when ReviewRouteChecker reports that route
			// as completed.
			if (ReviewRouteChecker.Instance.CheckCompletedRoute(409))
			{
				ReviewRouteChecker.Instance.OpenReviewPopup(409, "Avatar_Detail", false);
			}
		}
	}
}
