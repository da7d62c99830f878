/*
 * Loads the motion bundle for a song, which is either a dance or a step bundle, together with the
 * avatar's wait, clear, full-combo clear and game-over clips and the left and right costume skill
 * clips. It then builds an AnimatorOverrideController that swaps these clips into the shared
 * controller loaded by CommonDanceControllerLoader. The caller runs Initialize, then SetUrlPath to
 * build the bundle paths, then LoadDanceObject as a coroutine. GetPathList reports the same paths,
 * filtered by the resource types requested in Initialize. LoadDanceObject runs each loader in
 * turn, and each one fills private clip fields. UnloadAssetBundleContiner releases every loader's
 * bundle and clears the result references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader;
using Valdezo.Debug;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;
using static TutorialTable;

namespace Valdezo.ModelAssetBundleLoader.InGame
{
	/// <summary>
	/// The main dance or step bundle goes through the inherited baseAssetBundleLoader_. Each extra
	/// clip has its own BaseAssetBundleLoader, so each bundle can be loaded and unloaded on its
	/// own.
	/// </summary>
	public class DanceMotionLoader : AbstructAssetBundleLoaderBehavior
	{
		public GameObject resultGameObject_ { get; private set; }

		/// <summary>
		/// Taken from the GameObject that LoadMainDanceMotion finds in the main bundle; its avatar
		/// is copied into resultAvatar_.
		/// </summary>
		public Animator resultAnimator_ { get; private set; }

		public UnityEngine.Avatar resultAvatar_{ get; private set;}

		/// <summary>
		/// Built by SetDanceTypeSetting or SetStepTypeSetting. LoadDanceObject checks that it has a
		/// base controller before reporting ready.
		/// </summary>
		public AnimatorOverrideController resultAnimatorController_ { get; private set; }

		/// <summary>
		/// Costume skill clips loaded by LoadCostumeSkillMotion. They are not assigned when there
		/// is no skill URL or the matching resource type was not requested.
		/// </summary>
		public AnimationClip targetSR_L_A_MotionClip_ { get; private set; }

		public AnimationClip targetSR_R_A_MotionClip_ { get; private set; }

		/// <summary>
		/// Avatar-specific result clips, each read from its own bundle by the avatar's motion name.
		/// </summary>
		public AnimationClip targetClearMotionClip_ { get; private set; }

		public AnimationClip targetFullComboClearMotionClip_ { get; private set; }

		public AnimationClip targetGameOverMotionClip_ { get; private set; }

		/// <summary>
		/// Used for DanceType.Dance. It holds the first AnimationClip found among all assets of the
		/// main bundle.
		/// </summary>
		private AnimationClip targetDanceMotionClip_;

		/// <summary>
		/// Set by LoadMainDanceMotion when the main bundle lacks the required GameObject or clip.
		/// LoadDanceObject then stops without setting isReady_.
		/// </summary>
		private bool mainDanceMotionLoadFailed_;

		private AnimationClip targetWaitMotionClip_;

		/// <summary>
		/// Step clips picked from the step bundle by a case-insensitive substring of the clip name:
		/// Start, Loop or End.
		/// </summary>
		private AnimationClip targetStepStartClip_;

		private AnimationClip targetStepLoopClip_;

		private AnimationClip targetStepEndClip_;

		/// <summary>
		/// Supplies the shared base controller and the original clips that the override pairs
		/// replace. Initialize adds it as a component on this GameObject.
		/// </summary>
		private CommonDanceControllerLoader commonDanceAnimationControllerLoader_;

		/// <summary>
		/// Initialize unloads and recreates these on every call, so each load starts from loaders
		/// that hold no bundle.
		/// </summary>
		private BaseAssetBundleLoader leftCostumeSkillMotionLoader_;
		private BaseAssetBundleLoader rightCostumeSkillMotionLoader_;

		// ダンスで使われるアニメーション
		private BaseAssetBundleLoader waitMotionLoader_;
		private BaseAssetBundleLoader clearMotionLoader_;
		private BaseAssetBundleLoader fullComboMotionLoader_;
		private BaseAssetBundleLoader gameOverMotionLoader_;

		/// <summary>
		/// Bundle paths built by SetUrlPath. An empty string makes GetPathList skip that path, and
		/// it makes LoadCostumeSkillMotion skip the costume bundles.
		/// </summary>
		private string danceAssetBundleUrl_;
		private string stepAssetBundleUrl_;
		/// <summary>
		/// These stay empty unless a skill asset name was found. The part name is also the clip
		/// name looked up inside the loaded costume bundle.
		/// </summary>
		public string leftCostumeSkillUrl_ { get; private set; }
		public string rightCostumeSkillUrl_ { get; private set; }
		public string leftCostumeSkillPartName_{ get; private set; }
		public string rightCostumeSkillPartName_{ get; private set; }
		private string clearClipAssetBundleUrl_;
		private string fullcomboClipAssetBundleUrl_;
		private string gameOverClipAssetBundleUrl_;
		private string waitClipAssetBundleUrl_;

		/// <summary>
		/// Returns each path that is non-empty and whose resource type was requested. Dance and
		/// step share LoadResourceType.DanceMotion, but at most one of them is set. Example: a Step
		/// song with only DanceMotion and GameOverMotion requested yields StepMotion/ plus the
		/// asset name, then StoryAnimationClip/ plus the game-over motion name.
		/// </summary>
		public override List<string> GetPathList()
		{
			List<string> urlPathList = new List<string>();
			if( !string.IsNullOrEmpty(danceAssetBundleUrl_) && isContainLoadReousrce(LoadResourceType.DanceMotion) ){
				urlPathList.Add(danceAssetBundleUrl_);
			}
			if( !string.IsNullOrEmpty(stepAssetBundleUrl_) && isContainLoadReousrce(LoadResourceType.DanceMotion) ){
				urlPathList.Add(stepAssetBundleUrl_);
			}
			if( !string.IsNullOrEmpty(clearClipAssetBundleUrl_) && isContainLoadReousrce(LoadResourceType.NormalClearMotion) ){
				urlPathList.Add(clearClipAssetBundleUrl_);
			}
			if( !string.IsNullOrEmpty(fullcomboClipAssetBundleUrl_) && isContainLoadReousrce(LoadResourceType.FullComboClearMotion) ){
				urlPathList.Add(fullcomboClipAssetBundleUrl_);
			}
			if( !string.IsNullOrEmpty(gameOverClipAssetBundleUrl_) && isContainLoadReousrce(LoadResourceType.GameOverMotion) ){
				urlPathList.Add(gameOverClipAssetBundleUrl_);
			}
			if( !string.IsNullOrEmpty(waitClipAssetBundleUrl_) && isContainLoadReousrce(LoadResourceType.StartWaitMotion) ){
				urlPathList.Add(waitClipAssetBundleUrl_);
			}
			if( !string.IsNullOrEmpty(leftCostumeSkillUrl_) && isContainLoadReousrce(LoadResourceType.SRCostumeMotionL) ){
				urlPathList.Add(leftCostumeSkillUrl_);
			}
			if( !string.IsNullOrEmpty(rightCostumeSkillUrl_) && isContainLoadReousrce(LoadResourceType.SRCostumeMotionR) ){
				urlPathList.Add(rightCostumeSkillUrl_);
			}
			return urlPathList;
		}

		/// <summary>
		/// Must run before GetPathList and LoadDanceObject, because both read the paths set here.
		/// Every avatar and costume clip path gets the StoryAnimationClip/ prefix.
		/// </summary>
		public void SetUrlPath(InGameInfomationContiner.InGameMusicInfomation infomation,
								InGamePrepareData inGamePrepareData,
								AvatarIdCharacterModelInfomation avatarInfomation)
		{
			SetDanceObjectUrl(infomation);
			SetStepObjectUrl(infomation);
			SetClearClipUrl(avatarInfomation);
			SetFullComboClipUrl(avatarInfomation);
			SetWaitClipUrl(avatarInfomation);
			SetGameOverClipUrl(avatarInfomation);
			SetCostumeSkillClipUrl(inGamePrepareData);
			SetCostumeSkillClipUrl(inGamePrepareData);
		}

		/// <summary>
		/// Only DanceType.Dance gets a dance path, built from the dance GameObject name; any other
		/// type clears it.
		/// </summary>
		private void SetDanceObjectUrl(InGameInfomationContiner.InGameMusicInfomation infomation)
		{
			if( infomation.danceType_ == DanceType.Dance ){
				danceAssetBundleUrl_ = "DanceMotionObject/" + infomation.danceGameObjectName_;
			}else{
				danceAssetBundleUrl_ = string.Empty;
			}
		}

		/// <summary>
		/// Only DanceType.Step gets a step path, built from the song's asset name rather than the
		/// GameObject name. Any other type clears it.
		/// </summary>
		private void SetStepObjectUrl(InGameInfomationContiner.InGameMusicInfomation infomation)
		{
			if( infomation.danceType_ == DanceType.Step){
				stepAssetBundleUrl_ = "StepMotion/" + infomation.assetName_;
			}else{
				stepAssetBundleUrl_ = string.Empty;
			}
		}

		/// <summary>
		/// The avatar's clear motion name is both the bundle path suffix and the asset name that
		/// LoadClearMotion looks up. A null name still yields a non-empty path, because string
		/// concatenation treats null as empty.
		/// </summary>
		private void SetClearClipUrl(AvatarIdCharacterModelInfomation avatarInfomation)
		{
			clearClipAssetBundleUrl_ = "StoryAnimationClip/" + avatarInfomation.clearMotionName_;
		}

		private void SetFullComboClipUrl(AvatarIdCharacterModelInfomation avatarInfomation)
		{
			fullcomboClipAssetBundleUrl_ = "StoryAnimationClip/" + avatarInfomation.fullComboClearMotionName_;
		}

		private void SetGameOverClipUrl(AvatarIdCharacterModelInfomation avatarInfomation)
		{
			gameOverClipAssetBundleUrl_ = "StoryAnimationClip/" + avatarInfomation.gameOverMotionName_;
		}

		private void SetWaitClipUrl(AvatarIdCharacterModelInfomation avatarInfomation)
		{
			waitClipAssetBundleUrl_ = "StoryAnimationClip/" + avatarInfomation.waitMotionName_;
		}

		/// <summary>
		/// Clears all four costume fields first. This way, null prepare data or a costume without a
		/// skill leaves them empty, and the costume bundles are skipped. It then searches the
		/// player's costume list for the left and right costume ids in a single pass.
		/// </summary>
		private void SetCostumeSkillClipUrl(InGamePrepareData ingamePrepareData)
		{
			leftCostumeSkillUrl_ = string.Empty;
			rightCostumeSkillUrl_ = string.Empty;
			leftCostumeSkillPartName_ = string.Empty;
			rightCostumeSkillPartName_ = string.Empty;

			if( ingamePrepareData == null ){
				return;
			}

			List<PlayerCostumeInfo> playerCostumeInfoList = DataManager.PlayerData.CostumeList;
			PlayerCostumeInfo leftCostumeData = null;
			PlayerCostumeInfo rightCostumeData = null;

			int playerCostumeCount = playerCostumeInfoList.Count;
			string leftCostumeId = ingamePrepareData.LeftPlayerCostumeId_;
			string rightCostumeId = ingamePrepareData.RightPlayerCostumeId_;

			// Keeps the first match for each id and stops once both are found. If both ids are
			// equal, the same entry fills both sides.
			for( int i = 0; i < playerCostumeCount; i++ ){
				PlayerCostumeInfo elementInfo = playerCostumeInfoList[i];
				if((leftCostumeData == null) && (elementInfo.CostumeInfo.PlayerCostumeId == leftCostumeId)){
					leftCostumeData = elementInfo;
				}
				if((rightCostumeData == null) && (elementInfo.CostumeInfo.PlayerCostumeId == rightCostumeId)){
					rightCostumeData = elementInfo;
				}
				if( (rightCostumeData != null) && (leftCostumeData != null) ){
					break;
				}
			}

			// Until the tutorial state reaches WAIT_CLEAR_PLAY, two fixed costume ids are used
			// instead of the player's selection. The method then returns without checking
			// MasterBlowSkill.
			if(DataManager.UserPreference.TutorialState < TutorialState.WAIT_CLEAR_PLAY){
				leftCostumeSkillPartName_ = CostumeSkillAssetBundleInfomationLoader.Instance.GetCostumeSkillAssetNamePart(200000101.ToString());
				rightCostumeSkillPartName_ = CostumeSkillAssetBundleInfomationLoader.Instance.GetCostumeSkillAssetNamePart(200000102.ToString());
				if(!string.IsNullOrEmpty(leftCostumeSkillPartName_)){
					leftCostumeSkillUrl_ = "StoryAnimationClip/" + leftCostumeSkillPartName_;
				}
				if(!string.IsNullOrEmpty(rightCostumeSkillPartName_)){
					rightCostumeSkillUrl_ = "StoryAnimationClip/" + rightCostumeSkillPartName_;
				}
				return;
			}

			// A side gets a skill URL only if its costume was found in the player's list and has a
			// non-null MasterBlowSkill. The asset name comes from the master Costume_id, and an
			// empty name leaves the URL empty.
			if( (leftCostumeData != null) && (leftCostumeData.MasterBlowSkill != null)){
				leftCostumeSkillPartName_ = CostumeSkillAssetBundleInfomationLoader.Instance.GetCostumeSkillAssetNamePart(leftCostumeData.MasterCostume.Costume_id);
				if(!string.IsNullOrEmpty(leftCostumeSkillPartName_)){
					leftCostumeSkillUrl_ = "StoryAnimationClip/" + leftCostumeSkillPartName_;
				}
			}else{
				Log.Debug("leftCostume has no Skill");
			}

			if( (rightCostumeData != null) && (rightCostumeData.MasterBlowSkill != null)){
				rightCostumeSkillPartName_ = CostumeSkillAssetBundleInfomationLoader.Instance.GetCostumeSkillAssetNamePart(rightCostumeData.MasterCostume.Costume_id);
				if(!string.IsNullOrEmpty(rightCostumeSkillPartName_)){
					rightCostumeSkillUrl_ = "StoryAnimationClip/" + rightCostumeSkillPartName_;
				}
			}else{
				Log.Debug("rightCostume has no Skill");
			}
		}

		/// <summary>
		/// The common controller loader is created once and kept across calls. It is initialized
		/// with the inherited errorAction_ and no resource type list, so it does not get this
		/// loader's resource filter.
		/// </summary>
		public override void Initialize(Action<string, AssetBundleLoadError> errorAction, List<LoadResourceType> loadResourceTypeList = null)
		{
			base.Initialize (errorAction, loadResourceTypeList);

			if(commonDanceAnimationControllerLoader_ == null)
			{
				commonDanceAnimationControllerLoader_ = this.gameObject.AddComponent<CommonDanceControllerLoader>();
				commonDanceAnimationControllerLoader_.Initialize (errorAction_, null);
			}

			// Each old loader's bundle is unloaded before its replacement is made. The replacement
			// also receives the errorAction passed to this call.
			if(leftCostumeSkillMotionLoader_ != null) leftCostumeSkillMotionLoader_.UnloadAssetBundleContiner();
			leftCostumeSkillMotionLoader_ = new BaseAssetBundleLoader(errorAction);
			if(rightCostumeSkillMotionLoader_ != null) rightCostumeSkillMotionLoader_.UnloadAssetBundleContiner();
			rightCostumeSkillMotionLoader_ = new BaseAssetBundleLoader(errorAction);

			if(waitMotionLoader_ != null) waitMotionLoader_.UnloadAssetBundleContiner();
			waitMotionLoader_ = new BaseAssetBundleLoader(errorAction);
			if(clearMotionLoader_ != null) clearMotionLoader_.UnloadAssetBundleContiner();
			clearMotionLoader_ = new BaseAssetBundleLoader(errorAction);
			if(fullComboMotionLoader_ != null) fullComboMotionLoader_.UnloadAssetBundleContiner();
			fullComboMotionLoader_ = new BaseAssetBundleLoader(errorAction);
			if(gameOverMotionLoader_ != null) gameOverMotionLoader_.UnloadAssetBundleContiner();
			gameOverMotionLoader_ = new BaseAssetBundleLoader(errorAction);
		}

		/// <summary>
		/// Runs the base teardown first, then releases every bundle this loader and its sub-loaders
		/// hold.
		/// </summary>
		public override void OnDestoryMonobehaviour()
		{
			base.OnDestoryMonobehaviour();
			UnloadAssetBundleContiner();
		}

		#region LoadDanceObject

		/// <summary>
		/// Coroutine; callers watch isReady_, which is false at the start and set true only at the
		/// very end. The steps run strictly in sequence, each waiting for the previous one.
		/// </summary>
		public IEnumerator LoadDanceObject(InGameInfomationContiner.InGameMusicInfomation infomation, InGamePrepareData inGamePrepareData, AvatarIdCharacterModelInfomation avatarInfomation)
		{
			isReady_ = false;

			// isReady_ is borrowed as the completion flag for this callback. It is cleared again
			// once the callback fires, so afterwards it means the whole load has finished.
			CostumeSkillAssetBundleInfomationLoader.Instance.LoadCostumeSkillFacialInfomation( () => { isReady_ = true; } );

			// 待つ
			while( isReady_ == false ) yield return null;
			isReady_ = false;

			// ここからDanceMotionの読み込み
			yield return StartCoroutine( commonDanceAnimationControllerLoader_.LoadCommonDanceObject(infomation) );

			// The common controller has to be loaded first, because its clips are the originals in
			// the override pairs. Only a failure of the main motion stops the sequence. Failures
			// in the later steps are reported through errorAction_ or the log, and the sequence
			// goes on.
			yield return StartCoroutine( LoadMainDanceMotion(infomation) );
			if( mainDanceMotionLoadFailed_ ) yield break;

			yield return StartCoroutine( LoadCostumeSkillMotion(inGamePrepareData) );

			yield return StartCoroutine(LoadWaitMotion(avatarInfomation));

			yield return StartCoroutine(LoadClearMotion(avatarInfomation));

			yield return StartCoroutine(LoadFullComboClearMotion(avatarInfomation));

			yield return StartCoroutine(LoadGameOverMotion(avatarInfomation, infomation));

			// The dance type decides which original clips are overridden: seven pairs for Dance
			// and nine for any other type.
			if( infomation.danceType_ == DanceType.Dance )
			{
                yield return StartCoroutine(SetDanceTypeSetting(infomation));
			}
			else
			{
				yield return StartCoroutine(SetStepTypeSetting(infomation));
			}

			// A missing base controller is fatal. The error is reported, and isReady_ stays false.
			if (resultAnimatorController_ != null && resultAnimatorController_.runtimeAnimatorController == null)
			{
				Log.Error("AnimatorController is null");
				if (errorAction_ != null)
				{
					errorAction_(
						"AnimatorController is null",
						AssetBundleLoadError.Other
					);
				}
				yield break;
			}
			
			isReady_ = true;
		}

		/// <summary>
		/// Loads the main bundle through the inherited baseAssetBundleLoader_ and polls
		/// isBaseReady_ instead of yielding that coroutine directly. When DanceMotion was not
		/// requested, it returns with the failure flag cleared and leaves the dance and step clips
		/// unchanged.
		/// </summary>
		private IEnumerator LoadMainDanceMotion(InGameInfomationContiner.InGameMusicInfomation infomation)
		{
			mainDanceMotionLoadFailed_ = false;
			if(! isContainLoadReousrce(LoadResourceType.DanceMotion) ){
				yield break;
			}

			string assetName = string.Empty;

			// Any type other than Dance uses the step path. For types other than Dance and Step,
			// that path is empty.
			if( infomation.danceType_ != DanceType.Dance ){
				assetName = stepAssetBundleUrl_;
			}else{
				assetName = danceAssetBundleUrl_;
			}
			BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
			tempAssetBundleStruct.urlPart_ = assetName;

			StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(tempAssetBundleStruct,false));
			while(! baseAssetBundleLoader_.isBaseReady_){
				yield return null;
			}

			GameObject resultGameObject = null;

			// Both dance and step bundles must contain a GameObject named danceGameObjectName_. A
			// missing one reports through errorAction_ and sets the failure flag.
			resultGameObject = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<GameObject>(infomation.danceGameObjectName_);

			if(resultGameObject == null)
			{
				mainDanceMotionLoadFailed_ = true;
				Log.Error("Dance GameObject is null");
				if(errorAction_ != null)
				{
					errorAction_(
						"Dance GameObject is null",
						AssetBundleLoadError.Other
					);
				}
				yield break;
			}

			resultAnimator_ = resultGameObject.GetComponent<Animator>();
			resultAvatar_ = resultAnimator_.avatar;

			if( infomation.danceType_ == DanceType.Dance )
            {
				// Loads every asset and keeps the first AnimationClip in the returned order; any
				// further clips are ignored. If none is found, the load counts as failed.
				UnityEngine.Object[] loadedObjectList = baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets();

				foreach( UnityEngine.Object obj in loadedObjectList ){
					targetDanceMotionClip_ = obj as AnimationClip;
					if( targetDanceMotionClip_ != null ){
						break;
					}
				}

                if (targetDanceMotionClip_ == null)
                {
                    mainDanceMotionLoadFailed_ = true;
                    Log.Error("Danceアニメーションクリップが有りません");
                    if (errorAction_ != null)
                    {
                        errorAction_(
                            "Dance AnimationClip is not Found",
                            AssetBundleLoadError.Other
                        );
                    }
                    yield break;
                }
            }
            else
				{
					//ここからStepMotionのリソースのロード
					UnityEngine.Object[] loadedObjectList = baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets();

					// Step bundles need the named GameObject as well. Here it serves only as an
					// existence check before the clips are sorted.
					GameObject startObj = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<GameObject>(infomation.danceGameObjectName_);

					if(startObj == null)
					{
						mainDanceMotionLoadFailed_ = true;
						Log.Error("Step StartGameObject is not Found");
						if(errorAction_ != null)
						{
							errorAction_(
								"StartGameObject is not Found",
								AssetBundleLoadError.Other
							);
						}
						yield break;
					}

					int loadedObjectCount = loadedObjectList.Length;
					for(int i = 0; i < loadedObjectCount; i++)
					{
						AnimationClip clip = loadedObjectList[i] as AnimationClip;

						if(clip == null){
							continue;
						}

						string clipName = clip.name;
						// Names are matched with priority Start, then Loop, then End. For example,
						// a clip named StepLoopEnd becomes the loop clip. When several clips match
						// the same part, the last one in the array wins.
						if(clipName.IndexOf("Start",System.StringComparison.OrdinalIgnoreCase) != -1)
						{
							targetStepStartClip_ = clip;
						}
						else if(clipName.IndexOf("Loop",System.StringComparison.OrdinalIgnoreCase) != -1)
						{
							targetStepLoopClip_ = clip;
						}
						else if(clipName.IndexOf("End",System.StringComparison.OrdinalIgnoreCase) != -1)
						{
							targetStepEndClip_ = clip;
						}
					}
				}
		}

		/// <summary>
		/// The left and right sides load one after the other and share one struct, whose urlPart_
		/// is overwritten. A bundle load error on the left reports and stops before the right side
		/// runs. A missing clip is reported, but loading continues.
		/// </summary>
		private IEnumerator LoadCostumeSkillMotion(InGamePrepareData inGamePrepareData){
			if(inGamePrepareData == null){
				yield break;
			}

			BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();

			if(( !string.IsNullOrEmpty(leftCostumeSkillUrl_) ) && isContainLoadReousrce(LoadResourceType.SRCostumeMotionL)){
				tempAssetBundleStruct.urlPart_ = leftCostumeSkillUrl_;

				yield return StartCoroutine(leftCostumeSkillMotionLoader_.LoadAssetBundle(tempAssetBundleStruct,false));

				if(leftCostumeSkillMotionLoader_.loadError_ != AssetBundleLoadError.None){
					if(errorAction_ != null) errorAction_("CostumeSkill motion Load Failed",AssetBundleLoadError.Other);
					yield break;
				}

				// The clip is looked up by the skill part name, the same string that formed the
				// URL.
				targetSR_L_A_MotionClip_ = leftCostumeSkillMotionLoader_.assetBundleContainer_.GetAsset<AnimationClip>(leftCostumeSkillPartName_);

				if(targetSR_L_A_MotionClip_ == null){
					if(errorAction_ != null) errorAction_("CostumeSkill motion Load Failed",AssetBundleLoadError.Other);
				}
			}

			if(( !string.IsNullOrEmpty(rightCostumeSkillUrl_) ) && isContainLoadReousrce(LoadResourceType.SRCostumeMotionR)){
				tempAssetBundleStruct.urlPart_ = rightCostumeSkillUrl_;

				yield return StartCoroutine(rightCostumeSkillMotionLoader_.LoadAssetBundle(tempAssetBundleStruct,false));

				if(rightCostumeSkillMotionLoader_.loadError_ != AssetBundleLoadError.None){
					if(errorAction_ != null) errorAction_("CostumeSkill motion Load Failed",AssetBundleLoadError.Other);
					yield break;
				}

				// The right clip mirrors the left lookup, using the right part name in the right
				// bundle.
				targetSR_R_A_MotionClip_ = rightCostumeSkillMotionLoader_.assetBundleContainer_.GetAsset<AnimationClip>(rightCostumeSkillPartName_);

				if(targetSR_R_A_MotionClip_ == null){
					if(errorAction_ != null) errorAction_("CostumeSkill motion Load Failed",AssetBundleLoadError.Other);
				}
			}
		}

		/// <summary>
		/// Skipped unless StartWaitMotion was requested. The clip is looked up by the avatar's wait
		/// motion name, the same name that formed the bundle path.
		/// </summary>
		private IEnumerator LoadWaitMotion(AvatarIdCharacterModelInfomation avatarInfomation)
		{
			if( ! isContainLoadReousrce(LoadResourceType.StartWaitMotion) ){
				yield break;
			}

			BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
			tempAssetBundleStruct.urlPart_ = waitClipAssetBundleUrl_;

			yield return StartCoroutine(waitMotionLoader_.LoadAssetBundle(tempAssetBundleStruct,false));

			targetWaitMotionClip_ = waitMotionLoader_.assetBundleContainer_.GetAsset<AnimationClip>(avatarInfomation.waitMotionName_);

			if( avatarInfomation.waitMotionName_ == null ){
				Log.Error("WaitMotionName is null");
			}
		}

		private IEnumerator LoadClearMotion(AvatarIdCharacterModelInfomation avatarInfomation)
		{
			if( ! isContainLoadReousrce(LoadResourceType.NormalClearMotion) ){
				yield break;
			}

			BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
			tempAssetBundleStruct.urlPart_ = clearClipAssetBundleUrl_;

			yield return StartCoroutine(clearMotionLoader_.LoadAssetBundle(tempAssetBundleStruct,false));

			// 個別でモーションがあるか検索する
			if(clearMotionLoader_.loadError_ == AssetBundleLoadError.None )
			{
				// Only a load without error reads the container. On error, the clip field keeps
				// its previous value and the motion name is logged.
				targetClearMotionClip_ = clearMotionLoader_.assetBundleContainer_.GetAsset<AnimationClip>(avatarInfomation.clearMotionName_);
			}
			else
			{
				Log.Error("clearMotionName_ UnKnown: " + avatarInfomation.clearMotionName_);
			}
		}

		private IEnumerator LoadFullComboClearMotion(AvatarIdCharacterModelInfomation avatarInfomation)
		{
			if(! isContainLoadReousrce(LoadResourceType.FullComboClearMotion) ){
				yield break;
			}

			BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
			tempAssetBundleStruct.urlPart_ = fullcomboClipAssetBundleUrl_;

			yield return StartCoroutine(fullComboMotionLoader_.LoadAssetBundle(tempAssetBundleStruct,false));

			// 個別でモーションがあるか検索する
			if(fullComboMotionLoader_.loadError_ == AssetBundleLoadError.None )
			{
				// Same rule as the clear motion: an error leaves the previous clip in place and
				// logs the name.
				targetFullComboClearMotionClip_ = fullComboMotionLoader_.assetBundleContainer_.GetAsset<AnimationClip>(avatarInfomation.fullComboClearMotionName_);
			}
			else
			{
				Log.Error("fullComboClearMotionName_ UnKnown: " + avatarInfomation.fullComboClearMotionName_);
			}
		}

		private IEnumerator LoadGameOverMotion(AvatarIdCharacterModelInfomation avatarInfomation, InGameInfomationContiner.InGameMusicInfomation infomation)
		{
			if(! isContainLoadReousrce(LoadResourceType.GameOverMotion) ){
				yield break;
			}

			BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
			tempAssetBundleStruct.urlPart_ = gameOverClipAssetBundleUrl_;

			yield return StartCoroutine(gameOverMotionLoader_.LoadAssetBundle(tempAssetBundleStruct,false));

			// Looks up the game-over clip by the avatar's game-over motion name in its own bundle.
			targetGameOverMotionClip_ = gameOverMotionLoader_.assetBundleContainer_.GetAsset<AnimationClip>(avatarInfomation.gameOverMotionName_);
		}


		/// <summary>
		/// ダンスタイプの場合の設定処理
		/// </summary>
		private IEnumerator SetDanceTypeSetting(InGameInfomationContiner.InGameMusicInfomation infomation)
		{

			// DanceType用の処理
			resultAnimatorController_ = new AnimatorOverrideController();
			// Each pair maps an original clip of the common controller to the loaded clip. Where
			// the override is null, the AnimatorOverrideController keeps playing the original clip
			// for that state.
			resultAnimatorController_.runtimeAnimatorController = commonDanceAnimationControllerLoader_.resultAnimatorController_;

			List<AnimationClipPair> tempClipPairList = new List<AnimationClipPair>(7);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetDanceMotionClip_, targetDanceMotionClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetSR_L_A_MotionClip_, targetSR_L_A_MotionClip_);
			// The right skill clip fills the common controller's targetSR_R_B_MotionClip_ slot.
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetSR_R_B_MotionClip_, targetSR_R_A_MotionClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetClearMotionClip_, targetClearMotionClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetFullComboClearClip_, targetFullComboClearMotionClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetGameOverClip_, targetGameOverMotionClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetWaitClip_, targetWaitMotionClip_);
			// The whole pair array is assigned in one step, so every override takes effect
			// together.
			resultAnimatorController_.clips = tempClipPairList.ToArray();

			yield break;
		}


		private IEnumerator SetStepTypeSetting(InGameInfomationContiner.InGameMusicInfomation infomation)
		{

			// Missing step clips are only logged. The controller is still built, with null
			// overrides for those parts.
			if(targetStepStartClip_ == null || targetStepLoopClip_ == null || targetStepEndClip_ == null)
			{
				Log.Error("StepMotionClip is not Found");
			}



			// StepType用の処理
			resultAnimatorController_ = new AnimatorOverrideController();
			resultAnimatorController_.runtimeAnimatorController = commonDanceAnimationControllerLoader_.resultAnimatorController_;

			// A capacity of 9 matches the pairs added below: three step parts plus the six slots
			// shared with the dance setup.
			List<AnimationClipPair> tempClipPairList = new List<AnimationClipPair>(9);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetStepStartMotionClip_, targetStepStartClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetStepLoopMotionClip_, targetStepLoopClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetStepEndMotionClip_, targetStepEndClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetSR_L_A_MotionClip_, targetSR_L_A_MotionClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetSR_R_B_MotionClip_, targetSR_R_A_MotionClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetClearMotionClip_, targetClearMotionClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetFullComboClearClip_, targetFullComboClearMotionClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetGameOverClip_, targetGameOverMotionClip_);
			AddClipsForOverrideController(tempClipPairList, commonDanceAnimationControllerLoader_.targetWaitClip_, targetWaitMotionClip_);
			resultAnimatorController_.clips = tempClipPairList.ToArray();


			yield break;
		}

		/// <summary>
		/// Adds one original-to-override pair with no null checks. A null on either side is passed
		/// through to the controller as it is.
		/// </summary>
		private void AddClipsForOverrideController(List<AnimationClipPair> clipPairList, AnimationClip originalClip, AnimationClip overrideClip)
		{
			AnimationClipPair tempClipPair = new AnimationClipPair();
			tempClipPair.originalClip = originalClip;
			tempClipPair.overrideClip = overrideClip;
			clipPairList.Add(tempClipPair);
		}
		#endregion
		/// <summary>
		/// Releases the common loader, the six clip loaders and the base bundle in that order. It
		/// then destroys resultGameObject_ and drops the animator, avatar and controller
		/// references. The null checks cover loaders that Initialize has not created yet.
		/// </summary>
		public override void UnloadAssetBundleContiner()
		{
			if (commonDanceAnimationControllerLoader_ != null)
			{
				commonDanceAnimationControllerLoader_.UnloadAssetBundleContiner();
			}

			if(leftCostumeSkillMotionLoader_ != null){
				leftCostumeSkillMotionLoader_.UnloadAssetBundleContiner();
			}
			if(rightCostumeSkillMotionLoader_ != null){
				rightCostumeSkillMotionLoader_.UnloadAssetBundleContiner();
			}
	
			if(waitMotionLoader_ != null){
				waitMotionLoader_.UnloadAssetBundleContiner();
			}
			if(clearMotionLoader_ != null){
				clearMotionLoader_.UnloadAssetBundleContiner();
			}
			if(fullComboMotionLoader_ != null){
				fullComboMotionLoader_.UnloadAssetBundleContiner();
			}
			if(gameOverMotionLoader_ != null){
				gameOverMotionLoader_.UnloadAssetBundleContiner();
			}

			base.UnloadAssetBundleContiner();

			UnityEngine.Object.Destroy(resultGameObject_);
			resultAnimator_ = null;
			resultAvatar_ = null;
			resultAnimatorController_ = null;
		}
	}
}
