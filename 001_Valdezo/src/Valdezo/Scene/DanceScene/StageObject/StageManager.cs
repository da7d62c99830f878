/*
 * Runs the in-game dance stage: it loads music info and 3D resources, wires the loaded model,
 * cameras and effects into a director and a resume controller, and then starts dance, preview,
 * costume-skill and game-end motions through that director. The expected order is Awake,
 * Initialize, the LoadInGameResources coroutine, and then the play methods. director_ stays null
 * until loading completes its full path. ExecuteAnimatorParameterUpdate is the per-tick driver for
 * the stage objects, the camera and a timed fallback for the clear motion. Model and camera
 * motions report back through paired completion flags, and a stored game-end callback runs once
 * when the model's end motion finishes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.Utility;
using Valdezo.Scene.DanceScene.DanceSceneManager;
using Valdezo.CSwing;
using Valdezo.Debug;
using Valdezo.Data;
using Valdezo.Scene.InGame;


namespace Valdezo.Scene.DanceScene.StageObject
{

	public class StageManager : MonoBehaviour
	{
		/// <summary>
		/// Extra seconds beyond gameEndMotionTime_ before the clear-motion fallback in
		/// ExecuteAnimatorParameterUpdate marks the end as done. A 4 s clip therefore finishes at
		/// 4.5 s of accumulated time.
		/// </summary>
		private const float EndAnimationCompleteInterval = 0.5f;
		
		//リザルト遷移完了＝シーンの終了のタイミングをモデルのとそれ以外のオブジェクトで二重に行ってしまっている
		//二重にAudioResultへの遷移を行ってしまわないようにする補助用のメンバ
		private float currentEndMotionCount_;

		/// <summary>
		/// Set by PlayDanceAnimation. Until it is true, OnModelGameEndMotionEnd ignores model end
		/// events.
		/// </summary>
		private bool isDanceMotionStarted_;
		/// <summary>
		/// Set by PlayGameClearMotion. It turns on the timed fallback and stops the costume-skill
		/// end handlers from firing PreSRMotion again.
		/// </summary>
		private bool isClearMotionStarted_;
		/// <summary>
		/// True between a skill press and the color changer's next callback, which uses it to
		/// choose between starting and ending the skill in the director.
		/// </summary>
		private bool isCostumeSkillMotionStarted_;

		private CostumeSkillButtonSide currentSkillButtnSide_;

		/// <summary>
		/// Both flags must be true for IsGameEndMotionCompleted. Play methods clear them before
		/// each end motion starts.
		/// </summary>
		private bool isModelGameEndMotionEnded_;
		private bool isCameraGameEndMotionEnded_;

		/// <summary>
		/// Whichever costume-skill end handler sees both of these set resets both of them.
		/// </summary>
		private bool isModelCostumeSkillMotionEnded_;
		private bool isCameraCostumeSkillMotionEnded_;

		private bool isExecutingCostumeSkill_=false;

		private float rightSRMotionLength_;
		private float leftSRMotionLength_;

		/// <summary>
		/// Created with this component, then handed to the script initializer and the director, and
		/// later given the animators and stage objects during loading.
		/// </summary>
		private DanceResumeController danceResumeController_=new DanceResumeController();

		private float timeProgress_;

		private CSwingCharacter swing_;

		public BaseStageObject[] stageObjectList_;

		public float deltaTime_;

		/// <summary>
		/// Static, so it is shared by every StageManager. It is cleared in Awake and OnDestroy and
		/// set once loading finishes, including on the early path where the performance flag is
		/// below 1.
		/// </summary>
		public static bool isReady_ = false;

		public bool isStepAnimation_;

		public int loopEndCount_;

		public Transform charaTrans_;

		/// <summary>
		/// Static key used for the music info lookup, resource loading, the DOF and bloom data, and
		/// the swing component's musicId.
		/// </summary>
		public static int music_resource_id_ = 1;

		private System.Action onGameEndMotionCompletedAction_; 
		/// <summary>
		/// The callback is delivered at most once. If the model end motion has already been
		/// recorded, a non-null value runs right away and is not kept. Otherwise it is stored for
		/// OnModelGameEndMotionEnd or for the timed fallback.
		/// </summary>
		public System.Action OnGameEndMotionCompletedAction{
			get{
				return onGameEndMotionCompletedAction_;
			}
			set{
				if(isModelGameEndMotionEnded_ &&  value!=null){
					onGameEndMotionCompletedAction_=value;
					onGameEndMotionCompletedAction_();
					onGameEndMotionCompletedAction_=null;
				}else{
					onGameEndMotionCompletedAction_=value;
				}
			}
		}

		public DanceResumeController DanceResumeController_{
			get{
				return danceResumeController_;
			}
		}

		/// <summary>
		/// Requires LoadInGameResources to have assigned modelScriptInitializer_. Callers that test
		/// the result for null are testing scriptSetter_ only.
		/// </summary>
		public CharacterModelScriptSetter GetScriptSetter(){
			return modelScriptInitializer_. scriptSetter_;
		}
		/// <summary>
		/// Length in seconds of the clear motion, taken from the played clip, or 5 when the clip is
		/// missing. The timed fallback compares against it.
		/// </summary>
		public float gameEndMotionTime_
		{ get; set; }

		public bool IsGameEndMotionCompleted {
			get {
				return isModelGameEndMotionEnded_ && isCameraGameEndMotionEnded_;
			}
		}

		public bool IsCostumeSkillMotionCompleted{
			get {
				return isModelCostumeSkillMotionEnded_ && isCameraCostumeSkillMotionEnded_;
			}
		}

		public bool IsExecutingCostumeSkill{
			get { return isExecutingCostumeSkill_; }
		}


		public Action onEndStagePreview_{ get; private set; }

		public Camera targetCamera_;

		public Camera specialCamera_;

		public Transform cameraParentTransform_;

		public Valdezo.ModelAssetBundleLoader.InGame.StageShadowInfomation.
			StageShadowInfoGetter.StageShadowStruct stageShadowStruct_;

		private Animator renderTextureColorChangeAnimator_;

		private DanceSceneRenderTextureColorChanger changer_;
		private DanceSceneDirector director_;

		private InGame3DResourceLoadManager resourceManager_;
		private InGame3DScriptSetterInitializer modelScriptInitializer_;

		/// <summary>
		/// Returns the length of the side's A clip, or 0 when the loader or clip is missing or the
		/// side is neither Left nor Right. resourceManager_ must already be set.
		/// </summary>
		public float GetSRMotionLength(CostumeSkillButtonSide side){
			DanceMotionLoader loader=resourceManager_.danceMotionLoader_;
			if(side==CostumeSkillButtonSide.Left){
				if(loader!=null && loader.targetSR_L_A_MotionClip_!=null){
					return loader.targetSR_L_A_MotionClip_.length;
				}
			}else if(side==CostumeSkillButtonSide.Right){
				if(loader!=null && loader.targetSR_R_A_MotionClip_!=null){
					return loader.targetSR_R_A_MotionClip_.length;
				}
			}
			return 0.0f;
		}

		public bool isLoadSuccess_{ get; private set; }


		private void Awake ()
		{
			isReady_ = false;
			// Parks the character away from the stage. LoadInGameResources moves it back to the
			// local origin once everything is loaded.
			charaTrans_.position=new Vector3(100.0f,100.0f,0.0f);
			
			if (targetCamera_ == null) {
				Valdezo.Debug.Log.Error ("camera is not attached");
				Transform camTrans=transform.FindChild("camera");
				if(camTrans==null){
					Valdezo.Debug.Log.Error("camera is not found");
					// Returning here also skips the special-camera lookup, so specialCamera_ keeps
					// whatever was assigned.
					return;
				}
				targetCamera_=camTrans.gameObject.GetComponent<Camera>();
			}
			
			targetCamera_. enabled = false;

			if (specialCamera_ == null) {
				Transform trans = transform.FindChild ("SpecialCamera");
				if (trans != null) {
					specialCamera_=trans.gameObject.GetComponent<Camera>();
				} else {
					Valdezo.Debug.Log.Error("SpecialCamera is not found");
				}
			}

			// Skipped when specialCamera_ could not be found.
			if (specialCamera_ != null) {
				specialCamera_. enabled = false;
			}
		}
		
		/// <summary>
		/// The animator must be non-null, since its gameObject is read. The color changer on that
		/// object is pointed at OnPlayDirectorCotumeSkillMotion, which links the PreSRMotion
		/// trigger to starting and ending the costume skill in the director.
		/// </summary>
		public void Initialize (Animator renderTextureColorChangeAnimator)
		{
			renderTextureColorChangeAnimator_ = renderTextureColorChangeAnimator;
			changer_ = renderTextureColorChangeAnimator_.gameObject.GetComponent<DanceSceneRenderTextureColorChanger> ();
			if (changer_ != null) {
				changer_. onPreSRMotionChangeMaxAction_ = OnPlayDirectorCotumeSkillMotion;
			}
		}
		
		
		public IEnumerator LoadInGameResources (int optionPerformanceFlagValue,List<LoadResourceType> loadResourceTypeList=null)
		{
			// Starts optimistic; the load-error callback and the failed checks below clear it, and
			// it is tested after resource loading.
			isLoadSuccess_ = true;
			AssetDownloadManager. Instance.Stop();
			GameObject go = gameObject;
			resourceManager_ = go. GetComponent<InGame3DResourceLoadManager> ();
			if (resourceManager_ == null) {
				resourceManager_ = go. AddComponent<InGame3DResourceLoadManager> ();
			}
			// The error callback may run at any time during loading. It only records the failure,
			// and the check after resource loading acts on it.
			resourceManager_.Initialize(optionPerformanceFlagValue,(x,y)=>{
				Dbg.Error("AssetBundleLoadError"+x);
				isLoadSuccess_=false;
			},loadResourceTypeList);
			
			modelScriptInitializer_=go.GetComponent<InGame3DScriptSetterInitializer>();
			
			if(modelScriptInitializer_==null){
				modelScriptInitializer_=go.AddComponent<InGame3DScriptSetterInitializer>();
			}
			
			yield return StartCoroutine(InGameInfomationContiner.Instance.LoadInGameInfomation());
			if (!InGameInfomationContiner.Instance.isLoadSuccess_) {
				isLoadSuccess_=false;
				// Forcing the flag to 0 makes the later resource load run in its reduced mode. The
				// failure check after it then ends the coroutine anyway.
				optionPerformanceFlagValue=0;
			}


			
			InGameInfomationContiner.InGameMusicInfomation inGameInfo =
				InGameInfomationContiner.Instance.GetMusicInfomation (music_resource_id_);
			// A missing asset name is treated the same way as a failed info load.
			if(string.IsNullOrEmpty(inGameInfo.assetName_)){
				isLoadSuccess_=false;
				optionPerformanceFlagValue=0;
			}
			
			//ここは３D描画が止まり次第読み込み開始
			yield return StartCoroutine (resourceManager_.LoadInGameResources (music_resource_id_, optionPerformanceFlagValue,inGameInfo, loadResourceTypeList));

			// Failure leaves isReady_ false and director_ null, and the character stays parked.
			if(!resourceManager_.isSuccess_ || !isLoadSuccess_){
				isLoadSuccess_=false;
				yield break;
			}

			// Below 1, only resources are loaded: no scripts, director, swing or stage objects are
			// set up, and only isReady_ is set.
			if(optionPerformanceFlagValue<1){
				isReady_ = true;
				yield break;
			}

			// The script setter must finish first, because the director, the swing component and
			// the resume controller all read its setters.
			yield return StartCoroutine (modelScriptInitializer_. SetAndInitializeScript (resourceManager_, charaTrans_. gameObject, inGameInfo,resourceManager_.avatarIdCharacterInfomation_,danceResumeController_,this));
			
			director_=new DanceSceneDirector(resourceManager_.bgManager_,resourceManager_.cameraManager_,resourceManager_.modelEffectManager_,
			                                 danceResumeController_,modelScriptInitializer_.scriptSetter_,resourceManager_.costumeSkillFacialLoader_,
			                                 resourceManager_.stageFacialLoader_);
			
			swing_=resourceManager_.modelLoader_.bodyObject_.AddComponent<CSwingCharacter>();
			swing_.avatarId=resourceManager_.modelLoader_.avatarIdModelInfomation_.avatarId_;
			swing_.musicId=music_resource_id_;
			// Swing calculation stays off until PlayGameClearMotion or StopPreview clears this
			// flag.
			swing_.noCalcFlag=true;

			loopEndCount_ = inGameInfo.loopCount_;
			isStepAnimation_ = inGameInfo.danceType_ == DanceType.Step;
			
			resourceManager_.cameraManager_.InitializeFxPro(GetScriptSetter().bodyInfoSetter_.spine2Transform_);
			

			// GetUsedPostEffect is read as a bit mask: bit 1 loads DOF data and bit 4 loads bloom
			// data, the latter passing whether the difficulty is Expert.
			if((Utility.Utility.GetUsedPostEffect() & 1) >0){
				yield return StartCoroutine(Effect.CSVLoader.DofInfomation.Instance_.LoadDofInfomation(music_resource_id_));
			}
			
			if((Utility.Utility.GetUsedPostEffect() & 4) >0){
				Difficulty targetDifficulty=DifficultyConverter.ConvertDifficultyFromInt(DataManager.InGamePrepareData.Difficulty_);
				yield return StartCoroutine(Effect.CSVLoader.BloomInfomation.Instance_.LoadBloomInfomation(music_resource_id_,resourceManager_.modelLoader_.avatarIdModelInfomation_.avatarId_,targetDifficulty==Difficulty.Expert));
			}

			resourceManager_.cameraManager_.InitializePostEffectParameter();

			MainSoundManager. Instance_.ForceStopAllDuringDLBGMObject();
			MainSoundManager. Instance_.NotPauseCancelForceStopAll();
			
			
			danceResumeController_.InitializeAnimator(
				modelScriptInitializer_. scriptSetter_.headInfoSetter_.targetAnimator_,
				modelScriptInitializer_.scriptSetter_.bodyInfoSetter_.targetAnimator_,
				modelScriptInitializer_.scriptSetter_.shoeInfoSetter_.targetAnimator_,
				modelScriptInitializer_.scriptSetter_.headInfoSetter_.facialAnimator_,
				resourceManager_.cameraManager_.loadedCameraStructDictionary_[InGameCameraType.MainCamera].animator_);
			
			// The facial stage object given to the resume controller is danceFacialStageObject_
			// when present, and danceFacialSetterStageObject_ otherwise.
			if (modelScriptInitializer_. scriptSetter_. headInfoSetter_. danceFacialStageObject_ != null) {
				danceResumeController_.InitailizeDanceStageObject(
					modelScriptInitializer_. scriptSetter_.headInfoSetter_.danceStageObject_,
					modelScriptInitializer_. scriptSetter_.bodyInfoSetter_.danceStageObject_,
					modelScriptInitializer_. scriptSetter_.shoeInfoSetter_.danceStageObject_,
					modelScriptInitializer_. scriptSetter_.headInfoSetter_.danceFacialStageObject_,
					resourceManager_.cameraManager_.loadedCameraStructDictionary_[InGameCameraType.MainCamera].baseStageObject_ as CameraStageObject);
			} else {
				danceResumeController_.InitailizeDanceStageObject(
					modelScriptInitializer_. scriptSetter_.headInfoSetter_.danceStageObject_,
					modelScriptInitializer_. scriptSetter_.bodyInfoSetter_.danceStageObject_,
					modelScriptInitializer_. scriptSetter_.shoeInfoSetter_.danceStageObject_,
					modelScriptInitializer_. scriptSetter_.headInfoSetter_.danceFacialSetterStageObject_,
					resourceManager_.cameraManager_.loadedCameraStructDictionary_[InGameCameraType.MainCamera].baseStageObject_ as CameraStageObject);
			}

			// Collected only here, so ExecuteAnimatorParameterUpdate drives no stage objects until
			// loading has gone the full path.
			stageObjectList_=GetComponentsInChildren<BaseStageObject>();
			
			charaTrans_.localPosition=Vector3.zero;
			isReady_ = true;
			isLoadSuccess_=true;
		}
		
		
		public void SetAvatarRenderValue (bool value)
		{
			if(GetScriptSetter()!=null){
				GetScriptSetter().SetRenderEnable(value);
			}
		}
		
		
		
		/// <summary>
		/// Needs director_. The avatar is shown but the head is hidden; PlayDanceAnimation shows
		/// the head again.
		/// </summary>
		public void PlayStagePreviewMotion (System.Action onEndAction = null)
		{
			onEndStagePreview_ = onEndAction;
			director_.StartPreview();
			
			SetAvatarRenderValue (true);
			if (GetScriptSetter () != null) {
				GetScriptSetter (). headInfoSetter_.SetRenderEnable (false);
			}
		}
		
		public void SetHeadAnimatorTriger (string trigerName)
		{
			// After the trigger, the head's facial object takes the body's loop count so both stay
			// on the same loop.
			GetScriptSetter (). headInfoSetter_. facialAnimator_.SetTrigger (trigerName);
			if(GetScriptSetter (). headInfoSetter_. danceFacialStageObject_!=null){
				GetScriptSetter (). headInfoSetter_. danceFacialStageObject_.currentLoopCount_=
					GetScriptSetter (). bodyInfoSetter_. danceStageObject_. currentLoopCount_;
			}
		}
		
		public void SetHeadDanceObjectStepStartLength (float length)
		{
			if(GetScriptSetter (). headInfoSetter_. danceFacialStageObject_!=null){
				GetScriptSetter (). headInfoSetter_. danceFacialStageObject_. stepStartLength_=length;
			}
		}
		public void SetHeadDanceObjectStepLoopUnitLength (float length)
		{
			if(GetScriptSetter (). headInfoSetter_. danceFacialStageObject_!=null){
				GetScriptSetter (). headInfoSetter_. danceFacialStageObject_. stepLoopLength_=length;
			}
		}
		
		
		public void ExecuteAnimatiorParameterUpdateOnlyOnStartCamera (float elapsedTime)
		{
			if (resourceManager_ != null && resourceManager_. cameraManager_ != null) {
				resourceManager_. cameraManager_.ExecuteUpdateOnStartAnimation(elapsedTime);
			}
			
		}
		
		
		/// <summary>
		/// The order per tick is stage objects, camera, and then the clear-motion fallback.
		/// Example: with gameEndMotionTime_ 4 and 0.5 s ticks, the count reaches 4.5 on the ninth
		/// tick, the stored callback runs once and both flags are set. IsGameEndMotionCompleted
		/// then stops further counting.
		/// </summary>
		public void ExecuteAnimatorParameterUpdate (float elapsedTime)
		{
			deltaTime_ = elapsedTime;
			timeProgress_ += elapsedTime;
			if (stageObjectList_ != null) {
				foreach (var element in stageObjectList_) {
					element.ExecuteAnimatorParameterUpdate (elapsedTime);
				}
			}

			if (resourceManager_ != null && resourceManager_. cameraManager_ != null) {
				resourceManager_. cameraManager_.ExecuteUpdate(elapsedTime);
			}

			if(isClearMotionStarted_ && !IsGameEndMotionCompleted){
				currentEndMotionCount_+=elapsedTime;
				if(currentEndMotionCount_-EndAnimationCompleteInterval>=gameEndMotionTime_){
					if(onGameEndMotionCompletedAction_!=null){
						onGameEndMotionCompletedAction_();
						onGameEndMotionCompletedAction_=null;
					}
					isModelGameEndMotionEnded_ = true;
					isCameraGameEndMotionEnded_ = true;
				}
			}
			
		}

		public void SetComboCount(int combo){

			if(resourceManager_.bgManager_.GetStage000Director()!=null){
				resourceManager_.bgManager_.GetStage000Director().currentComboCount_=combo;
			}

		}

		/// <summary>
		/// Clears the static ready flag so a later scene does not see a stale true.
		/// </summary>
		void OnDestroy () {
			isReady_ = false;
		}

		#region Fadeイベント受信メソッド
		public void OnModelGameEndMotionEnd(){

				// Events that arrive before PlayDanceAnimation are dropped, leaving the flag and
				// the stored callback unchanged.
				if(!isDanceMotionStarted_){
					return;
				}
				isModelGameEndMotionEnded_=true;
				
				if(onGameEndMotionCompletedAction_!=null){
					onGameEndMotionCompletedAction_();
					onGameEndMotionCompletedAction_=null;
				}
		}

		public void OnCameraGameEndMotionEnd(){
				// The camera end only stops the director; the callback waits for the model end or
				// the fallback.
				isCameraGameEndMotionEnded_=true;
			director_.Stop();
		}

		public void OnModelCotusmeSkillMotionEnd(){
			
			isModelCostumeSkillMotionEnded_ = true;
			
			// Runs only when the camera end has also arrived. Firing PreSRMotion again, with
			// isCostumeSkillMotionStarted_ already cleared, leads the changer's callback to end
			// the skill in the director. Resetting both flags makes the pair ready for the next
			// skill.
			if (!isClearMotionStarted_ && IsCostumeSkillMotionCompleted) {
				if(renderTextureColorChangeAnimator_!=null){
					renderTextureColorChangeAnimator_.SetTrigger("PreSRMotion");
				}
				isModelCostumeSkillMotionEnded_ = false;
				isCameraCostumeSkillMotionEnded_ = false;
				isExecutingCostumeSkill_=false;
			}
			
		}

		public void OnCameraCostumeSkillMotionEnd(){
			isCameraCostumeSkillMotionEnded_ = true;
			
			// Same as the model handler, so the skill ends on whichever of the two end events
			// arrives second.
			if (!isClearMotionStarted_ && IsCostumeSkillMotionCompleted) {
				if(renderTextureColorChangeAnimator_!=null){
					renderTextureColorChangeAnimator_.SetTrigger("PreSRMotion");
				}
				isModelCostumeSkillMotionEnded_ = false;
				isCameraCostumeSkillMotionEnded_ = false;
				isExecutingCostumeSkill_=false;
			}
		}

		public void OnModelDanceMotionEnded(){
		}

		public void OnCameraDanceMotionEnded(){
		}

		#endregion

		public void StopMotion(){

			director_.Stop();
		}

		public void UnDoStopMotion(){
			director_.RestAnimatorSpeed();
		}

		/// <summary>
		/// Called back by the color changer. The first call after a press starts the skill for the
		/// stored side and clears the started flag, and a later call ends it.
		/// </summary>
		void OnPlayDirectorCotumeSkillMotion ()
		{
			if (isCostumeSkillMotionStarted_) {
				director_.StartCostumeSkill (currentSkillButtnSide_);
				isCostumeSkillMotionStarted_ = false;
			}else{
				director_.EndCostumeSkill();
			}
		}



		#region ゲーム終了に伴うモーション制御、コンボと体力のぺナルティによらないゲームオーバーモーションの再生。
		/// <summary>
		/// Each branch times the end by the clip of the motion it plays. With no clip, the motion
		/// time defaults to 5 s.
		/// </summary>
		public void PlayGameClearMotion(bool isFullCombo,System.Action onGameClearMotionComplted)
		{
			


			// Enables swing calculation for the clear motion, as StopPreview also does.
			CSwingManager.Instance. FixDown (-1);
			if (swing_ != null) {
				swing_.noCalcFlag = false;
			}

			// Both flags are cleared before the callback is assigned at the end, so the setter
			// stores it instead of running it at once.
			isModelGameEndMotionEnded_ = false;
			isCameraGameEndMotionEnded_ = false;
			isClearMotionStarted_ = true;
			director_.StartGameClear (isFullCombo);
			if(isFullCombo){
				if(resourceManager_.danceMotionLoader_.targetFullComboClearMotionClip_!=null){
					gameEndMotionTime_=resourceManager_.danceMotionLoader_.targetFullComboClearMotionClip_.length;
				}else{
					gameEndMotionTime_=5.0f;
				}
				Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation info=
					Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetFullComboGameEndInfomation();
				// Invoke looks the method up by its name string, so renaming
				// PlayFullComboClearVoice silently stops the voice. The same holds for every voice
				// method called through Invoke here.
				Invoke("PlayFullComboClearVoice",info.voiceStartTime_);
			}else{
				if(resourceManager_.danceMotionLoader_.targetClearMotionClip_!=null){
					gameEndMotionTime_=resourceManager_.danceMotionLoader_.targetClearMotionClip_.length;
				}else{
					gameEndMotionTime_=5.0f;
				}
				Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation info=
					Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetClearGameEndInfomation();
				Invoke("PlayClearVoice",info.voiceStartTime_);
			}
			OnGameEndMotionCompletedAction=onGameClearMotionComplted;
		}


		public void PlayDanceAnimation ()
		{
			if (GetScriptSetter () != null) {
				GetScriptSetter (). headInfoSetter_.SetRenderEnable (true);
			}
			// From now on, model end events are accepted by OnModelGameEndMotionEnd.
			isDanceMotionStarted_ = true;

			director_.StartDane();
			
		}


		public void PlayGameOverMotion(System.Action onGameOverMotionCompltedAction)
		{
			// isClearMotionStarted_ is left untouched, so the timed fallback does not run for game
			// over. The callback waits for OnModelGameEndMotionEnd, which requires
			// PlayDanceAnimation to have run.
			isCameraGameEndMotionEnded_=false;
			isModelGameEndMotionEnded_=false;
			
			director_.StartGameOver();
			OnGameEndMotionCompletedAction=onGameOverMotionCompltedAction;

			Invoke("PlayGameOverVoice",Scene.InGame.Sound.PlayVoiceDirector.Instatnce.hp0VoiceName_.voiceStartTime_);
		}
		#endregion
		
	/******************************************/
	/*               SR観衆モーション                */
	/******************************************/
		#region SRのモーションを再生
		public void PlayCostumeSkillMotion(CostumeSkillButtonSide sideValue )
		{
			// Only the first press fires PreSRMotion. Further presses while a start is pending
			// only change the side and play the voice.
			isExecutingCostumeSkill_=true;
			// これがfalseになるときは、Updateの前だと思われるので、チェックしません。

			if (!isCostumeSkillMotionStarted_) {
				isCostumeSkillMotionStarted_=true;
				if(renderTextureColorChangeAnimator_!=null){
					renderTextureColorChangeAnimator_.SetTrigger("PreSRMotion");
				}
			}

			// This side is what OnPlayDirectorCotumeSkillMotion passes to the director, so the
			// most recent press wins.
			currentSkillButtnSide_=sideValue;
			if(sideValue==Valdezo.Utility.CostumeSkillButtonSide.Left){
				MainSoundManager. Instance_
					.PlayVoiceInGame(Scene.InGame.Sound.PlayVoiceDirector.Instatnce.leftCostumeSkillVoiceName_.cue_name, 
					                 Scene.InGame.Sound.PlayVoiceDirector.Instatnce.leftCostumeSkillVoiceName_.cue_sheet_index);
			}else{
				MainSoundManager. Instance_
					.PlayVoiceInGame(Scene.InGame.Sound.PlayVoiceDirector.Instatnce.rightCostumeSkillVoiceName_.cue_name,
					                 Scene.InGame.Sound.PlayVoiceDirector.Instatnce.rightCostumeSkillVoiceName_.cue_sheet_index);
			}
		}
		#endregion

		//*****************************************************/
		//************メッソドの補助的なメソッド達**************************/
		//*****************************************************/
		
		//ステージプレビューの停止,
		public void StopPreview(){
			// Enables swing calculation before the director stops the preview.
			CSwingManager.Instance.FixDown(-1);
			if (swing_ != null) {
				swing_.noCalcFlag = false;
			}
			director_.ExecutePreviewStop();
		}

		
		public void Stop(){
			director_.Stop();
		}
		
		//ダンスモーションの再生
		public void ReStart(){
			// Clears any pending or running costume skill state so that a later press starts a new
			// skill.
			isExecutingCostumeSkill_=false;
			isCostumeSkillMotionStarted_=false;
			director_.RestAnimatorSpeed();
		}

		public void OnDecidedContinue(float resumeTime){
			// Clears costume skill state as ReStart does, then lets the director resume from
			// resumeTime.
			isExecutingCostumeSkill_=false;
			isCostumeSkillMotionStarted_=false;
			director_.ExecuteDecidedContinue(resumeTime,true);
		}

		public void OnRestartCountDownFinish(){

			ReStart();
		}

		public void OnDecidedGameOver(System.Action onAfterDecidedGameOver)
		{
			// The completion flags are not cleared here, so if the model end was already recorded,
			// the callback runs at this assignment, before the director is told.
			OnGameEndMotionCompletedAction=onAfterDecidedGameOver;
			director_.ExecuteDecidedGameOver();
			Invoke("PlayGameOverDecideVoice",Scene.InGame.Sound.PlayVoiceDirector.Instatnce.gameOverDecidedVoiceName_.voiceStartTime_);
		}

		public void PlayClearVoice(){
			MainSoundManager.Instance_.PlayVoice(Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetClearGameEndInfomation().voiceString_);
		}

		public void PlayFullComboClearVoice(){
			MainSoundManager.Instance_.PlayVoice(Scene.InGame.Sound.PlayVoiceDirector.
			                                     Instatnce.GetFullComboGameEndInfomation().voiceString_);
		}

		public void PlayGameOverVoice(){
			// Stops all voices before playing, so the game-over voice replaces any voice still
			// playing.
			MainSoundManager.Instance_.StopAllVoice();
			MainSoundManager.Instance_.PlayVoice(Scene.InGame.Sound.PlayVoiceDirector.Instatnce.hp0VoiceName_.voiceString_);
		}

		public void PlayGameOverDecideVoice(){
			MainSoundManager.Instance_.StopAllVoice();
			MainSoundManager.Instance_.PlayVoice(Scene.InGame.Sound.PlayVoiceDirector.Instatnce.gameOverDecidedVoiceName_.voiceString_);
		}


		//再開ボタンからの再開
		public void ResumeAnimator(float resumeTime,bool isGameOverResume){
			// Returns without doing anything when loading has not created the director.
			if(director_==null){
				return;
			}
			director_.ResumeDance(resumeTime,isGameOverResume);
		}
	}

}
