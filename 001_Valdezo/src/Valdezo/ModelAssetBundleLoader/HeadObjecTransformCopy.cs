/*
 * Mirrors the pose of one skeleton onto another for a fixed chain of nine named transforms, from
 * the model root through hips, spine and neck to the head. Start finds the destination bones under
 * this object's own hierarchy. SetOriginalTransforms finds the matching source bones under a root
 * that the caller supplies. Each LateUpdate then copies local rotation and local position from
 * every source bone to its destination. Pairs where either side was not found are skipped, so
 * nothing moves until SetOriginalTransforms has been called; CopyTransform runs the same copy on
 * demand.
 */
using UnityEngine;

namespace Valdezo.ModelAssetBundleLoader
{
    public class HeadObjecTransformCopy : MonoBehaviour
    {

        public HeadObjecTransformCopy()
        {

        }

        // Use this for initialization
        void Start()
        {
            // The destination bones are looked up once here, so a matching bone added or renamed
            // after Start is not picked up.
            Transform tDest = this.transform;

            copyModel00_ = FindTransform(tDest, Model00Str_);
            copyBodyScaleGP_ = FindTransform(tDest, BodyScaleGP_);
            copyHips_ = FindTransform(tDest, HipsStr_);
            copySpine01_ = FindTransform(tDest, Spine01Str_);

            copySpine02_ = FindTransform(tDest, Spine02Str_);

            copySpine03_ = FindTransform(tDest, Spine03Str_);

            copyNeck_ = FindTransform(tDest, NeckStr_);
            copyHeadScaleGP_ = FindTransform(tDest, HeadScaleGPStr_);

            copyHead_ = FindTransform(tDest, HeadStr_);

        }

        /// <summary>
        /// Copying has no effect until this is called with the root of the source skeleton. Calling
        /// it again rebinds every source field, and any name not found under the new root leaves
        /// that field null.
        /// </summary>
        public void SetOriginalTransforms(Transform original)
        {
            originalModel00_ = FindTransform(original, Model00Str_);
            originalBodyScaleGP_ = FindTransform(original, BodyScaleGP_);
            originalHips_ = FindTransform(original, HipsStr_);
            originalSpine01_ = FindTransform(original, Spine01Str_);

            originalSpine02_ = FindTransform(original, Spine02Str_);

            originalSpine03_ = FindTransform(original, Spine03Str_);

            originalNeck_ = FindTransform(original, NeckStr_);
            originalHeadScaleGP_ = FindTransform(original, HeadScaleGPStr_);

            originalHead_ = FindTransform(original, HeadStr_);
        }

        /// <summary>
        /// Unity poses animated bones before LateUpdate, so the copy sees this frame's source pose.
        /// Pairs run parent first, setting the chain from the root down to the head.
        /// </summary>
        void LateUpdate()
        {
            copyTransform(originalModel00_, copyModel00_);
            copyTransform(originalBodyScaleGP_, copyBodyScaleGP_);
            copyTransform(originalHips_, copyHips_);
            copyTransform(originalSpine01_, copySpine01_);

            copyTransform(originalSpine02_, copySpine02_);

            copyTransform(originalSpine03_, copySpine03_);

            copyTransform(originalNeck_, copyNeck_);
            copyTransform(originalHeadScaleGP_, copyHeadScaleGP_);

            copyTransform(originalHead_, copyHead_);
        }

        public void CopyTransform()
        {
            LateUpdate();
        }

        /// <summary>
        /// Only local rotation and position are copied; the destination keeps its own scale. A null
        /// on either side makes the pair a no-op rather than an error.
        /// </summary>
        void copyTransform(Transform originalTransform, Transform copyTransform)
        {
            if (originalTransform == null || copyTransform == null)
            {

                return;
            }
            copyTransform.localRotation = originalTransform.localRotation;
            copyTransform.localPosition = originalTransform.localPosition;
        }

        #region UTIL

        /// <summary>
        /// Searches depth first: a direct child with the name wins, otherwise each child's subtree
        /// is searched in order and the first hit is returned. For root → a → b, searching "b"
        /// checks root's direct children, then recurses into a and finds b. The starting transform
        /// itself is never compared, and null comes back when nothing matches.
        /// </summary>
        Transform FindTransform(Transform targetTransform, string searchName)
        {
            Transform matchTransform = targetTransform.FindChild(searchName);

            if (matchTransform == null)
            {
                for (int i = 0; i < targetTransform.childCount; i++)
                {
                    matchTransform = FindTransform(targetTransform.GetChild(i), searchName);
                    if (matchTransform != null)
                    {
                        return matchTransform;
                    }
                }
            }
            return matchTransform;
        }
        #endregion

        /// <summary>
        /// Source bones, filled by SetOriginalTransforms and null until then.
        /// </summary>
        Transform originalModel00_;
        Transform originalBodyScaleGP_;
        Transform originalHips_;
        Transform originalSpine01_;

        Transform originalSpine02_;

        Transform originalSpine03_;

        Transform originalNeck_;
        Transform originalHeadScaleGP_;

        Transform originalHead_;

        /// <summary>
        /// Destination bones under this object, filled in Start.
        /// </summary>
        Transform copyModel00_;
        Transform copyBodyScaleGP_;
        Transform copyHips_;
        Transform copySpine01_;

        Transform copySpine02_;

        Transform copySpine03_;

        Transform copyNeck_;
        Transform copyHeadScaleGP_;

        Transform copyHead_;

        /// <summary>
        /// Both skeletons must use these exact bone names.
        /// </summary>
        readonly string Model00Str_ = "MODEL_00";
        readonly string BodyScaleGP_ = "BODY_SCALE_GP";
        readonly string HipsStr_ = "hips";
        readonly string Spine01Str_ = "spine1";

        readonly string Spine02Str_ = "spine2";

        readonly string Spine03Str_ = "spine3";

        readonly string NeckStr_ = "neck";
        readonly string HeadScaleGPStr_ = "HEAD_SCALE_GP";

        readonly string HeadStr_ = "head";


    }
}
