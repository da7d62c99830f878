/*
 * Places five blob shadows on the ground under a character's hip, hands and feet every frame,
 * shrinking each shadow as its bone rises above its height at setup. SetupShadow must run first:
 * it records each bone's starting height and each shadow's starting scale, which HeightToScale
 * treats as zero lift and full size. SyncShadow then starts an endless per-frame coroutine, but
 * only when all ten transforms are assigned.
 */
using UnityEngine;
using System.Collections;

namespace Valdezo.Character
{
    public class CharaCircleShadowSync : MonoBehaviour
    {
        public Transform charaHip;
        public Transform charaLeftHand;
        public Transform charaRightHand;
        public Transform charaLeftFoot;
        public Transform charaRightFoot;
        public Transform circleShadowHip;
        public Transform circleShadowLeftHand;
        public Transform circleShadowRightHand;
        public Transform circleShadowLeftFoot;
        public Transform circleShadowRightFoot;
        public Material circleShadowMat;

        /// <summary>
        /// Written to circleShadowMat in SetupShadow; assigning the color changes that material
        /// object, so every renderer using it picks up the change.
        /// </summary>
        public Color baseShaderColor = new Color(0.192f, 0.192f, 0.192f, 0.353f);
        /// <summary>
        /// Height at which every shadow is placed; the default 0.006 sits just above y = 0.
        /// </summary>
        public float groundOffset = 6.0f / 1000f;
        public float offsetScale = 1f;

        //Offset
        private float baseCharaHip;
        private float baseCharaLeftHand;
        private float baseCharaRightHand;
        private float baseCharaLeftFoot;
        private float baseCharaRightFoot;

        private Vector3 baseShadowHipScale;
        private Vector3 baseShadowLeftHandScale;
        private Vector3 baseShadowRightHandScale;
        private Vector3 baseShadowLeftFootScale;
        private Vector3 baseShadowRightFootScale;

        /// <summary>
        /// Until this runs, every baseline height is 0 and every baseline scale is the zero vector,
        /// so HeightToScale would shrink each shadow to nothing. Call it while the character is in
        /// the pose that should count as resting.
        /// </summary>
        public void SetupShadow()
        {
            circleShadowMat.color = baseShaderColor;

            baseCharaHip = charaHip.position.y;
            baseCharaLeftHand = charaLeftHand.position.y;
            baseCharaRightHand = charaRightHand.position.y;
            baseCharaLeftFoot = charaLeftFoot.position.y;
            baseCharaRightFoot = charaRightFoot.position.y;

            baseShadowHipScale = circleShadowHip.localScale;
            baseShadowLeftHandScale = circleShadowLeftHand.localScale;
            baseShadowRightHandScale = circleShadowRightHand.localScale;
            baseShadowLeftFootScale = circleShadowLeftFoot.localScale;
            baseShadowRightFootScale = circleShadowRightFoot.localScale;
        }

        public void SyncShadow()
        {
            // If any transform is unassigned, the coroutine is not started and nothing is
            // reported.
            if (
                charaHip != null && circleShadowHip != null
                && charaLeftHand != null && circleShadowLeftHand != null
                && charaRightHand != null && circleShadowRightHand != null
                && charaLeftFoot != null && circleShadowLeftFoot != null
                && charaRightFoot != null && circleShadowRightFoot != null
            )
            {
                StartCoroutine(IE_SyncShadow());
            }
        }

        /// <summary>
        /// Keeps the bone's world x and z and replaces y with groundOffset, projecting the bone
        /// straight down.
        /// </summary>
        private void SyncVector(Transform target, Transform shadow)
        {
            var position = target.position;
            position.y = groundOffset;
            shadow.position = position;
        }

        private void HeightToScaleAll()
        {
            HeightToScale(charaHip, circleShadowHip, baseCharaHip, baseShadowHipScale);
            HeightToScale(charaLeftHand, circleShadowLeftHand, baseCharaLeftHand, baseShadowLeftHandScale);
            HeightToScale(charaRightHand, circleShadowRightHand, baseCharaRightHand, baseShadowRightHandScale);
            HeightToScale(charaLeftFoot, circleShadowLeftFoot, baseCharaLeftFoot, baseShadowLeftFootScale);
            HeightToScale(charaRightFoot, circleShadowRightFoot, baseCharaRightFoot, baseShadowRightFootScale);
        }

        private void HeightToScale(Transform target, Transform shadow, float targetBaseHeight, Vector3 shadowBaseScale)
        {
            var offset = target.position.y - targetBaseHeight;

            // Scale falls linearly with height: offsetScale 1 and a rise of 0.2 give 0.8 of the
            // base scale; past a rise of 1/offsetScale the factor stays at zero.
            shadow.localScale = shadowBaseScale * Mathf.Max(0f, 1f - (offset * offsetScale));
        }

        /// <summary>
        /// Runs until the component's coroutines stop, for example when its GameObject is disabled
        /// or destroyed; each frame, positions are synced before scales.
        /// </summary>
        private IEnumerator IE_SyncShadow()
        {
            while (true)
            {
                SyncVector(charaHip, circleShadowHip);
                SyncVector(charaLeftHand, circleShadowLeftHand);
                SyncVector(charaRightHand, circleShadowRightHand);
                SyncVector(charaLeftFoot, circleShadowLeftFoot);
                SyncVector(charaRightFoot, circleShadowRightFoot);

                HeightToScaleAll();

                yield return null;
            }
        }
    }
}
