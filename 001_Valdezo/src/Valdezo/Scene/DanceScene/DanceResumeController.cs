/*
 * Sends playback commands to a dance's body, shoe, facial and camera animators and to their
 * matching stage objects, so callers can start, pause, rewind and resume them together. Callers
 * first pass in the animators through InitializeAnimator and the stage objects through
 * InitailizeDanceStageObject, and every later method skips any slot left null. Motions start as
 * animator triggers on the body and shoe animators only, while speed and pause state also reach
 * the facial and camera parts. To resume, each stage object is moved to a time and then its
 * animator is set back to normal speed.
 */
using UnityEngine;

namespace Valdezo.Scene.DanceScene {
    public class DanceResumeController {
        public Animator bodyAnimator_ {
            get; set;
        }
        public Animator shoeAnimator_ {
            get; set;
        }
        public Animator facialAnimator_ {
            get; set;
        }
        // Camera Animator
        public Animator cameraAnimator_ {
            get; set;
        }
        // StageObject
        public StageObject.BaseStageObject bodyStageObject_;
        public StageObject.BaseStageObject headStageObject_;
        public StageObject.BaseStageObject shoeStageObject_;
        public StageObject.BaseStageObject facialStageObject_;
        public StageObject.CameraStageObject cameraStageObject_;
        RuntimeAnimatorController facialMainAnimatorContorller_ = null;

        public void InitializeAnimator(Animator headAnimator, Animator bodyAnimator, Animator shoeAnimator, Animator facialAnimator, Animator cameraAnimator) {
            this.bodyAnimator_ = bodyAnimator;
            this.shoeAnimator_ = shoeAnimator;
            this.facialAnimator_ = facialAnimator;
            this.cameraAnimator_ = cameraAnimator;
        }

        /// <summary>
        /// Stores the stage objects used by the resume, pause and time-progress methods. The head
        /// object here only receives pause and time-progress values.
        /// </summary>
        public void InitailizeDanceStageObject(StageObject.BaseStageObject headObj, StageObject.BaseStageObject bodyObj, StageObject.BaseStageObject shoeObj, StageObject.BaseStageObject facialObj, StageObject.CameraStageObject cameraStageObj) {
            this.headStageObject_ = headObj;
            this.bodyStageObject_ = bodyObj;
            this.shoeStageObject_ = shoeObj;
            this.facialStageObject_ = facialObj;
            this.cameraStageObject_ = cameraStageObj;
        }
        #region Avatar Motion

        /// <summary>
        /// Builds the trigger name from the button side: Left gives "SR_L" and any other side gives
        /// "SR_R".
        /// </summary>
        public void StartCostumeSkillMotion(Utility.CostumeSkillButtonSide value) {
            string motionName = "SR_";
            if (value == Utility.CostumeSkillButtonSide.Left) {
                motionName += "L";
            } else {
                motionName += "R";
            }
            StartMotion(motionName);
        }

        /// <summary>
        /// Clears both skill triggers so that a pending one cannot fire later, then sends layer 2
        /// of body and shoe straight to its Idle state.
        /// </summary>
        public void EndModelSpecialMotion() {
            if (bodyAnimator_ != null) {
                bodyAnimator_.ResetTrigger("SR_L");
                bodyAnimator_.ResetTrigger("SR_R");
                bodyAnimator_.Play("Idle", 2);
            }

            if (shoeAnimator_ != null) {
                shoeAnimator_.ResetTrigger("SR_L");
                shoeAnimator_.ResetTrigger("SR_R");
                shoeAnimator_.Play("Idle", 2);
            }
        }

        public void StartClearMotion() {
            StartMotion("Clear", false);
        }

        public void StartFullComboClearMotion() {
            StartMotion("FullComboClear", false);
        }

        public void StartGameOverMotion() {
            StartMotion("GameOver", false);
        }

        public void StartWaitMotion() {
            StartMotion("Wait");
        }

        public void ResetMainDance() {
            StartMotion("ReStart");
        }

        /// <summary>
        /// Sets the same trigger on body and shoe so the two stay in step. The facial and camera
        /// animators are not touched here.
        /// </summary>
        void StartMotion(string motionStateName, bool isHeadAnimationStart = true) {
            if (bodyAnimator_ != null) {
                bodyAnimator_.SetTrigger(motionStateName);
            }
            if (shoeAnimator_ != null) {
                shoeAnimator_.SetTrigger(motionStateName);
            }
        }

        void PlayState(string stateName, int layerIndex) {
            if (bodyAnimator_ != null) {
                bodyAnimator_.Play(stateName, layerIndex);
            }
            if (shoeAnimator_ != null) {
                shoeAnimator_.Play(stateName, layerIndex);
            }
        }
        #endregion

        #region InGame Update

        /// <summary>
        /// Checks layer 2 (the third layer) before the Start trigger. The loop stops at the first
        /// null clip, so isEmptyClip ends false only when layer 2 has at least one clip and none of
        /// them is null. For example, two non-null clips give false and Idle is triggered first,
        /// while an empty clip list leaves it true.
        /// </summary>
        public void StartDanceAnimation() {
            if (bodyAnimator_ != null && bodyAnimator_.layerCount >= 3) {
                var overrideLayerClipInfo = bodyAnimator_.GetCurrentAnimatorClipInfo(2);
                bool isEmptyClip = true;
                foreach (var info in overrideLayerClipInfo) {
                    isEmptyClip = info.clip == null;
                    if (isEmptyClip == true) {
                        break;
                    }
                }
                if (isEmptyClip == false) {
                    StartMotion("Idle");
                }
            }

            // Start then goes to body and shoe through StartMotion and, separately, to the camera
            // and facial animators, which StartMotion does not reach.
            StartMotion("Start");
            if (cameraAnimator_ != null) {
                cameraAnimator_.SetTrigger("Start");
            }
            if (facialAnimator_ != null) {
                facialAnimator_.SetTrigger("Start");
            }
        }

        /// <summary>
        /// Rewinds by sending ReStart and setting timeProgress_ to 0 on all five stage objects.
        /// </summary>
        public void ResetDanceAnimation() {
            StartMotion("ReStart");
            SetStageObjectTimeProgressValue(0f);
        }

        /// <summary>
        /// A part resumes only when both its stage object and its animator are present. The stage
        /// object moves to resumeTime before the animator speed goes back to 1, so a part frozen at
        /// speed 0 starts again from the new position. The head has no animator pair here and is
        /// not resumed.
        /// </summary>
        public void ResumeAnimator(float resumeTime) {
            if (bodyStageObject_ != null && bodyAnimator_ != null) {
                bodyStageObject_.ExecuteResumeAnimation(resumeTime);
                bodyAnimator_.speed = 1f;
            }
            if (shoeStageObject_ != null && shoeAnimator_ != null) {
                shoeStageObject_.ExecuteResumeAnimation(resumeTime);
                shoeAnimator_.speed = 1f;
            }
            if (facialStageObject_ != null && facialAnimator_ != null) {
                facialStageObject_.ExecuteResumeAnimation(resumeTime);
                facialAnimator_.speed = 1f;
            }

            if (cameraStageObject_ != null && cameraAnimator_ != null) {
                cameraStageObject_.ExecuteResumeAnimation(resumeTime);
                cameraAnimator_.speed = 1f;
            }
        }

        /// <summary>
        /// Applies one speed to all four animators: 0 freezes them and 1 is normal playback.
        /// </summary>
        public void SetAnimatorSpeedValue(float value) {
            if (bodyAnimator_ != null) {
                bodyAnimator_.speed = value;
            }
            if (shoeAnimator_ != null) {
                shoeAnimator_.speed = value;
            }
            if (cameraAnimator_ != null) {
                cameraAnimator_.speed = value;
            }
            if (facialAnimator_ != null) {
                facialAnimator_.speed = value;
            }
        }

        /// <summary>
        /// Sets the pause flag on all five stage objects, including the head and camera objects.
        /// </summary>
        public void SetStageObectIsStopUpdateValue(bool value) {
            if (bodyStageObject_ != null) {
                bodyStageObject_.isStopUpdate_ = value;
            }
            if (headStageObject_ != null) {
                headStageObject_.isStopUpdate_ = value;
            }
            if (shoeStageObject_ != null) {
                shoeStageObject_.isStopUpdate_ = value;
            }
            if (facialStageObject_ != null) {
                Debug.Log.Debug("facialStageObject_ set isStopUpdate: " + value);
                facialStageObject_.isStopUpdate_ = value;
            }
            if (cameraStageObject_ != null) {
                cameraStageObject_.isStopUpdate_ = value;
            }
        }

        /// <summary>
        /// Writes the same progress value to all five stage objects. ResetDanceAnimation passes 0
        /// to rewind them.
        /// </summary>
        public void SetStageObjectTimeProgressValue(float value) {
            if (bodyStageObject_ != null) {
                bodyStageObject_.timeProgress_ = value;
            }
            if (headStageObject_ != null) {
                headStageObject_.timeProgress_ = value;
            }
            if (shoeStageObject_ != null) {
                shoeStageObject_.timeProgress_ = value;
            }
            if (facialStageObject_ != null) {
                facialStageObject_.timeProgress_ = value;
            }
            if (cameraStageObject_ != null) {
                cameraStageObject_.timeProgress_ = value;
            }
        }
        #endregion
    }
}
