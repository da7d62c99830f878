/*
 * Sets up an out-game character built from head, body and shoe objects. Start attaches out-game
 * info-setter components that are missing, wires each one, and counts each component added in
 * startUpCount_; each of those setters counts down through ReduceStartUpCount. Once the count
 * reaches zero, Start rebinds the animators, waits three frames, copies the body transforms to the
 * head, finds the eye transforms and sets isReady_. End-motion delegates go on each part's
 * MODEL_00, but only the body's delegate links back here, so its animation events reach EndMotion
 * and endMotionAction_. CreateCharaShadow waits for stage shadow info before building the shadow.
 */
using UnityEngine;
using System.Collections;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.ModelAssetBundleLoader.OutGame.OutGameCharacterModelInfoSetter;

namespace Valdezo.ModelAssetBundleLoader.OutGame
{
    public class OutGameCharacterScriptSetter : CharacterModelScriptSetter
    {
        /// <summary>
        /// Only the body's MODEL_00 delegate is stored and linked to this setter.
        /// </summary>
        protected OutGameEndMotionDelegate endMotionDelegate_ = null;
        /// <summary>
        /// Invoked through EndMotion when the body delegate receives its end-motion animation
        /// event.
        /// </summary>
        public System.Action endMotionAction_ = null;
        /// <summary>
        /// Invoked directly by OutGameEndMotionDelegate.EndCostumeSkillMotion, not through this
        /// class.
        /// </summary>
        public System.Action endCostumeSkillMotionAction_ = null;

        public OutGameHeadCharacterModelInfoSetter headCharacterModelInfoSetter_ { get; private set; }
        public Transform eyeLTransform_ { get; private set; }
        public Transform eyeRTransform_ { get; private set; }
        public Transform eyeGP_LTransform_ { get; private set; }
        public Transform eyeGP_RTransform_ { get; private set; }

        protected override IEnumerator Start()
        {
            isReady_ = false;

            headCharacterModelInfoSetter_ = headObject_.GetComponent<OutGameHeadCharacterModelInfoSetter>();
            if (headCharacterModelInfoSetter_ == null)
            {
                // Set up only when the component is absent; an existing setter is neither
                // re-parameterised nor counted in startUpCount_.
                headCharacterModelInfoSetter_ = headObject_.AddComponent<OutGameHeadCharacterModelInfoSetter>();
                SetParameter(headCharacterModelInfoSetter_);
                headCharacterModelInfoSetter_.facileAvatar_ = facialAvatar_;
                headCharacterModelInfoSetter_.facileController_ = facialController_;
                headCharacterModelInfoSetter_.reduceStartUpCountAction_ = ReduceStartUpCount;

                // Searched from this object's own transform, not headObject_, and the delegate
                // added here has no scriptSetter_, so its events do nothing.
                Transform model_00Transform = FindTransform(transform, "MODEL_00");
                if (model_00Transform != null)
                {
                    model_00Transform.gameObject.AddComponent<OutGameEndMotionDelegate>();
                }
                // The matching decrement comes from the setter calling ReduceStartUpCount when it
                // finishes.
                startUpCount_++;
            }

            bodyInfoSetter_ = bodyObject_.GetComponent<OutGameBodyModelInfoSetter>();
            if (bodyInfoSetter_ == null)
            {
                bodyInfoSetter_ = bodyObject_.AddComponent<OutGameBodyModelInfoSetter>();
                SetParameter(bodyInfoSetter_);
                bodyInfoSetter_.reduceStartUpCountAction_ = ReduceStartUpCount;

                Transform model_00Transform = FindTransform(bodyObject_.transform, "MODEL_00");
                if (model_00Transform != null)
                {
                    endMotionDelegate_ = model_00Transform.gameObject.AddComponent<OutGameEndMotionDelegate>();
                    endMotionDelegate_.scriptSetter_ = this;
                }
                startUpCount_++;
            }

            shoeInfoSetter_ = shoesObject_.GetComponent<OutGameShoeModelInfoSetter>();
            if (shoeInfoSetter_ == null)
            {
                shoeInfoSetter_ = shoesObject_.AddComponent<OutGameShoeModelInfoSetter>();
                SetParameter(shoeInfoSetter_);
                shoeInfoSetter_.reduceStartUpCountAction_ = ReduceStartUpCount;

                Transform model_00Transform = FindTransform(shoesObject_.transform, "MODEL_00");
                if (model_00Transform != null)
                {
                    model_00Transform.gameObject.AddComponent<OutGameEndMotionDelegate>();
                }
                startUpCount_++;
            }
            SetAccesoaryes();

            // Polls once per frame until every setter added above has reported back through
            // ReduceStartUpCount.
            while (startUpCount_ > 0)
            {
                yield return null;
            }

            // The animators are rebound after the part objects are rearranged, so they pick up the
            // new hierarchy.
            SetBodyHeadObjectPartWithoutFacialObject();
            headCharacterModelInfoSetter_.targetAnimator_.Rebind();
            bodyInfoSetter_.targetAnimator_.Rebind();

            //表情Animator切り替わりを待つため
            for (int i = 0; i < 3; i++)
            {
                yield return null;
            }

            // Runs after the three-frame wait, so the head copies transforms from a body MODEL_00
            // that is already set up.
            headCharacterModelInfoSetter_.transformCopy_.SetOriginalTransforms(bodyInfoSetter_.model_00Transform_);

            eyeLTransform_ = FindTransform(bodyObject_.transform, "eye_L");
            eyeRTransform_ = FindTransform(bodyObject_.transform, "eye_R");

            eyeGP_LTransform_ = FindTransform(bodyObject_.transform, "eye_GP_L");
            eyeGP_RTransform_ = FindTransform(bodyObject_.transform, "eye_GP_R");

            SetLeginsTexture();
            // Set last, so anyone polling isReady_ sees the eye transforms and leggings texture
            // already in place.
            isReady_ = true;
        }

        public override IEnumerator CreateCharaShadow(string stageName)
        {
            // The shadow is built only after this stage's shadow info has finished loading.
            yield return StartCoroutine(InGame.StageShadowInfomation.StageShadowInfoGetter.Instance_.LoadStageShadowInfomation(stageName));

            // The shadow is built from the head, body and shoe setters' transforms. If
            // CreateCharaShadow returns null, no layer is set.
            var shadowObj = CreateCharaShadow(headCharacterModelInfoSetter_.transform, bodyInfoSetter_.transform, shoeInfoSetter_.transform);
            if (shadowObj != null)
            {
                NGUITools.SetLayer(shadowObj, LayerMask.NameToLayer("CharacterShadow"));
            }
        }

        public void EndMotion()
        {
            if (endMotionAction_ != null) endMotionAction_();
        }
    }
}
