/*
 * Gives the same animator controller to the body and shoe animators, searches a transform tree by
 * name, and measures the whole avatar's world-space bounding box. CalculateBounds builds one box
 * for each of the head, body, shoe and accessory renderer groups through CalculatePartBounds. It
 * then merges those four boxes with SetMaxMin, the same helper that built each group. It reads the
 * renderer fields that LoadAvatar fills, so it is meant to run after loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Data;

namespace Valdezo.AvatarRenderTexture
{
    public partial class AvatarParent : MonoBehaviour
    {
        /// <summary>
        /// The controller always goes to both animators. The avatar is replaced only when one is
        /// passed, so a null avatar keeps each animator's current one. The facial animator is not
        /// touched.
        /// </summary>
        public void SetAnimatorController(RuntimeAnimatorController controller, UnityEngine.Avatar avatar)
        {
            if (bodyAnimator_ != null)
            {
                bodyAnimator_.runtimeAnimatorController = controller;
                if (avatar != null)
                {
                    bodyAnimator_.avatar = avatar;
                }
            }

            if (shoeAnimator_ != null)
            {
                shoeAnimator_.runtimeAnimatorController = controller;
                if (avatar != null)
                {
                    shoeAnimator_.avatar = avatar;
                }
            }
        }


        /// <summary>
        /// Depth-first search. At each level a direct child with the name wins before any deeper
        /// match. After that, children are tried in sibling order and the first subtree with a
        /// match returns. The result is null when nothing matches.
        /// </summary>
        public Transform FindTransform(Transform targetTransform, string searchName)
        {
            Transform resultTransform = targetTransform.FindChild(searchName);
            if (resultTransform == null)
            {
                var childCount = targetTransform.childCount;
                for (int index = 0; index < childCount; index++)
                {
                    resultTransform = FindTransform(targetTransform.GetChild(index), searchName);
                    if (resultTransform != null)
                    {
                        return resultTransform;
                    }
                }

            }

            return resultTransform;
        }

        /// <summary>
        /// Example: if the merged min is (-1,0,-1) and the max is (1,2,1), the result has center
        /// (0,1,0) and size (2,2,2).
        /// </summary>
        public Bounds CalculateBounds()
        {
            Bounds headBounds = CalculatePartBounds(headSkinnedMeshRenders_);
            Bounds bodyBounds = CalculatePartBounds(bodySkinnedMeshRenders_);
            Bounds shoeBounds = CalculatePartBounds(shoeSkinnedMeshRenders_);
            Bounds acceBounds = CalculatePartBounds(acceMeshRenders_);

            Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);

            SetMaxMin(headBounds, ref max, ref min);
            SetMaxMin(bodyBounds, ref max, ref min);
            SetMaxMin(shoeBounds, ref max, ref min);
            SetMaxMin(acceBounds, ref max, ref min);

            var result = new Bounds((max + min) * 0.5f, max - min);

            return result;
        }

        /// <summary>
        /// Grows a min/max pair over each renderer's world-space bounds, then turns the pair into a
        /// center and size.
        /// </summary>
        private Bounds CalculatePartBounds(IEnumerable<Renderer> renderers)
        {
            Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);

            foreach (Renderer renderer in renderers)
            {
                Bounds bounds = renderer.bounds;
                SetMaxMin(bounds, ref max, ref min);
            }
            Bounds result = new Bounds((max + min) * 0.5f, max - min);

            return result;
        }

        /// <summary>
        /// Widens max and min in place, one axis at a time. Example: max (1,2,3) with a bounds max
        /// of (0,5,3) becomes (1,5,3). Equal values are simply rewritten.
        /// </summary>
        public void SetMaxMin(Bounds bounds, ref Vector3 max, ref Vector3 min)
        {
            if (max.x <= bounds.max.x)
            {
                max.x = bounds.max.x;
            }

            if (max.y <= bounds.max.y)
            {
                max.y = bounds.max.y;
            }


            if (max.z <= bounds.max.z)
            {
                max.z = bounds.max.z;
            }

            if (min.x >= bounds.min.x)
            {
                min.x = bounds.min.x;
            }


            if (min.y >= bounds.min.y)
            {
                min.y = bounds.min.y;
            }

            if (min.z >= bounds.min.z)
            {
                min.z = bounds.min.z;
            }
        }
    }
}
