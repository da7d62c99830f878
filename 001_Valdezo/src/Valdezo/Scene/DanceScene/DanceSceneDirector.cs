/*
 * Drives the dance scene's phases: stage preview, costume skill, clear, game over, pause and
 * resume. It does this by moving the background, camera and effect managers, the facial loaders
 * and a DanceResumeController together. Every collaborator comes in through the constructor and is
 * kept for the object's lifetime, so they must exist before any phase method runs. Most phases
 * move the facial animation off the head onto a separate facial object through
 * ChangeCostumeSkillFacialController, then give it back through ResetCostumeSkillFacialController.
 * Stop pauses by setting speeds to 0, and RestAnimatorSpeed or ResumeDance set them back to 1.
 */
using UnityEngine;

namespace Valdezo.Scene.DanceScene {
    public class DanceSceneDirector {
        public ModelAssetBundleLoader.InGame.CharacterModelScriptSetter scriptSetter_{
            get; set;
        }

        public ModelAssetBundleLoader.InGame.InGameFacialLoader.StageFacialLoader stageFacialLoader_ {
            get; set;
        }

        DanceSceneManager.InGameBGManager bgManager_;
        DanceSceneManager.InGameCameraManager cameraManager_;
        DanceSceneManager.InGameModelEffectManager effectManager_;
        ModelAssetBundleLoader.InGame.InGameFacialLoader.CostumeSkillFacialLoader costumeSkillFacialLoader_;
        DanceResumeController danceResumeController_;
        
        public DanceSceneDirector(DanceSceneManager.InGameBGManager bgManager, DanceSceneManager.InGameCameraManager cameraManager, DanceSceneManager.InGameModelEffectManager effectManager, DanceResumeController resumeController, ModelAssetBundleLoader.InGame.CharacterModelScriptSetter scriptSetter, ModelAssetBundleLoader.InGame.InGameFacialLoader.CostumeSkillFacialLoader costumeSkillLoader, ModelAssetBundleLoader.InGame.InGameFacialLoader.StageFacialLoader stageFacialLoder) {
            this.bgManager_ = bgManager;
            this.cameraManager_ = cameraManager;
            this.effectManager_ = effectManager;
            this.danceResumeController_ = resumeController;
            this.scriptSetter_ = scriptSetter;
            this.costumeSkillFacialLoader_ = costumeSkillLoader;
            this.stageFacialLoader_ = stageFacialLoder;
        }

        /// <summary>
        /// Shows the stage preview. The stage dance object keeps updating, the stage facial
        /// controller is swapped in and set to its clear facial state, the background is shown,
        /// stage effects are hidden, the preview camera is selected and the wait motion is
        /// triggered.
        /// </summary>
        public void StartPreview() {
            costumeSkillFacialLoader_.SetStageDanceObjectUpdateValue(true);
            ChangeCostumeSkillFacialController(stageFacialLoader_.GetStageFacialController);
            costumeSkillFacialLoader_.facialObjectFacialAnimator_.Play(stageFacialLoader_.clearFacialStateName_);

            bgManager_.SetBGRendererValue(true);
            effectManager_.SetEffectStageRenderValue(false);
            cameraManager_.ChangeSpecialCamera(Utility.InGameCameraType.StagePreview);
            danceResumeController_.StartWaitMotion();
        }

        public void StartCostumeSkill(Utility.CostumeSkillButtonSide sideValue) {
            // Returns with nothing changed when the pressed side has no loaded facial controller,
            // so the skill never starts half-way.
            if (costumeSkillFacialLoader_.resultFacialControllerLeft_ == null && sideValue == Utility.CostumeSkillButtonSide.Left) {
                return;
            }
            if (costumeSkillFacialLoader_.resultFacialControllerRight_ == null && sideValue == Utility.CostumeSkillButtonSide.Right) {
                return;
            }

            // The stage dance object stops updating while the skill plays. Then the background is
            // hidden, and the skill effect, the SR_L or SR_R motion and the matching camera
            // follow.
            costumeSkillFacialLoader_.SetStageDanceObjectUpdateValue(false);
            if (sideValue == Utility.CostumeSkillButtonSide.Left) {
                ChangeCostumeSkillFacialController(costumeSkillFacialLoader_.resultFacialControllerLeft_);
            } else {
                ChangeCostumeSkillFacialController(costumeSkillFacialLoader_.resultFacialControllerRight_);
            }

            bgManager_.SetBGRendererValue(false);
            effectManager_.StartSkillEffect();

            danceResumeController_.StartCostumeSkillMotion(sideValue);

            if (sideValue == Utility.CostumeSkillButtonSide.Left) {
                cameraManager_.ChangeSpecialCamera(Utility.InGameCameraType.SR_Left);
            } else {
                cameraManager_.ChangeSpecialCamera(Utility.InGameCameraType.SR_Right);
            }
        }

        public void StartGameClear(bool isFullComboClear) {
            // Both clear controllers must be loaded even though only one is used, and if either is
            // null the whole clear sequence is skipped.
            if (stageFacialLoader_.gameClearFacialAnimatorController_ == null ||
                stageFacialLoader_.gameFullComboClearAnimatorContorller_ == null) {
                return;
            }

            costumeSkillFacialLoader_.SetStageDanceObjectUpdateValue(false);

            bgManager_.SetBGRendererValue(true);
            effectManager_.SetEffectStageRenderValue(false);

            // isFullComboClear chooses the facial controller, the motion and the camera as one
            // set. The clear particle plays in either case.
            if (isFullComboClear == false) {
                ChangeCostumeSkillFacialController(stageFacialLoader_.gameClearFacialAnimatorController_);
                danceResumeController_.StartClearMotion();
                cameraManager_.ChangeSpecialCamera(Utility.InGameCameraType.Clear);
            } else {
                ChangeCostumeSkillFacialController(stageFacialLoader_.gameFullComboClearAnimatorContorller_);
                danceResumeController_.StartFullComboClearMotion();
                cameraManager_.ChangeSpecialCamera(Utility.InGameCameraType.FullClear);
            }

            effectManager_.StartClearParticle();
        }

        public void StartGameOver() {
            // Freezes the camera animator and pauses all stage objects before the game-over
            // trigger, so the camera holds its view while body and shoe get the new motion.
            ChangeCostumeSkillFacialController(stageFacialLoader_.gameOverFacialAnimatorController_);
            bgManager_.SetBGRendererValue(true);
            effectManager_.EndSkillEffect();
            cameraManager_.ChangeSpecialCamera(Utility.InGameCameraType.GameOver);
            danceResumeController_.cameraAnimator_.speed = 0f;
            danceResumeController_.SetStageObectIsStopUpdateValue(true);
            danceResumeController_.StartGameOverMotion();
        }

        void OnEndGameOverAvatarMotion() {
            this.Stop();
        }

        public void ExecuteDecidedGameOver() {
            // Through RestAnimatorSpeed, sets all four resume-controller animators and the facial
            // object back to speed 1, which includes the camera animator that StartGameOver froze,
            // and restarts the background and skill particles.
            RestAnimatorSpeed();
            cameraManager_.RestAnimatorSpeedForResumeCamera();
        }

        public void ExecuteDecidedContinue(float resumeTime, bool isGameOverResume) {
            // Order matters here. The skill and the facial swap are undone and the stage objects
            // unpaused before ResumeDance moves everything to resumeTime. The final Stop then sets
            // speeds to 0, so playback holds at that point until something such as
            // RestAnimatorSpeed sets them to 1 again.
            EndCostumeSkill();
            ResetCostumeSkillFacialController();
            danceResumeController_.SetStageObectIsStopUpdateValue(false);
            ResumeDance(resumeTime, true);
            this.Stop();
        }

        public void ExecutePreviewStop() {
            // Returns to the main camera and starts the dance at speed 0.000001. At that speed one
            // real second moves the animators forward by only a millionth of a second, so the pose
            // stays at the start.
            ResetCostumeSkillFacialController();
            cameraManager_.ChangeSpecialCamera(Utility.InGameCameraType.MainCamera);
            danceResumeController_.StartDanceAnimation();
            danceResumeController_.SetAnimatorSpeedValue(0.000001f);
        }

        public void StartDane() {
            // Gives the face back to the head, shows the background, hides stage effects, and
            // starts the dance and background animation at normal speed.
            ResetCostumeSkillFacialController();

            bgManager_.SetBGRendererValue(true);
            effectManager_.SetEffectStageRenderValue(false);
            danceResumeController_.StartDanceAnimation();
            danceResumeController_.SetAnimatorSpeedValue(1f);
            bgManager_.StartBGAnimation();
        }

        public void Stop() {
            // Pauses by setting speeds to 0 rather than disabling components, so RestAnimatorSpeed
            // can carry on from the same frame.
            danceResumeController_.SetAnimatorSpeedValue(0f);
            costumeSkillFacialLoader_.facialObjectFacialAnimator_.speed = 0f;
            cameraManager_.StopCamera();
            bgManager_.StopBGAnimation();
            effectManager_.PauseSkillParticle();
        }

        public void RestAnimatorSpeed() {
            danceResumeController_.SetAnimatorSpeedValue(1f);
            costumeSkillFacialLoader_.facialObjectFacialAnimator_.speed = 1f;
            cameraManager_.RestAnimatorSpeedForResumeCamera();
            bgManager_.ReStartBGAnimation();
            effectManager_.ReStartSkillParticle();
        }

        /// <summary>
        /// ゲームオーバー時と一時停止時のダンスをレジュームする処理
        /// </summary>
        /// <param name="resumeTime">再開するタイミング</param>
        /// <param name="isGameOverResume">ゲームオーバーからの再開。trueの場合、SpecialCameraの設定をいじる</param>
        public void ResumeDance(float resumeTime, bool isGameOverResume) {
            // Only a resume from game over shows the background, ends the skill effect and
            // switches to the main camera. A resume from a plain pause keeps the current view.
            if (isGameOverResume == true) {
                bgManager_.SetBGRendererValue(true);
                effectManager_.EndSkillEffect();
                cameraManager_.ChangeSpecialCamera(Utility.InGameCameraType.MainCamera);
            }
            // The camera, the dance parts and the background each move to resumeTime.
            // RestAnimatorSpeed runs before ResumeAnimator, which again sets each animator that
            // has a stage object to speed 1.
            cameraManager_.ExecuteResumeCameraManager(resumeTime);
            RestAnimatorSpeed();
            danceResumeController_.ResumeAnimator(resumeTime);
            bgManager_.ExecuteResumeAnimator(resumeTime);
        }

        public void EndCostumeSkill() {
            // Clears the pending skill triggers and sends body and shoe back to Idle, gives the
            // face back to the head, shows the background, ends the effect and returns to the main
            // camera.
            danceResumeController_.EndModelSpecialMotion();
            ResetCostumeSkillFacialController();
            bgManager_.SetBGRendererValue(true);
            effectManager_.EndSkillEffect();
            cameraManager_.ChangeSpecialCamera(Utility.InGameCameraType.MainCamera);
        }

        private void ChangeCostumeSkillFacialController(RuntimeAnimatorController targetController) {
            // Hides the head's renderer and turns off its transformCopy_, then shows the separate
            // facial object. The controller is swapped and the facial stage object reset only when
            // both the animator and the target are non-null.
            scriptSetter_.headInfoSetter_.SetRenderEnable(false);
            scriptSetter_.headInfoSetter_.transformCopy_.enabled = false;
            costumeSkillFacialLoader_.SetRenderEnableValue(true);
            if (costumeSkillFacialLoader_.facialObjectFacialAnimator_ != null && targetController != null) {
                costumeSkillFacialLoader_.facialObjectFacialAnimator_.runtimeAnimatorController = targetController;
                costumeSkillFacialLoader_.ResetFacialDanceStageObject();
            }

            // Whatever the swap did, the facial stage object's time is set to 0 and it is
            // unpaused, so the facial clip plays from its start.
            costumeSkillFacialLoader_.headModelInfoSetter_.danceFacialStageObject_.timeProgress_ = 0f;
            costumeSkillFacialLoader_.headModelInfoSetter_.danceFacialStageObject_.isStopUpdate_ = false;
        }

        public void ResetCostumeSkillFacialController() {
            // Reverses ChangeCostumeSkillFacialController: the head is shown, transformCopy_ is
            // turned on, the facial object is hidden and its controller is set to null.
            scriptSetter_.headInfoSetter_.SetRenderEnable(true);
            scriptSetter_.headInfoSetter_.transformCopy_.enabled = true;
            costumeSkillFacialLoader_.SetRenderEnableValue(false);
            costumeSkillFacialLoader_.facialObjectFacialAnimator_.runtimeAnimatorController = null;
        }
    }
}
