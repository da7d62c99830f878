/*
 * Drives the screen shown after an avatar has changed costume: it loads a background stage or live
 * device-camera feed, shows the dressed avatar with head-tracking IK and touch camera control, and
 * plays costume skill motions on request. Activation runs in two phases: OnActivateStart loads a
 * random stage, the avatar, its shadow and its motions, then OnActivateComplete builds the UI,
 * camera input, device camera and the cycle of stages. The display switches between a landscape
 * layout (isOrient_ true, camera roll 0) and a portrait layout (camera rolled to 270 on Z), and
 * most handlers branch on that flag. Deactivation tears down IK, input and camera first, then
 * destroys loaded objects and resets state for the next visit.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Valdezo.Data;
using Valdezo.EventScript;
using Valdezo.AvatarRenderTexture;
using Valdezo.Utility;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.ModelAssetBundleLoader.OutGame.DressUpAfter;
using Valdezo.Scene.CommonUI;
using RootMotion.FinalIK;
using System;
using System.Collections.Generic;
using Valdezo.Avatar;

namespace Valdezo.Scene.Avatar.AvatarDressUpAfter
{
	public class AvatarDressUpAfterDisplay : AvatarDisplayBase
	{
		const string OrientText_ = "画面を\n縦にする";
		const string PortraitText_ = "画面を\n横にする";

		/// <summary>
		/// Static, so it is shared across instances; this class only reads it, in
		/// DressUpedMotionStart, where true selects the first-change script over the rarity-based
		/// ones.
		/// </summary>
		[System.NonSerialized]
		public static bool IsFirstChangeCostume = false;

		[SerializeField]
		private MotionBtnGroup motionButtonGroup;
		
		[SerializeField]
		private ContinueDressUpBtn continueDressUpBtn;

		[SerializeField]
		private MotionBtnGroup portratMotionButtonGroup_;

		[SerializeField]
		private UILabel continueDressUpBtnLabel_;

		[SerializeField]
		private UILabel screenChangeButtonLabel_;

		[SerializeField]
		private AlphaTweener portraitAlphaTweener_;

		[SerializeField]
		private AlphaTweener orientAlphaTweener_;

		[SerializeField]
		private UIWidget changeScreenButtonWidget_;

		[SerializeField]
		private UILabel flipXCameraTextureLabel_;

		[SerializeField]
		private UILabel flipYCameraTextureLabel_;

		[SerializeField]
		private GameObject flipXButtonParent_;

		[SerializeField]
		private GameObject flipYButtonParent_;

		private AvatarParent targetAvatarParent_ = null;
		private CostumeSkillMotionSetter skillMotionSetter_ = null;

		/// <summary>
		/// Set by LoadCostumeSkillMotion to record which costume slots have a skill entry in master
		/// data.
		/// </summary>
		private bool isExistSkillHeadCostume_ = false;
		private bool isExistSkillBodyCostume_ = false;
		private bool isExistSkillShoeCostume_ = false;

		//除法連動モーション再生中にモーション再生できないようにする
		private bool isSrMotionPlaying = false;

		private LookAtIK lookAtIk_ = null;
		private CameraMoveInput moveInput_ = null;
		private GameObject lookAtObj_ = null;

		/// <summary>
		/// Added on first use by loadStageObject and destroyed in OnDeactivateComplete, so each
		/// activation starts from a fresh loader.
		/// </summary>
		BGLoader bgLoader_ = null;
		/// <summary>
		/// Prefab instantiated under the avatar render camera in OnActivateComplete; the copy is
		/// kept in instantiateDeviveCameraObject_ and its DeviceCameraRender in
		/// deviceCameraRender_.
		/// </summary>
		public GameObject deviceCameraObject_ = null;
		GameObject instantiateDeviveCameraObject_ = null;
		DeviceCameraRender deviceCameraRender_ = null;
		/// <summary>
		/// True while a stage change is in progress; OnTapChangeStageButton ignores taps until the
		/// changeStage callback clears it.
		/// </summary>
		bool isLoadBg_ = false;

		private LimitAngleInfomation.LimitAngleInfoStruct currentLimitAngleInfo_;
		private DressUpAfterStageInfo.DressUpAfterStageInfoStruct currentStageInfo_;
		private BodyHeightType currentBodyHeightType_;
		private List<DressUpAfterStageInfo.DressUpAfterStageInfoStruct> stageList_;
		/// <summary>
		/// Position of currentStageInfo_ in stageList_; -1 means the list was missing or the
		/// current stage was not found, and stage switching is then disabled.
		/// </summary>
		private int currentStageInfoIndex_;

		/// <summary>
		/// Flipped on each touch end by ExecuteOpacueTween to alternate between hiding and showing
		/// the UI.
		/// </summary>
		bool isMenuEnable_ = true;

		/// <summary>
		/// True for the landscape layout and false for portrait; setPortraitSetting and
		/// setOrientationSetting assign it as their last step.
		/// </summary>
		bool isOrient_ = false;
		protected override GameManager.Displays Displays_ { get { return GameManager.Displays.Avatar_DressUpAfter; } }

		/// <summary>
		/// Non-null while an orientation change runs; the coroutine's end action clears it so a new
		/// change can start.
		/// </summary>
		Coroutine changeDirectionCroutine_;

		/// <summary>
		/// Resets per-visit state from OnDeactivateComplete. It calls setOrientationSetting(false),
		/// which writes moveInput_ and targetAvatarParent_, so it relies on an earlier activation
		/// having created both.
		/// </summary>
		private void InitializeParameter()
		{
			if (stageList_ != null)
			{
				stageList_.Clear();
			}

			if (moveInput_ != null)
			{
				moveInput_.isEnableTouch_ = true;
			}

			isLoadBg_ = false;

			isMenuEnable_ = true;

			currentStageInfoIndex_ = 0;

			// false puts the camera and labels back to landscape without showing the headers, menu
			// or landscape motion buttons.
			setOrientationSetting(false);

			targetAvatarParent_.transform.localPosition = Vector3.zero;

			Transform cameraTransform = AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.transform;
			cameraTransform.localRotation = Quaternion.identity;

			Transform cameraParentTransform = cameraTransform.parent;
			if (cameraParentTransform != null)
			{
				cameraParentTransform.localPosition = Vector3.zero;
			}
		}

		/// <summary>
		/// Each frame, touch camera control follows the menu: enabled only while the menu is shown
		/// and no menu dialog is open, disabled otherwise.
		/// </summary>
		private void Update()
		{
			if (skillMotionSetter_ != null)
			{
				// Advances the facial animation every frame, whether or not a skill motion is
				// playing.
				skillMotionSetter_.ExecuteCurrentFacialObjectUpdate(Time.deltaTime);//顔モーションを常に更新してみる
			}

			if (moveInput_ != null)
			{
				if (moveInput_.isEnableTouch_ == false)
				{
					if (CommonUIManager.Instance_.Menu_.MenuState_ == true && !isOpenMenuDialog())
					{
						moveInput_.isEnableTouch_ = true;
					}
				}
				else if (moveInput_.isEnableTouch_ == true)
				{
					if (CommonUIManager.Instance_.Menu_.MenuState_ == false || isOpenMenuDialog())
					{
						moveInput_.isEnableTouch_ = false;
					}
				}
				// Called every frame, after the enable check.
				moveInput_.InitPinchParam();
			}
		}

		/// <summary>
		/// Returns false when the dialog controller or its dialog is missing, so a missing dialog
		/// counts as closed.
		/// </summary>
		bool isOpenMenuDialog()
		{
			if (CommonUIManager.Instance_.MenuDialogController_ == null) return false;
			if (CommonUIManager.Instance_.MenuDialogController_.MenuDialog_ == null) return false;

			return CommonUIManager.Instance_.MenuDialogController_.MenuDialog_.IsShow;

		}

		/// <summary>
		/// Checks that the two required inspector references are set and logs the first one that is
		/// missing.
		/// </summary>
		private bool Valid()
		{
			if (motionButtonGroup == null)
			{
				Debug.Log.Error("motionButtonGroup is not set.");
				return false;
			}

			if (continueDressUpBtn == null)
			{
				Debug.Log.Error("continueDressUpBtn is not set.");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Runs the check only in the editor outside play mode and only while this object is
		/// active.
		/// </summary>
		private void OnValidate()
		{
			if (!Application.isPlaying && NGUITools.GetActive(this))
			{
				Valid();
			}
		}

		/// <summary>
		/// Toggles the avatar's shadow renderers; returns quietly when any link in the chain to the
		/// renderer array is missing or the array is empty.
		/// </summary>
		private void SetAvatarShadowRendererEnable(bool value)
		{
			if (targetAvatarParent_ == null) return;
			if (targetAvatarParent_.loader_ == null) return;
			if (targetAvatarParent_.loader_.scriptSetter_ == null) return;
			if (targetAvatarParent_.loader_.scriptSetter_.shadowRenderers_ == null) return;
			if (targetAvatarParent_.loader_.scriptSetter_.shadowRenderers_.Length <= 0) return;

			Renderer[] renderers = targetAvatarParent_.loader_.scriptSetter_.shadowRenderers_;

			if (renderers == null) return;

			foreach (Renderer renderer in renderers)
			{
				renderer.enabled = value;
			}
		}

		/// <summary>
		/// Hides the stage swap behind a black fade: fade out, load the stage, re-apply the current
		/// layout, fade in, then run endAction.
		/// </summary>
		private IEnumerator changeStage(Action endAction)
		{
			Tween tw = CommonUIManager.Instance_.Curtain_.FadeOutAnimation(Color.black);

			if (tw != null)
			{
				yield return tw.WaitForCompletion();
			}

			yield return StartCoroutine(loadStageObject(currentStageInfo_));

			// Re-applying the layout rescales a newly started device camera texture to the current
			// field of view; in landscape it also shows the headers and menu again.
			if (isOrient_)
			{
				setOrientationSetting(true);
			}
			else
			{
				setPortraitSetting();
			}

			tw = CommonUIManager.Instance_.Curtain_.FadeInAnimation(Color.black);
			if (tw != null)
			{
				yield return tw.WaitForCompletion();
			}

			if (endAction != null) endAction();
		}

		/// <summary>
		/// In portrait the render camera is rolled to 270 on Z, so the on-screen horizontal axis
		/// matches the texture's Y axis and this button flips Y instead of X.
		/// </summary>
		public void OnTapFlipXButton()
		{
			if(deviceCameraRender_!=null)
			{
				if (isOrient_)
				{
					deviceCameraRender_.FlipX();
				}
				else
				{
					deviceCameraRender_.FlipY();
				}
			}
		}

		/// <summary>
		/// Mirror of OnTapFlipXButton: flips Y in landscape and X in portrait.
		/// </summary>
		public void OnTapFlipYButton()
		{
			if(deviceCameraRender_!=null)
			{
				if (isOrient_)
				{
					deviceCameraRender_.FlipY();
				}
				else
				{
					deviceCameraRender_.FlipX();
				}
			}
		}

		/// <summary>
		/// Advances to the next stage and wraps around; with 5 stages and the index at 4, the index
		/// becomes 5, fails the bound and resets to 0.
		/// </summary>
		public void OnTapChangeStageButton()
		{
			if (currentStageInfoIndex_ <= -1) return;

			if (isLoadBg_ == true) return;
			isLoadBg_ = true;

			currentStageInfoIndex_++;
			currentStageInfoIndex_ = currentStageInfoIndex_ < stageList_.Count ? currentStageInfoIndex_ : 0;
			currentStageInfo_ = stageList_[currentStageInfoIndex_];
			StartCoroutine(changeStage(()=> 
			{
				isLoadBg_ = false;
			}));
		}

		/// <summary>
		/// Applies the stage's camera angle limits, then either starts a device camera feed or
		/// replaces the previous background with the stage's asset. Both callers pass
		/// currentStageInfo_, so the limit lookup and stageInfo refer to the same entry.
		/// </summary>
		private IEnumerator loadStageObject(DressUpAfterStageInfo.DressUpAfterStageInfoStruct stageInfo)
		{
			currentLimitAngleInfo_ = LimitAngleInfomation.Instance_.GetLimiAngleInfoStruct(currentStageInfo_.limitAngleInfoName_);

			if (moveInput_ != null)
			{
				moveInput_.SetLimitValue(currentLimitAngleInfo_, currentBodyHeightType_);

				moveInput_.InitPinchParam();
			}


			bool isDeviceCameraPlaying = false;
			// Stage names containing "DeviceCamera" select a live camera; the rest of the name is
			// parsed as the device number, so "DeviceCamera1" opens device 1.
			if (stageInfo.stageAssetName_.Contains("DeviceCamera"))
			{
				// Any exception, such as a non-numeric suffix or no camera renderer yet, is logged
				// and leaves isDeviceCameraPlaying false, so the method goes on to load the name
				// as an ordinary background.
				try
				{
					string numberStr = stageInfo.stageAssetName_.Replace("DeviceCamera", string.Empty);
					deviceCameraRender_.DestoryCameraTexture();
					deviceCameraRender_.StartCameraDevice(int.Parse(numberStr));
					isDeviceCameraPlaying = true;

					// Shadows are turned off over the camera feed and turned back on only after a
					// normal background loads.
					SetAvatarShadowRendererEnable(false);
				}
				catch (Exception e)
				{
					Dbg.Exception(e.Message);
				}
			}
			else if (deviceCameraRender_ != null)
			{
				deviceCameraRender_.DestoryCameraTexture();
			}

			// On the first call there is nothing to unload; on later calls the old background
			// object and its bundle are released and unused assets are unloaded before anything
			// new loads.
			if (bgLoader_ == null)
			{
				bgLoader_ = gameObject.AddComponent<BGLoader>();
			}
			else
			{
				if (bgLoader_.resultGameObject_ != null)
				{
					UnityEngine.Object.Destroy(bgLoader_.resultGameObject_);
				}
				bgLoader_.resultGameObject_ = null;
				bgLoader_.UnloadAssetBundleContiner();

				AsyncOperation aOperation = Resources.UnloadUnusedAssets();
				while (aOperation.isDone == false)
				{
					yield return null;
				}
			}

			// A camera stage needs no background object, so the method stops here after showing
			// the flip buttons.
			if (isDeviceCameraPlaying == true)
			{
				flipXButtonParent_.SetActive(true);
				flipYButtonParent_.SetActive(true);

				yield break;
			}
			else
			{
				flipXButtonParent_.SetActive(false);
				flipYButtonParent_.SetActive(false);
			}
			
			bgLoader_.Initialize(null);

			InGameInfomationContiner.InGameMusicInfomation infoBg = default(InGameInfomationContiner.InGameMusicInfomation); 

			infoBg.stageAssetName_ = stageInfo.stageAssetName_;

			// Whether the stage is an Ex stage decides the difficulty passed to SetModelPath.
			if(!stageInfo.isExStage_)
			{
				bgLoader_.SetModelPath(infoBg, Difficulty.Easy);
			}
			else
			{
				bgLoader_.SetModelPath(infoBg, Difficulty.Expert);
			}

			yield return StartCoroutine(bgLoader_.LoadStageBGObject(infoBg));

			// The stage's position, scale, rotation and render layer are applied only when loading
			// produced an object.
			if (bgLoader_.resultGameObject_ != null)
			{
				bgLoader_.resultGameObject_.transform.localPosition = stageInfo.postion_;
				bgLoader_.resultGameObject_.transform.localScale    = stageInfo.scale_;
				bgLoader_.resultGameObject_.transform.localRotation = Quaternion.Euler(stageInfo.eulerAngle_);
				NGUITools.SetLayer(bgLoader_.resultGameObject_, 15);
			}

			SetAvatarShadowRendererEnable(true);
		}

		/// <summary>
		/// Creates or re-enables the touch camera controller, points it at a look-at object level
		/// with the camera, and applies the angle limits for this avatar's body height.
		/// currentLimitAngleInfo_ must already be set by loadStageObject.
		/// </summary>
		private void initializeMoveInput(int avatarId)
		{

			if (moveInput_ == null)
			{
				moveInput_ = this.gameObject.AddComponent<CameraMoveInput>();
			}

			moveInput_.enabled = true;

			moveInput_.SetScreenPortrait(!isOrient_);

			if (lookAtObj_ == null)
			{
				lookAtObj_ = new GameObject("lookAtObj");
			}
			// The pivot sits at the world origin at the render camera's current height.
			Vector3 targetPos = Vector3.zero;
			targetPos.y = AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.transform.position.y;
			lookAtObj_.transform.position = targetPos;

			moveInput_.Initialize(AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.transform, lookAtObj_.transform, targetAvatarParent_.transform, lookAtIk_);

			// Touch begin fades the UI out; touch end calls ExecuteOpacueTween, which alternates
			// between hiding and showing it.
			moveInput_.toucEndAction_ = (touchPosition) => ExecuteOpacueTween(touchPosition);
			moveInput_.touchBeginAction_ = (touchPosition) => ExecuteAlphaTween(touchPosition);


			Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation idModelInfo = Data.AvatarIdCharacterModelInfomationData.AvatarModelInfomations.Instance.GetCharacterModelInfomation(avatarId);
			currentBodyHeightType_ = idModelInfo.bodyHeightType_;

			moveInput_.SetLimitValue(currentLimitAngleInfo_, currentBodyHeightType_);

			moveInput_.InitPinchParam();
		}

		/// <summary>
		/// Sets the camera parent's local Y to the initial offset for the body height type from the
		/// current limit info; any other type leaves Y unchanged.
		/// </summary>
		void setCameraParentYPosition(BodyHeightType bodyHeightType)
		{
			Transform cameraTransform = AvatarRenderTextureManager.Instance.avatarCameraManger_.cameraGameObject_.transform;
			if (cameraTransform == null
				|| cameraTransform.parent == null)
			{
				return;
			}

			cameraTransform = cameraTransform.parent;

			Vector3 cameraPosition = cameraTransform.localPosition;

			if (bodyHeightType == BodyHeightType.First)
			{
				cameraPosition.y = currentLimitAngleInfo_.initYPositionDiffType1_;
			}
			else if (bodyHeightType == BodyHeightType.Second)
			{
				cameraPosition.y = currentLimitAngleInfo_.initYPositionDiffType2_;
			}
			else if (bodyHeightType == BodyHeightType.Third)
			{
				cameraPosition.y = currentLimitAngleInfo_.initYPositionDiffType3_;
			}
			else if (bodyHeightType == BodyHeightType.Fourth)
			{
				cameraPosition.y = currentLimitAngleInfo_.initYPositionDiffType4_;
			}
			else if (bodyHeightType == BodyHeightType.Fifth)
			{
				cameraPosition.y = currentLimitAngleInfo_.initYPositionDiffType5_;
			}

			cameraTransform.localPosition = cameraPosition;
		}

		/// <summary>
		/// First activation phase. Stage loading runs before the avatar is shown, and isOrient_ is
		/// set to landscape afterwards.
		/// </summary>
		public override IEnumerator OnActivateStart()
		{
			currentStageInfo_ = DressUpAfterStageInfo.Instance_.GetRandomStageInfo();
			yield return StartCoroutine(loadStageObject(currentStageInfo_));

			isOrient_ = true;

			yield return StartCoroutine(displayManager_.SetBackgroundByAvatar());

			// 着替え後画面では、着替えたアバターだけを表示したい。
			PlayerAvatarInfo targetAvatarInfo = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo;

			var tuple = default(LoadModelIdTuple);
			tuple.headCostumeMasterId_ = targetAvatarInfo.HeadCostumeInfo.CostumeId;
			tuple.bodyCostumeMasterId_ = targetAvatarInfo.BodyCostumeInfo.CostumeId;
			tuple.shoeCostumeMasterId_ = targetAvatarInfo.FootCostumeInfo.CostumeId;
			tuple.masterAvatarId_ = targetAvatarInfo.MasterAvatar.Avatar_id;

			yield return StartCoroutine(Singleton<EventManager2>.Instance.ShowAvatarFromPlayerAvatarId(targetAvatarInfo.AvatarInfo.PlayerAvatarId, null));
			targetAvatarParent_ = AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(tuple.masterAvatarId_);

			// Shadows are created only when the effect-size option is at least 1.
			if (DataManager.UserPreference.OptionEffectSize >= 1)
			{
				yield return StartCoroutine(targetAvatarParent_.loader_.scriptSetter_.CreateCharaShadow(currentStageInfo_.stageAssetName_));
				SetAvatarShadowRendererEnable(true);
			}
			
			SetLookAtIk();

			// Motions are loaded in order on the new setter: story motion, common dance object,
			// then the costume skill motions. The end callback is attached last.
			skillMotionSetter_ = new CostumeSkillMotionSetter(targetAvatarParent_);
			InGameInfomationContiner.InGameMusicInfomation info = default(InGameInfomationContiner.InGameMusicInfomation);
			info.danceType_ = DanceType.Dance;
			yield return StartCoroutine(skillMotionSetter_.storyMotionLoader_.LoadStoryMotion(1));
			yield return StartCoroutine(skillMotionSetter_.commonDanceControlelrLoader_.LoadCommonDanceObject(info));
			yield return StartCoroutine(LoadCostumeSkillMotion(tuple));
			skillMotionSetter_.onEndCostumeSkillAction_ = OnEndCostumeSkillMotion;
			isSrMotionPlaying = false;

			yield break;
		}

		/// <summary>
		/// Second activation phase: wires UI and input, places the camera, instantiates the device
		/// camera, and builds the stage cycle list.
		/// </summary>
		public override IEnumerator OnActivateComplete()
		{
			SetUp();

			PlayerAvatarInfo targetAvatarInfo = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo;

			initializeMoveInput(targetAvatarInfo.MasterAvatar.Avatar_id);

			setCameraParentYPosition(currentBodyHeightType_);

			Camera avatarCamera = AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_;
			instantiateDeviveCameraObject_ = UnityEngine.Object.Instantiate(deviceCameraObject_);
			deviceCameraRender_ = instantiateDeviveCameraObject_.GetComponent<DeviceCameraRender>();
			deviceCameraRender_.Initialize(avatarCamera);
			instantiateDeviveCameraObject_.transform.SetParent(avatarCamera.transform,false);

			// Device camera entries depend on the number of devices the renderer reports, so the
			// list is built only after the renderer is initialized.
			List<DressUpAfterStageInfo.DressUpAfterStageInfoStruct> deviceCameraList = DressUpAfterStageInfo.Instance_.CreateDeviceCameraInfo(deviceCameraRender_.GetDeviceNumber());
			stageList_ = DressUpAfterStageInfo.Instance_.GetList();
			if (stageList_ == null)
			{
				Dbg.Error("StageInfoList is null...");
				stageList_ = new List<DressUpAfterStageInfo.DressUpAfterStageInfoStruct>();
				currentStageInfoIndex_ = -1;
			}
			else
			{
				if(deviceCameraList != null && deviceCameraList.Count > 0)
				{
					stageList_.AddRange(deviceCameraList);
				}
				// IndexOf returns -1 when the random starting stage is not in the list, which
				// disables stage switching in the same way as a null list.
				currentStageInfoIndex_ = stageList_.IndexOf(currentStageInfo_);
			}
			

			yield break;
		}

		/// <summary>
		/// First teardown phase: removes the look-at IK and its target, disables touch input, and
		/// stops and removes the camera renderer component.
		/// </summary>
		public override IEnumerator OnDeactivateStart()
		{
			if (lookAtIk_ != null)
			{
				UnityEngine.Object.Destroy(lookAtIk_);
				lookAtIk_ = null;
			}

			if (moveInput_ != null)
			{
				moveInput_.enabled = false;
			}

			if (lookAtObj_ != null)
			{
				UnityEngine.Object.Destroy(lookAtObj_);
				lookAtObj_ = null;
			}
			
			if (deviceCameraRender_ != null)
			{
				deviceCameraRender_.DestoryCameraTexture();
				UnityEngine.Object.Destroy(deviceCameraRender_);
				deviceCameraRender_ = null;
			}

			yield break;
		}

		/// <summary>
		/// Final teardown: destroys the background object, its loader and the instantiated camera
		/// object, resets parameters, releases motions and clears the static SR facial flag.
		/// </summary>
		public override IEnumerator OnDeactivateComplete()
		{
			if (bgLoader_ != null)
			{
				if (bgLoader_.resultGameObject_ != null)
				{
					UnityEngine.Object.Destroy(bgLoader_.resultGameObject_);
					bgLoader_.resultGameObject_ = null;
				}

				UnityEngine.Object.Destroy(bgLoader_);
				bgLoader_ = null;
			}

			if (instantiateDeviveCameraObject_ != null)
			{
				UnityEngine.Object.Destroy(instantiateDeviveCameraObject_);
				instantiateDeviveCameraObject_ = null;
			}

			InitializeParameter();

			if (skillMotionSetter_ != null)
			{
				skillMotionSetter_.Release();
				skillMotionSetter_ = null;
			}

			AvatarParent.IsSRFacial = false;

			yield break;
		}

		/// <summary>
		/// BGM pauses while the appearance sound plays and resumes from that sound's completion
		/// callback.
		/// </summary>
		private void SetUp()
		{
			MainSoundManager.Instance_.PauseBGM(true);
			MainSoundManager.Instance_.PlaySE(SeConst.Appear, ()=> { MainSoundManager.Instance_.PauseBGM(false); });

			ResetMarquee();

			motionButtonGroup.SetUp(OnClickMotionPlay);
			portratMotionButtonGroup_.SetUp(OnClickMotionPlay);

			continueDressUpBtn.SetUp(() => OnClickContinueDressUpBtn());

			// The portrait button group starts hidden because activation begins in landscape.
			portratMotionButtonGroup_.gameObject.SetActive(false);
			DressUpedMotionStart();
		}

		private void ResetMarquee()
		{
			Marquee_.resetMarqueeFrame(
										new Vector4(0,
													969,
													1920,
													112),

										new Vector3(0.75f,
													0.2f,
													0.8f),
										0, 1920,
										Marquee.textType.Text,
										Marquee.textAline.Center,
										Marquee.actionType.Non,
										-1, 10, 34);
		}

		/// <summary>
		/// Returns the avatar from a skill motion to its idle state. Look-at IK and the old facial
		/// animator are restored after a 0.1 s delay, and isSrMotionPlaying is cleared only then,
		/// so taps during that delay still have no effect.
		/// </summary>
		void SRMotionStop()
		{
			skillMotionSetter_.ResetAnimationForDressUpAfter();
			targetAvatarParent_.isActionFacial_ = true;
			AvatarParent.IsSRFacial = false;

			if (isOrient_ == false)
			{
				portraitAlphaTweener_.SetEnableButton(true);
				portraitAlphaTweener_.ExecuteTweenOpacue();
			}

			//ik再開
			Invoke("setEnableLookAtIk", 0.1f);
			Invoke(nameof(SetOldFacialAnimator), 0.1f);
		}

		private void SetOldFacialAnimator()
		{
			isSrMotionPlaying = false;
			skillMotionSetter_.SetFacialAnimatorOld();
		}

		/// <summary>
		/// Skill motion end callback: after the shared stop, it re-shows the button panel for the
		/// current orientation and stops the script handle started in OnClickMotionPlay.
		/// </summary>
		public void OnEndCostumeSkillMotion()
		{
			SRMotionStop();

			if (isOrient_ == false)
			{
				portraitAlphaTweener_.SetEnableButton(true);
				portraitAlphaTweener_.ExecuteTweenOpacue();
			}
			else
			{
				orientAlphaTweener_.SetEnableButton(true);
				orientAlphaTweener_.ExecuteTweenOpacue();
			}
			CommonUIManager.Instance_.AvatarManager_.StopScriptHandle();
		}

		/// <summary>
		/// 除法スキルが発動するときにボディと目線の軸を同期させる
		/// </summary>
		private void setEnableLookAtIk()
		{
			lookAtIk_.enabled = true;

			DOTween.To(() => lookAtIk_.solver.IKPositionWeight, (IKPositionWeight) => lookAtIk_.solver.IKPositionWeight = IKPositionWeight,
							moveInput_.GetCurrentIKWeight()
							, 0.2f);

			DOTween.To(() => lookAtIk_.solver.eyesWeight, (eyesWeight) => lookAtIk_.solver.eyesWeight = eyesWeight, 
							moveInput_.GetCurrentIKWeight()
							, 0.4f);

			Invoke(nameof(SetEnableIkWeight), 0.4f);
		}

		private void SetEnableIkWeight()
		{
			if (moveInput_ != null)
			{
				moveInput_.IsSetIkWeight_(true);
			}
		}

		/// <summary>
		/// 除法スキルが発動するときにボディと目線の軸を同期させる
		/// </summary>
		private void setUnEnableLookAtIk()
		{
			lookAtIk_.solver.IKPositionWeight = 0;
			lookAtIk_.solver.eyesWeight = 0;
			lookAtIk_.enabled = false;
		}

		/// <summary>
		/// Looks up the worn head, body and foot costumes in the player's list and picks an intro
		/// script. The first-change flag wins, then any SR piece, then any R piece; with none of
		/// them scriptNo stays 0 and no script runs.
		/// </summary>
		void DressUpedMotionStart()
		{
			int scriptNo = 0;

			PlayerCostumeInfo[] costumeArray = new PlayerCostumeInfo[3];
			if (AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.HeadCostumeInfo != null)
			{
				costumeArray[0] = DataManager.PlayerData.CostumeList.Find((PlayerCostumeInfo obj) => 
				{ 
					return (obj.MasterCostume.Costume_id == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.HeadCostumeInfo.CostumeId); 
				});
			}
			if (AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.BodyCostumeInfo != null)
			{
				costumeArray[1] = DataManager.PlayerData.CostumeList.Find((PlayerCostumeInfo obj) =>
				{
					return (obj.MasterCostume.Costume_id == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.BodyCostumeInfo.CostumeId);
				});
			}
			if (AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.FootCostumeInfo != null)
			{
				costumeArray[2] = DataManager.PlayerData.CostumeList.Find((PlayerCostumeInfo obj) =>
				{
					return (obj.MasterCostume.Costume_id == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.FootCostumeInfo.CostumeId);
				});
			}
			bool isSuperRare = false;
			bool isRare = false;
			for (int i = 0; i < costumeArray.Length; ++i)
			{
				if (costumeArray[i] != null)
				{
					// One SR piece is enough for the super-rare branch even when other pieces are
					// R.
					if (RarityConverter.ConvertRarityFromInt(costumeArray[i].MasterCostume.Rarity) == Rarity.SR)
					{
						isSuperRare = true;
					}
					else if(RarityConverter.ConvertRarityFromInt(costumeArray[i].MasterCostume.Rarity) == Rarity.R)
					{
						isRare = true;
					}
				}
			}

			if (IsFirstChangeCostume == true)
			{
				scriptNo = AvatarBehaviourConst.Script_208;
			}
			//以下はレアリティで分岐
			else if (isSuperRare == true)
			{
				scriptNo = GetScriptAvatarSuperRare();
			}
			else if(isRare == true)
			{
				scriptNo = GetScriptAvatarRare();
			}

			if (scriptNo > 0)
			{
				CommonUIManager.Instance_.Marquee_.SetMarqueeAlpha(0);
				GameManager.Instance_.ScriptEngineCall(scriptNo);
			}
		}

		void OnScriptEnded()
		{
		}

		/// <summary>
		/// Random.Range with integer arguments excludes the upper bound, so this picks index 0 or 1
		/// with equal chance.
		/// </summary>
		int GetScriptAvatarRare()
		{
			int[] al = { AvatarBehaviourConst.Script_212, AvatarBehaviourConst.Script_213 };
			return al[UnityEngine.Random.Range(0, al.Length)];
		}

		int GetScriptAvatarSuperRare()
		{
			int[] al = { AvatarBehaviourConst.Script_215, AvatarBehaviourConst.Script_216 };
			return al[UnityEngine.Random.Range(0, al.Length)];
		}

		/// <summary>
		/// Starts the skill motion for the tapped slot unless one is already playing. For a click
		/// type with no mapped slot, IK and the panel are still turned off but no motion starts and
		/// the guard flag stays false.
		/// </summary>
		void OnClickMotionPlay(MotionBtnGroup.MotionPlayClickType clickType)
		{
			if (isSrMotionPlaying == true)
			{
				return;
			}

			//IkWeightが0まで下がりきってから、モーション再生すると
			//不格好なので、モーション再生後に、IKのWeightを変更するようにする。

			setUnEnableLookAtIk();

			//再生中は画像を消す
			if (isOrient_ == false)
			{
				portraitAlphaTweener_.ExecuteTweenTransparent();
				portraitAlphaTweener_.SetEnableButton(false);
			}
			else
			{
				orientAlphaTweener_.ExecuteTweenTransparent();
				orientAlphaTweener_.SetEnableButton(false);
			}

			CostumePosition costumePosition = CostumePosition.NONE;
			if (clickType == MotionBtnGroup.MotionPlayClickType.HEAD)
			{
				costumePosition = CostumePosition.HEAD;
			}
			else if (clickType == MotionBtnGroup.MotionPlayClickType.BODY)
			{
				costumePosition = CostumePosition.BODY;
			}
			else if (clickType == MotionBtnGroup.MotionPlayClickType.FOOT)
			{
				costumePosition = CostumePosition.LEG;
			}

			if (costumePosition != CostumePosition.NONE)
			{
				// Stops the controller from writing IK weights while the motion runs;
				// setEnableLookAtIk hands that control back later.
				isSrMotionPlaying = true;

				if (moveInput_ != null)
				{
					moveInput_.IsSetIkWeight_(false);
				}

				//スキルモーションを再生する際はマーキーを非表示とする
				CommonUIManager.Instance_.Marquee_.setActivate(false);
				//スキルモーションを再生する際は静止しているモデル用に他のスクリプトでも
				//表情が変わるようにする
				CommonUIManager.Instance_.AvatarManager_.StopScript();
				CommonUIManager.Instance_.AvatarManager_.StartScriptHandle();
				StartCoroutine(skillMotionSetter_.PlaySRMotion(costumePosition));
			}
		}

		/// <summary>
		/// A running skill motion is stopped first so IK and facial state are restored before the
		/// transition.
		/// </summary>
		void OnClickContinueDressUpBtn()
		{
			if (isSrMotionPlaying == true)
			{
				SRMotionStop();
			}
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.Avatar_DressUp, Color.black);
		}

		/// <summary>
		/// For each slot in the order head, body, shoe, loads and initializes a skill motion only
		/// if master data has a skill for that costume id, waiting for each load to finish.
		/// </summary>
		IEnumerator LoadCostumeSkillMotion(LoadModelIdTuple tuple)
		{
			Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfo = Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarModelInfomations.Instance.GetCharacterModelInfomation(tuple.masterAvatarId_);

			var headSkill = DataManager.MasterData.MasterCostumeSkill.Find(x => x.Costume_id == tuple.headCostumeMasterId_);
			isExistSkillHeadCostume_ = (headSkill != null);
			if (isExistSkillHeadCostume_)
			{
				skillMotionSetter_.headOutGameSRMotionLoader_.Initialize();
				yield return StartCoroutine(skillMotionSetter_.headOutGameSRMotionLoader_.LoadCostumeSkillMotion(tuple.headCostumeMasterId_, avatarInfo));
				skillMotionSetter_.InitailizeCostumeSkill(CostumePosition.HEAD);
			}

			var bodySkill = DataManager.MasterData.MasterCostumeSkill.Find(x => x.Costume_id == tuple.bodyCostumeMasterId_);
			isExistSkillBodyCostume_ = (bodySkill != null);
			if (isExistSkillBodyCostume_)
			{
				skillMotionSetter_.bodyOutGameSRMotionLoader_.Initialize();

				yield return StartCoroutine(skillMotionSetter_.bodyOutGameSRMotionLoader_.LoadCostumeSkillMotion(tuple.bodyCostumeMasterId_, avatarInfo));
				skillMotionSetter_.InitailizeCostumeSkill(CostumePosition.BODY);
			}

			var shoeSkill = DataManager.MasterData.MasterCostumeSkill.Find(x => x.Costume_id == tuple.shoeCostumeMasterId_);
			isExistSkillShoeCostume_ = (shoeSkill != null);
			if (isExistSkillShoeCostume_)
			{
				skillMotionSetter_.shoeOutGameSRMotionLoader_.Initialize();
				yield return StartCoroutine(skillMotionSetter_.shoeOutGameSRMotionLoader_.LoadCostumeSkillMotion(tuple.shoeCostumeMasterId_, avatarInfo));
				skillMotionSetter_.InitailizeCostumeSkill(CostumePosition.LEG);
			}
		}

		/// <summary>
		/// Swaps between portrait and landscape behind a black fade. The input controller is
		/// updated after the swap, so !isOrient_ already means the new portrait state.
		/// </summary>
		IEnumerator changeOrientPotolate(Action endAction)
		{
			Tween tw = CommonUIManager.Instance_.Curtain_.FadeOutAnimation(Color.black);

			if (tw != null)
			{
				yield return tw.WaitForCompletion();
			}

			if (isOrient_)
			{
				setPortraitSetting();
			}
			else
			{
				setOrientationSetting(true);
			}
			moveInput_.SetScreenPortrait(!isOrient_);

			tw = CommonUIManager.Instance_.Curtain_.FadeInAnimation(Color.black);
			if (tw != null)
			{
				yield return tw.WaitForCompletion();
			}

			if (endAction != null)
			{
				endAction();
				endAction = null;
			}
		}

		/// <summary>
		/// The end action clears the stored handle, which lets OnClickChangeOrientButton accept
		/// another tap.
		/// </summary>
		void StartChangeOrientCoroutine()
		{
			changeDirectionCroutine_ = StartCoroutine(changeOrientPotolate(()=> { changeDirectionCroutine_ = null; }));
		}

		public void OnClickChangeOrientButton()
		{
			if (changeDirectionCroutine_ != null) return;

			StartChangeOrientCoroutine();
		}

		/// <summary>
		/// Portrait layout: rolls the render camera to 270 on Z, hides all header and menu UI and
		/// the marquee, swaps in the portrait button group and rotates the labels 90 degrees.
		/// </summary>
		private void setPortraitSetting()
		{
			isMenuEnable_ = false;
			// The field of view widens with the aspect ratio; at 1920x1080, ratio is 1080/1920 =
			// 0.5625 and FOV is 16.9, while at 1080x1920 it is 1.78 and FOV is about 53.3.
			float ratio = (float)Screen.height / (float)Screen.width;
			AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.fieldOfView = 30 * ratio;

			if (instantiateDeviveCameraObject_ != null)
			{
				instantiateDeviveCameraObject_.GetComponent<DeviceCameraRender>().SetScaleByFov();
			}

			Transform cameraTransform = AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.transform;
			Quaternion cameraRotate = cameraTransform.localRotation;
			Vector3 cameraRotateEulerAngles = cameraRotate.eulerAngles;
			// Zのみ
			cameraRotateEulerAngles.z = 270;
			cameraTransform.localRotation = Quaternion.Euler(cameraRotateEulerAngles);

			CommonUIManager.Instance_.UserStatusHeader_.Hide();
			CommonUIManager.Instance_.Menu_.Hide();
			CommonUIManager.Instance_.DisplayHeader_.Hide();
			CommonUIManager.Instance_.Marquee_.setActivate(false);	//縦状態でのみ表示

			changeScreenButtonWidget_.leftAnchor.absolute = -100;
			changeScreenButtonWidget_.rightAnchor.absolute = -98;
			changeScreenButtonWidget_.bottomAnchor.absolute = 0;
			changeScreenButtonWidget_.topAnchor.absolute = -74;

			portratMotionButtonGroup_.gameObject.SetActive(true);
			motionButtonGroup.gameObject.SetActive(false);

			// スクリーンチェンジボタンに添付されているラベルの角度を回転する。
			continueDressUpBtnLabel_.cachedTransform.localRotation = Quaternion.AngleAxis(90, Vector3.forward);
			flipXCameraTextureLabel_.cachedTransform.localRotation = Quaternion.AngleAxis(90, Vector3.forward);
			flipYCameraTextureLabel_.cachedTransform.localRotation = Quaternion.AngleAxis(90, Vector3.forward);
			screenChangeButtonLabel_.text = PortraitText_;
			screenChangeButtonLabel_.cachedTransform.localRotation = Quaternion.AngleAxis(90, Vector3.forward);

			moveInput_.isEnableTouch_ = true;

			portraitAlphaTweener_.SetEnableButton(true);
			portraitAlphaTweener_.ExecuteTweenOpacue();
			isOrient_ = false;
		}

		/// <summary>
		/// Landscape layout: FOV 30 and roll 0. isActiveDisplayParts decides whether the headers,
		/// menu and landscape motion buttons are shown.
		/// </summary>
		private void setOrientationSetting(bool isActiveDisplayParts)
		{
			isMenuEnable_ = true;
			AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.fieldOfView = 30;

			if (instantiateDeviveCameraObject_ != null)
			{
				instantiateDeviveCameraObject_.GetComponent<DeviceCameraRender>().SetScaleByFov();
			}

			Transform cameraTransform = AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.transform;
			Quaternion cameraRotate = cameraTransform.localRotation;
			Vector3 cameraRotateEulerAngles = cameraRotate.eulerAngles;
			// Zのみ
			cameraRotateEulerAngles.z = 0;
			cameraTransform.localRotation = Quaternion.Euler(cameraRotateEulerAngles);
			if (isActiveDisplayParts)
			{
				CommonUIManager.Instance_.UserStatusHeader_.Show(DisplayStatusConst.displayStatucDic_[GameManager.Displays.Avatar_DressUpAfter]);
				CommonUIManager.Instance_.DisplayHeader_.Show(DisplayStatusConst.displayStatucDic_[GameManager.Displays.Avatar_DressUpAfter]);
				CommonUIManager.Instance_.Menu_.Show(DisplayStatusConst.displayStatucDic_[GameManager.Displays.Avatar_DressUpAfter]);
			}

			changeScreenButtonWidget_.leftAnchor.absolute = -100;
			changeScreenButtonWidget_.rightAnchor.absolute = -98;
			changeScreenButtonWidget_.bottomAnchor.absolute = 171;
			changeScreenButtonWidget_.topAnchor.absolute = -74;

			portratMotionButtonGroup_.gameObject.SetActive(false);
			motionButtonGroup.gameObject.SetActive(isActiveDisplayParts);

			continueDressUpBtnLabel_.cachedTransform.localRotation = Quaternion.identity;
			flipXCameraTextureLabel_.cachedTransform.localRotation = Quaternion.identity;
			flipYCameraTextureLabel_.cachedTransform.localRotation = Quaternion.identity;
			screenChangeButtonLabel_.text = OrientText_;
			screenChangeButtonLabel_.cachedTransform.localRotation = Quaternion.identity;

			moveInput_.isEnableTouch_ = true;

			orientAlphaTweener_.SetEnableButton(true);
			orientAlphaTweener_.ExecuteTweenOpacue();
			isOrient_ = true;
		}

		/// <summary>
		/// Adds a FinalIK look-at to the avatar's body root, chained from three spine bones to the
		/// head and both eyes, with the render camera as target so the avatar faces the viewer.
		/// </summary>
		private void SetLookAtIk()
		{
			lookAtIk_ = targetAvatarParent_.bodyAnimator_.transform.parent.gameObject.AddComponent<LookAtIK>();

			lookAtIk_.solver.SetChain(
						new Transform[] {
							targetAvatarParent_.FindTransform(targetAvatarParent_.bodyAnimator_.transform, "spine1"),
							targetAvatarParent_.FindTransform(targetAvatarParent_.bodyAnimator_.transform, "spine2"),
							targetAvatarParent_.FindTransform(targetAvatarParent_.bodyAnimator_.transform, "spine3"),
							},
						targetAvatarParent_.FindTransform(targetAvatarParent_.bodyAnimator_.transform, "head"),
						new Transform[] {
							targetAvatarParent_.FindTransform(targetAvatarParent_.bodyAnimator_.transform, "eye_L"),
							targetAvatarParent_.FindTransform(targetAvatarParent_.bodyAnimator_.transform, "eye_R"),
						},
						targetAvatarParent_.bodyAnimator_.transform.parent
					);

			lookAtIk_.solver.target = AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.transform;

			// After each IK solve, the CopyTransform of the HeadObjecTransformCopy on the facial
			// model's MODEL_00 transform is run.
			lookAtIk_.solver.OnPostUpdate =
				targetAvatarParent_.FindTransform(targetAvatarParent_.facialAnimator_.transform, "MODEL_00").
				GetComponent<HeadObjecTransformCopy>().CopyTransform;

			lookAtIk_.solver.bodyWeight = 0.5f;
			lookAtIk_.solver.headWeight = 0.99f;
			lookAtIk_.solver.eyesWeight = 1f;

			lookAtIk_.solver.clampWeightEyes = 1.0f;
			lookAtIk_.solver.clampWeightHead = 0.686f;
			lookAtIk_.solver.clampWeight = 0.638f;
		}

		/// <summary>
		/// Fades the button panel out on touch begin. In landscape, the headers and menu are also
		/// hidden, but only when the touch is right of the left sixth of the screen (x above 320 on
		/// a 1920-wide screen) and the menu is showing.
		/// </summary>
		public void ExecuteAlphaTween(Vector2 touchPosition)
		{
			if(isOrient_)
			{
				orientAlphaTweener_.ExecuteTweenTransparent();

				if (touchPosition.x > Screen.width / 6f && CommonUIManager.Instance_.Menu_.MenuState_ )
				{
					CommonUIManager.Instance_.UserStatusHeader_.Hide();
					CommonUIManager.Instance_.Menu_.Hide();
					CommonUIManager.Instance_.DisplayHeader_.Hide();
					CommonUIManager.Instance_.Marquee_.setActivate(false);	//縦状態でのみ表示
				}
			}
			else
			{
				portraitAlphaTweener_.ExecuteTweenTransparent();
			}
		}

		/// <summary>
		/// Called on touch end, this alternates via isMenuEnable_. When the flag was true it
		/// becomes false and the UI is hidden; when false it becomes true and the UI is shown.
		/// Portrait setup leaves the flag false, so the first touch end there re-shows the panel.
		/// </summary>
		public void ExecuteOpacueTween(Vector2 touchPosition)
		{
			if (isMenuEnable_ == false)
			{
				isMenuEnable_ = true;
			}
			else
			{
				isMenuEnable_ = false;
				ExecuteAlphaTween(touchPosition);
				return;
			}

			if (isOrient_)
			{
				orientAlphaTweener_.ExecuteTweenOpacue();

				if (moveInput_ != null)
				{
					moveInput_.isEnableTouch_ = true;
				}
				//DisplayHeaderとMenuはボタンに割り当てられている値が異なるたのでやむを得ない処理。
				CommonUIManager.Instance_.UserStatusHeader_.Show(DisplayStatusConst.displayStatucDic_[GameManager.Displays.Avatar_DressUpAfter]);
				CommonUIManager.Instance_.DisplayHeader_.Show(DisplayStatusConst.displayStatucDic_[GameManager.Displays.Avatar_DressUpAfter]);
				CommonUIManager.Instance_.Menu_.Show(DisplayStatusConst.displayStatucDic_[GameManager.Displays.Avatar_DressUpAfter]);
			}
			else
			{
				if (moveInput_ != null)
				{
					moveInput_.isEnableTouch_ = true;
				}
				portraitAlphaTweener_.ExecuteTweenOpacue();
			}
		}
	}
}
